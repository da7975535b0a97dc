using UnityEngine;

/// <summary>
/// 滚动列表里的按钮: 按下可能是拖动列表, 所以在点击 (OnClick, 拖动时 NGUI 不发) 时才发送消息
/// </summary>
public class ScrollViewButtonMessager : BaseButtonMessager
{
    void OnPress(bool isPressed)
    {
    }

    void OnClick()
    {
        if (!SendMessageTo)
        {
            return;
        }
        SendMessage();
    }
}
