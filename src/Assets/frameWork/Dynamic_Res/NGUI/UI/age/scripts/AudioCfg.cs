/*
 * Turns sound requests into resource paths under "audios/", returning an empty string when a
 * request is out of range. The EffectComm overload looks the name up in a fixed table. The
 * SoundSet overload builds the name in parts. It starts with a sex prefix, then adds either a card
 * group and number or an action name. It ends with either the Type number or a variant index
 * picked at random after counting which variant clips load.
 */
using UnityEngine;

namespace Config
{    //音频配置文件
    public class AudioCfg
    {
        /// <summary>
        /// Indexed by the integer value of EffectComm, so the order of these entries must follow
        /// that enum.
        /// </summary>
        public static string[] soundEffectFilePath = new string[] { "bgm_main"//背景音乐_桌子
                                                                           , "bgm_room"//背景音乐_房间
                                                                            , "licen"//点击小圆点
                                                                            , "chip_col"//扔筹码
                                                                            , "win"//胜利音效
                                                                            , "lose"//失败音效                                                                                                 
                                                                   };

        /// <summary>
        /// Index 0 is used when Sex is zero or negative, and index 1 when Sex is positive.
        /// </summary>
        public static string[] SexNameStr = { "woman_", "man_" };

        /// <summary>
        /// Indexed by the integer value of SoundSet.State.
        /// </summary>
        public static string[] ActName = { "Chi_", "Dui_", "Hu_", "Guo_" ,"Kaishi_","TST_","K2_","Kai_","common_","bakuai_","shierkuai_","shiliukuai_"};
        
        public static string getSoundEffect(EffectComm id)
        {
            int key = (int)id;
            // An out-of-range id gives an empty string, which AudioManager.PlayEffect treats as
            // nothing to play.
            if (key < 0 || key >= soundEffectFilePath.Length)
                return "";
            else
                return "audios/" + soundEffectFilePath[key];
        }


        /// <summary>
        /// 根据音频状态得到音频路径
        /// </summary>
        public static string getSoundEffect(SoundSet _St)
        {
            if (_St.IsCardSound)
            {
                int Card = 1;
                int num = 0;
                // Cards above 10 go to group 2 with the remainder, and cards up to 10 stay in
                // group 1. For example, Sex 1, Card 13 and Type 4 give "man_2_3_4".
                if (_St.Card > 10)
                {
                    Card = 2;
                    num = _St.Card - 10;
                }
                else
                {
                    Card = 1;
                    num = _St.Card;
                }

                int SexIndex = 0;
                if (_St.Sex > 0)
                {
                    SexIndex = 1;
                }
                else
                {
                    SexIndex = 0;
                }


                string Path = "" + SexNameStr[SexIndex] + Card + "_" + num + "_" + (int)_St.Type;

                if (_St.IsRandom == true)
                {
                    //计算文件的存在
                    int ResourceNumber = 0;
                    // Tries variants 1 to 10 and counts the ones that load. The index is later
                    // drawn from 1 to that count, so variant files must be numbered without gaps
                    // from 1.
                    for (int r = 0; r < 10; r++)
                    {
                        AudioClip ac = STTTools.Load("audios/" + SexNameStr[SexIndex] + Card + "_" + num + "_" + (r + 1)) as AudioClip;
                        if (ac != null)
                        {
                            ResourceNumber++;
                        }
                    }
                    // The integer Random.Range excludes its maximum, so Index falls in
                    // 1..ResourceNumber. When no variant loads, Range(1, 1) returns 1.
                    int Index = UnityEngine.Random.Range(1, ResourceNumber + 1);
                    return "audios/" + SexNameStr[SexIndex]  + Card + "_" + num + "_" + Index;
                }
                else
                {
                    return "audios/" + Path;
                }
            }
            else
            {
                int SexIndex = 0;
                if (_St.Sex > 0)
                {
                    SexIndex = 1;
                }
                else
                {
                    SexIndex = 0;
                }


                if (SexIndex >= SexNameStr.Length || (int)_St.State >= ActName.Length)
                {
                    Debug.LogError("SexV+" + SexIndex);
                    Debug.LogError("ActName+" + (int)_St.State);
                    return string.Empty;
                }

                // For example, Sex 0, State 2 and Type 3 give "woman_Hu_3".
                string Path = "" + SexNameStr[SexIndex] + ActName[(int)_St.State] + (int)_St.Type;
                Debug.Log(Path);

                if (_St.IsRandom == true)
                {
                    //计算文件的存在
                    int ResourceNumber = 0;
                    for (int r = 0; r < 10; r++)
                    {
                        // Random variant names leave out the Type number and put the variant index
                        // straight after the action name, such as "woman_Hu_1".
                        AudioClip ac = STTTools.Load("audios/" + SexNameStr[SexIndex] + ActName[(int)_St.State] + (r + 1)) as AudioClip;
                        if (ac != null)
                        {
                            ResourceNumber++;
                        }
                    }
                    int Index = UnityEngine.Random.Range(1, ResourceNumber + 1);
                    return "audios/" + SexNameStr[SexIndex] + ActName[(int)_St.State] + Index;
                }
                else
                {
                    return "audios/" + Path;
                }
            }
        }
    }        
}
