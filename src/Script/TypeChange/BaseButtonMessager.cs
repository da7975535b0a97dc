/*
 * Forwards a named message to a target object when the attached widget is pressed; the target
 * defaults to the client's UIRoot and can be retargeted by object name.
 */
using UnityEngine;

public class BaseButtonMessager : MonoBehaviour 
{
    public GameObject SendMessageTo;
    public string SendFunName;

    public int interVaule = -1;


	
	void Awake ()
    {
        SendMessageTo = Message.Client.Instance().UIRoot;
	}

    public bool ReSetUpSendTo(string ObjectName)
    {
        GameObject mObj=GameObject.Find(ObjectName);
        if (mObj)
        {
            SendMessageTo = mObj;
            return true;
        }
        else
        {
            return false;
        }
    }

    void OnPress(bool isPressed)  
    {
        // Only the press-down edge sends; the release call returns here.
        if (!isPressed)
        {
            return;
        }

        if (!SendMessageTo)
        {
            return;
        }
        SendMessage();
    }


    public void SendMessage()
    {
        // interVaule -1 sends no argument; any other value, e.g. 3, is passed to handlers such as
        // OnChooseButton(int).
        if (interVaule != -1)
        {
            SendMessageTo.SendMessage(SendFunName, interVaule, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            SendMessageTo.SendMessage(SendFunName, SendMessageOptions.DontRequireReceiver); 
        }
       
    }

 
}
