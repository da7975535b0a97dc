/*
 * Drives a floating tip label. It waits time seconds, then rises 100 local units while fading out
 * over 1 second. When done it raises TipsDelete with its label so another part can remove it.
 */
using UnityEngine;

public class TipsLabel : MonoBehaviour
{
    public float time;
    public float now_time;
    private UILabel myLabel;

    public bool isStart;
	// Use this for initialization
	void Start () {
        myLabel = gameObject.GetComponent<UILabel>();
	}

	// Update is called once per frame
	void Update () {
        // isStart false means still waiting. Flipping it after the tweens start keeps them from
        // starting again every frame.
        if (!isStart)
        {
            now_time += Time.deltaTime;
            if (now_time > time)
            {
                iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.localPosition.y + 100, "time", 1, "islocal", true, "oncomplete", "OnComplete"));
                iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 1, "onupdate", "OnUpdate"));
                isStart = !isStart;

            }
        }
	}

    void OnComplete()
    {
        EventGame.Inst.DispatchEvent(EventName.TipsDelete, new object[]{myLabel});
    }

    /// <summary>
    /// The ValueTo tween calls this with values from 1 down to 0, which are applied as alpha while
    /// the colour stays the same.
    /// </summary>
    void OnUpdate(float value)
    {
        myLabel.color = new Color(myLabel.color.r, myLabel.color.g, myLabel.color.b, value);
    }
}
