/*
 * Declares three Config enums for sound cues, settings and sex; none sets explicit values, so each
 * numbers its members from zero in order.
 */
using UnityEngine;
using AnimationOrTween;

namespace Config
{
    public enum EffectComm
    {
        BGM_MAIN,
        BGM_ROOM,
        CARD_LICEN,
        CHIP_COL,
        GAM_WIN,
        GAM_LOSE
    }
    public enum SettingEnum
    {
        mute,
        Miusic,
        SoundEffect,
        shake,
        BackLogin,	//!< 游戏场景中返回大厅
        card
    }
    public enum SexName
    {
        woman,
        man,
    }
}
