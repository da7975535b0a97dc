using UnityEngine;

public class MyAcatar : MonoBehaviour {

    
    private UISprite acatar;
	// Use this for initialization
	void Start () {
        acatar = this.transform.FindChild("acatar").gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The NGUI click message. It broadcasts the "acatar" child's sprite name to the avatar picker,
    /// so Start must have run first.
    /// </summary>
    private void OnClick()
    {
        EventGame.Inst.DispatchEvent(EventName.PlayerAcatarDown, new object[]{ acatar.spriteName});
    }
}
