/*
 * Runs the feedback panel. Start finds the input, the send button and two close targets among the
 * children, then wires their clicks. Sending posts the typed text through
 * Message.Client.SendFeedback, moves the panel to local x 10000 and clears the input. Closing only
 * moves the panel, so the object stays active.
 */
using HKGame.Runtime.Network;
using System.Text;
using UnityEngine;

public class FeedbackView : MonoBehaviour {

    UIInput Content;
    GameObject SendFeedback;
    GameObject Quit;
    GameObject QuitBG;


	void Start () {
        Content = transform.FindChild("Input").gameObject.GetComponent<UIInput>();
        SendFeedback = transform.FindChild("Send").gameObject;
        Quit = transform.FindChild("guangbi").gameObject;
        QuitBG = transform.FindChild("beikuang").gameObject.transform.FindChild("Sprite").gameObject;
        UIEventListener.Get(Quit).onClick = OnQuitClick;
        UIEventListener.Get(SendFeedback).onClick = OnSendFeedbackClick;
        UIEventListener.Get(QuitBG).onClick = OnQuitClick;

    }
	
	void Update () {
	
	}

    void OnSendFeedbackClick(GameObject go)
    {
        // Only an exactly empty value is stopped with a tip. Text made only of spaces is still
        // sent.
        if (Content.value == string.Empty)
        {
            TipsModel.Inst.TipAdd("请输入内容");
            return;
        }
        string content = System.Text.Encoding.UTF8.GetString(UTF8Encoding.UTF8.GetBytes(Content.value));
        Debug.Log(content);
        Message.Client.SendFeedback(content);
        transform.localPosition = new Vector3(10000, 0,0);
        Content.value = string.Empty;
    }

    void OnQuitClick(GameObject go)
    {
        transform.localPosition = new Vector3(10000, 0, 0);
    }
}
