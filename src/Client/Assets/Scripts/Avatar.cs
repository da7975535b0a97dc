/*
 * Maps avatar identifiers to names and applies them to an NGUI widget. Built-in avatars are sprite
 * names made from a gender prefix and a number. Other names are treated as remote paths or local
 * image files and are shown through a UITexture, which AddAvatarTexture adds next to the widget's
 * UISprite. Avatar names travel as byte arrays made of a first byte of 1 followed by the UTF-8
 * name. GetAvaterByte builds that form, and the byte-array overloads strip the first byte before
 * the name is used.
 */
using UnityEngine;
using System.Collections.Generic;
public class Avatar : MonoBehaviour {
    //翻译 男人头像文件名
    public const string AvatarIconName_male = "Avatar_Male_";
    //翻译 女人头像文件名
    public const string AvatarIconName_fmale = "Avatar_Female_";
    //获取用户自定义头像ID
    public static int MakeSystemAvatar(int Sex, int Enum)
    {
        // Puts sex in the tens digit: Sex 1 with Enum 3 gives 13, which GetAvatarName(int) turns
        // into "Avatar_Male_3".
        return Sex * 10 + Enum;
    }
    /// <summary>
    /// 获取对应性别的头像
    /// </summary>
    /// <param name="Sex"></param>
    /// <returns></returns>
    public static string[] GetALLAvatarBySex(int Sex)
    {
        List<string> temp = new List<string>();
        string TempAvatarName = string.Empty;
        // Only 1 selects the male prefix; any other value, including 0, selects the female prefix.
        if (Sex == 1)
        {
            TempAvatarName = AvatarIconName_male;
        }
        else
        {
            TempAvatarName = AvatarIconName_fmale;
        }
        // Names are numbered from 1 to 10, so the female list runs from "Avatar_Female_1" to
        // "Avatar_Female_10".
        for (int i = 0; i < 10; i++)
        {
            temp.Add(TempAvatarName + (i + 1));
        }
        return temp.ToArray();
    }
    /// <summary>
    /// 获取头像名字
    /// </summary>
    public static string GetAvatarName(int AvatarEnum)
    {
        // Values above 10 have 10 taken off and get the male prefix, so 13 gives "Avatar_Male_3".
        // Values of 10 and below are used as they are with the female prefix, so 0 gives
        // "Avatar_Female_0".
        if (AvatarEnum > 10)
        {
            return AvatarIconName_male + (AvatarEnum - 10);
        }
        else
        {
            return AvatarIconName_fmale + (AvatarEnum);
        }
    }
    /// <summary>
    /// 设置头像
    /// </summary>
    public static void SetAvatar(GameObject Obj,int AvatarEnum) {
        SetAvatar(Obj, GetAvatarName(AvatarEnum));
    }
    public static byte[] GetAvaterByte(string AvatarEnum)
    {
        byte[] Name = System.Text.Encoding.UTF8.GetBytes(AvatarEnum);//与读取时的 UTF8 一致
        byte[] bytes = new byte[Name.Length+1];

        // This is the leading marker byte; the readers below skip index 0 and decode the rest. For
        // "Avatar_Male_1" the result is 14 bytes: 13 name bytes plus the marker.
        bytes[0] = 1;
        for (int i = 0; i < Name.Length; i++)
        {
            bytes[i+1] = Name[i];
        }
        return bytes;
    }
    /// <summary>
    /// 设置头象
    /// </summary>
    /// <returns> 头像 有集合</returns>
    public static string SetAvatar(GameObject Obj,byte[] AvatarEnum )
    {
        
         // An array of 0 or 1 bytes holds no name, so an empty string is returned and the object
         // is left unchanged.
         if (AvatarEnum.Length-1<=0)
        {
           
            return string.Empty;

        }
        byte[] bytes = new byte[AvatarEnum.Length - 1];

        for (int i = 0; i < AvatarEnum.Length - 1; i++)
        {
            bytes[i] = AvatarEnum[i+1];
        }
        Avatar.SetAvatar(Obj, System.Text.Encoding.UTF8.GetString(bytes));
        // The stripped bytes are decoded again so the caller gets back the same name that was
        // applied.
        return System.Text.Encoding.UTF8.GetString(bytes);
    }
    public static string GetAvatarName(byte[] AvatarEnum)
    {
        if (AvatarEnum.Length-1<=0)
        {
           
            return string.Empty;

        }
        byte[] bytes = new byte[AvatarEnum.Length - 1];

        for (int i = 0; i < AvatarEnum.Length - 1; i++)
        {
            bytes[i] = AvatarEnum[i + 1];
        }
        
        return System.Text.Encoding.UTF8.GetString(bytes);
    }
    public static void AddAvatarTexture(GameObject Object_)
    {
        // The object must already carry a UISprite. The sprite is hidden, and the new texture
        // copies its depth, width and height so the image fills the same spot.
        UISprite Sprie_ = Object_.GetComponent<UISprite>();
        Sprie_.enabled = false;
        UITexture Texutre_ = Object_.AddComponent<UITexture>();
        Texutre_.depth = Sprie_.depth;
        Texutre_.width = Sprie_.width;
        Texutre_.height = Sprie_.height;
    }
    /// <summary>
    /// 设置头象
    /// </summary>
    public static void SetAvatar(GameObject Obj,string AvatarName)
    {
        bool ISread = false;

        // A path inside the app's persistent data folder is a local file, so it must skip the
        // download branch even when it starts with '/'.
        if (AvatarName.Contains(Application.persistentDataPath))
        {
            ISread = true;
        }
        // Names that start with 'g', 'w', 'h' or '/' are downloaded into the texture, and the
        // sprite is hidden.
        if ((AvatarName[0] == 'g' || AvatarName[0] == 'w' || AvatarName[0] == 'h' || AvatarName[0] == '/') && ISread == false)
        {

            if (Obj.GetComponent<UITexture>() == null)
            {
                AddAvatarTexture(Obj);
            }
            Obj.GetComponent<UISprite>().enabled = false;
            Obj.GetComponent<UITexture>().enabled = true;
                // A name without an http or https scheme gets the fixed host put in front of it;
                // for example "/img/1.png" becomes that host followed by "/img/1.png".
                if (!AvatarName.Contains("http://") && !AvatarName.Contains("https://"))
                {
                    AvatarName = "http://gm.example" + AvatarName;
             }
            HK_U3D_DownLoadMannger.DownloadRes(Behavior_Download.ADDAVATAR_TEXTURE, Obj, AvatarName);
         }
        else if(AvatarName[0] =='A')
        {
            
            // Names that start with 'A' are built-in sprite names, such as those from
            // GetAvatarName, so the sprite is shown and any texture is hidden.
            Obj.GetComponent<UISprite>().enabled = true;
            if (Obj.GetComponent<UITexture>() != null)
            {
                Obj.GetComponent<UITexture>().enabled = false;

            }
            UISprite PlayerAvatar = Obj.GetComponent<UISprite>();
                if (!PlayerAvatar) return;
                PlayerAvatar.spriteName = AvatarName;

        }
        else
        {
            // Any other name, including a local file path, is loaded into the texture through
            // SetUPMaskImage.
            if (Obj.GetComponent<UITexture>() == null)
            {
                AddAvatarTexture(Obj);
            }
            Obj.GetComponent<UISprite>().enabled = false;
            Obj.GetComponent<UITexture>().enabled = true;
            HK_U3D_Downloader.SetUPMaskImage(Obj, AvatarName);
        }
    }
}
