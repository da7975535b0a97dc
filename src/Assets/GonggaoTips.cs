/*
 * Every MaxTime seconds of real time, checks Message.Client.ShowUpNewButton: if it returns true,
 * shows Tips and calls Message.SeverSend.AskAnnouncementInfo; otherwise hides Tips.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GonggaoTips : MonoBehaviour 
{
    public GameObject Tips;

    public float StartTime;

    public float MaxTime = 3f;

    void Update()
	{
        // Uses real time, so Time.timeScale does not slow down this check.
        if (Time.realtimeSinceStartup - StartTime > MaxTime)
        {
            StartTime = Time.realtimeSinceStartup;

            if (Message.Client.ShowUpNewButton())
            {
                STTTools.SetIsVisible(Tips, true);

                Message.SeverSend.AskAnnouncementInfo();
            }
            else
            {
                  STTTools.SetIsVisible(Tips, false);
            }
        }
	}
}
