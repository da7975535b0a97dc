/*
 * Drop zone for playing a card; CardSyste switches its Light child, which is toggled only when its
 * state differs.
 */
using UnityEngine;

// 出牌区: 牌拖到这里松开就打出去
public class Component_PutCard : MonoBehaviour
{
    public const string LightName = "Light";

    //拿起能打的牌时亮起出牌区
    public void SetLight(bool IsOn)
    {
        Transform Light = transform.FindChild(LightName);
        if (Light != null && Light.gameObject.activeSelf != IsOn)
        {
            STTTools.SetIsVisible(Light.gameObject, IsOn);
        }
    }
}
