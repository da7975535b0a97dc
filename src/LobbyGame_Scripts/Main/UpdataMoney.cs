using UnityEngine;

public class UpdataMoney : MonoBehaviour
{
	
	UILabel  Lablecom;
	public	GoldeType	Type;
	// Use this for initialization
	void Start ()
	{
		Lablecom = transform.FindChild("Label").GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Any type other than Golde shows diamonds, and the label is rewritten every frame from
		// the client's self info.
		if(Type ==GoldeType.Golde)
		{
			Lablecom.text = ""+Message.Client.Instance().SelfInfo.money;	
		}
		else
		{
			Lablecom.text = ""+Message.Client.Instance().SelfInfo.diamond;	
		}
	}
}
