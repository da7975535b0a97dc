// Stand-in for the phone's side of the Android plug-in (the game's Java activity is not here):
// what the phone does for a call that expects an answer.
//   TakePhoto("takePhoto" camera / "takeSave" album): the person takes or picks a picture; the phone
//   saves it (a blank placeholder PNG) under Application.persistentDataPath and hands the path back
//   as the plug-in does, UnitySendMessage("AcatarView", "OnPhoto", path).
//   GetContactStr(): the phone's contacts, the file contacts.txt under Application.persistentDataPath
//   (one "name,phone" a line; none if there is no file), handed back as one string "name,phone;name,phone"
//   through UnitySendMessage("InviteFriendView", "OnContactStr", ...).
using System.IO;
using System.Linq;

namespace UnityEngine
{
    static class Phone
    {
        static int photos;

        internal static void Answer(string method, object[] args)
        {
            if (method == "GetContactStr")
            {
                string file = Path.Combine(Application.persistentDataPath, "contacts.txt");
                string contacts = File.Exists(file) ? string.Join(";", File.ReadAllLines(file).Where(l => l.Trim() != "")) : "";
                Send("InviteFriendView", "OnContactStr", contacts);
            }
            if (method != "TakePhoto") return;
            string path = Path.Combine(Application.persistentDataPath, "photo_" + (++photos) + ".png");
            File.WriteAllBytes(path, Texture2D.PlaceholderPng);
            Send("AcatarView", "OnPhoto", path);
        }

        static void Send(string obj, string method, string value)
        {
            AndroidJavaObject.Print("UnitySendMessage(\"" + obj + "\", \"" + method + "\", \"" + value + "\")");
            GameObject go = GameObject.Find(obj);
            if (go != null) go.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
