// Stand-in for the phone's side of the Android plug-in (the game's Java activity is not here):
// what the phone does for a call that expects an answer.
//   TakePhoto("takePhoto" camera / "takeSave" album): the person takes or picks a picture; the phone
//   saves it (a blank placeholder PNG) under Application.persistentDataPath and hands the path back
//   as the plug-in does, UnitySendMessage("AcatarView", "OnPhoto", path).
using System.IO;

namespace UnityEngine
{
    static class Phone
    {
        static int photos;

        internal static void Answer(string method, object[] args)
        {
            if (method != "TakePhoto") return;
            string path = Path.Combine(Application.persistentDataPath, "photo_" + (++photos) + ".png");
            File.WriteAllBytes(path, Texture2D.PlaceholderPng);
            AndroidJavaObject.Print("UnitySendMessage(\"AcatarView\", \"OnPhoto\", \"" + path + "\")");
            GameObject go = GameObject.Find("AcatarView");
            if (go != null) go.SendMessage("OnPhoto", path, SendMessageOptions.DontRequireReceiver);
        }
    }
}
