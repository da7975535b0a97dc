/*
 * Toggles the music switch in GameSetting when this sprite is pressed, and shows the open or
 * closed sound sprite to match. State mirrors the stored setting: Start reads it, and each press
 * writes the opposite value, saves the settings and refreshes the sprite.
 */
using UnityEngine;
using Config;

/// <summary>
/// 静音切换按钮
/// </summary>
public class GameRoomMuteButton : MonoBehaviour
{
    private bool State = true;
    public const string StateName_T = "Game_Room_Button_Sound_Open";
    public const string StateName_F = "Game_Room_Button_Sound_Closed";
    // Use this for initialization
    void Start()
    {
        // Only a stored value of 1 counts as on; any other value shows the closed sprite.
        if (Config.GameSetting.Instance().getMiusicSwitch() == 1)
            State = true;
        else
            State = false;
        ReFash();
    }

    void ReFash()
    {
        // Requires a UISprite on the same GameObject.
        UISprite Temp = gameObject.GetComponent<UISprite>();
        if (State)
        {
            Temp.spriteName = StateName_T;
        }
        else
        {
            Temp.spriteName = StateName_F;
        }
    }

    void OnPress(bool isPressed)
    {
        // Only the press-down edge toggles, so the OnPress(false) call on release leaves the
        // setting unchanged.
        if (isPressed)
        {
            Debug.Log("State: " + State);
            int Setting_ = 0;
            if (State)
            {
                Setting_ = 0;
            }
            else
            {
                Setting_ = 1;
            }

            Config.GameSetting.Instance().setMiusicSwitch(Setting_);
            if (Setting_ == 1)
            {
                State = true;

            }
            else
            {
                State = false;
            }

            Config.GameSetting.SaveSetting();
            ReFash();
        }
    }
}
