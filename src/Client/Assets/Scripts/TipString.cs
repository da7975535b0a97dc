/*
 * Maps each TipStringEnum value to a fixed tip text by its integer value.
 */
using UnityEngine;

class TipString
{
    
   
      static string[] content = new string[]{
          "注册成功",
                    "好友达到上限\n是否购买扩充卡",
                    "购买成功",
                    "请输入标题!!",
                    "钻石不足，最低要10钻石",
                    "私信中资金未收取\n请收取"
        };


       public static string GetString(TipStringEnum type)
        { 

            // The enum's integer values must match the array order and stay within 0–5; any other
            // value throws IndexOutOfRangeException.
            return content[(int)type];
        }

}
