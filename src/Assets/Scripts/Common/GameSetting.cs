/*
 * Holds the mute, music and sound-effect switches as ints matching CommEum in a lazily created
 * singleton, loaded once from PlayerPrefs keys made of "Setting_" plus the SettingEnum name.
 * Setters change memory only, and SaveSetting must run to write all three back and flush them. The
 * static OpenGameSetting builds the settings view under the Camera object.
 */
using UnityEngine;

namespace Config
{
    public enum CommEum
    {
        Off = 0,
        On = 1,
    }

    /// <summary>
    /// 游戏设置: 静音 音乐 音效开关 (CommEum), 存于 PlayerPrefs
    /// </summary>
    public class GameSetting
    {
        public const string ViewName = "SetUI";     //!< 设置界面 (UI/SetUI)
        static GameSetting Self;
        int mMute = (int)CommEum.Off;
        int mMiusic = (int)CommEum.On;
        int mSoundEffect = (int)CommEum.On;

        public static GameSetting Instance()
        {
            // The first call reads the saved values; a key that was never saved keeps the field
            // default, so a fresh install starts unmuted with music and effects on.
            if (Self == null)
            {
                Self = new GameSetting();
                Self.mMute = Load(SettingEnum.mute, Self.mMute);
                Self.mMiusic = Load(SettingEnum.Miusic, Self.mMiusic);
                Self.mSoundEffect = Load(SettingEnum.SoundEffect, Self.mSoundEffect);
            }
            return Self;
        }

        static int Load(SettingEnum Key, int Default)
        {
            return PlayerPrefs.HasKey("Setting_" + Key) ? PlayerPrefs.GetInt("Setting_" + Key) : Default;
        }

        public int getmuteSwitch() { return mMute; }
        public int getMiusicSwitch() { return mMiusic; }
        public int getSoundEffectSwitch() { return mSoundEffect; }

        // 开: 播放当前场景的背景音乐 (静音时不播); 关: 停止
        public void setMiusicSwitch(int Value)
        {
            mMiusic = Value;
            // Any value other than On stops playback; turning music on while muted stores the
            // switch but plays nothing.
            if (Value != (int)CommEum.On)
            {
                AudioManager.Stop();
            }
            else if (mMute != (int)CommEum.On)
            {
                // The room background music is chosen when a GamePlayMgr object exists in the
                // scene, otherwise the main-menu one.
                EffectComm Bgm = GameObject.Find("GamePlayMgr") ? EffectComm.BGM_ROOM : EffectComm.BGM_MAIN;
                AudioManager.Play(AudioCfg.getSoundEffect(Bgm), true);
            }
        }

        public static void SaveSetting()
        {
            GameSetting Set = Instance();
            PlayerPrefs.SetInt("Setting_" + SettingEnum.mute, Set.mMute);
            PlayerPrefs.SetInt("Setting_" + SettingEnum.Miusic, Set.mMiusic);
            PlayerPrefs.SetInt("Setting_" + SettingEnum.SoundEffect, Set.mSoundEffect);
            PlayerPrefs.Save();
        }

        // 打开设置界面, 已打开则不重复创建 (关闭: ButtonAnswer.OnQuitSetting)
        public static void OpenGameSetting()
        {
            GameObject Camera = GameObject.Find("Camera");
            // A Camera is needed to parent under, and a live object already named SetUI means the
            // view is open, so it is never created twice.
            if (!Camera || GameObject.Find(ViewName))
            {
                return;
            }
            GameObject View = STTTools.NewResObj("UI/", ViewName);
            if (View == null)
            {
                return;
            }
            View.name = ViewName;
            View.transform.parent = Camera.transform;
            View.transform.localScale = Vector3.one;
            View.transform.localPosition = Vector3.zero;
        }
    }
}
