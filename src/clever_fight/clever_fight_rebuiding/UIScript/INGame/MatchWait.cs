/*
 * Shows the BSTK4 match-waiting popup: OpenUI creates it once under Camera and fills in the queue
 * rank and waiting count, and CloseUI destroys it by name.
 */
using UnityEngine;

public class MatchWait : MonoBehaviour {
	public int mNumber = 0;
	public int People=0;
	public GameObject Lable_People;
	public GameObject Lable_Number;
	
	 
	public static void OpenUI(int Number,int people)
	{
		GameObject Camer=GameObject.Find ("Camera");
		GameObject ui=GameObject.Find ("RootofALLUI");
		
		if(!Camer)return;
		
		GameObject N=GameObject.Find ("BSTK4");
		// An existing popup is kept as is, so a second OpenUI does not refresh its numbers.
		if(N)return;
		
		GameObject handle=STTTools.NewResObj("UI/","BSTK4");
		handle.name="BSTK4";
		handle.transform.parent=Camer.transform;
		handle.transform.localScale=Vector3.one;
		handle.transform.localPosition=Vector3.zero;
		
		MatchWait sys=handle.GetComponent<MatchWait>();
			sys.mNumber = Number;
			sys.People =people;
		
		sys.SetUI();
		
	}
	
	public void SetUI()
	{
		// Rank 0 hides the rank line entirely.
		if(mNumber==0)
		{
			STTTools.SetIsVisible(Lable_Number, false);
		}
		else
		{
			STTTools.SetIsVisible(Lable_Number, true);
			Lable_Number.GetComponent<UILabel>().text = "你的当前名次："+mNumber+"名";
		}
		Lable_People.GetComponent<UILabel>().text = "当前等待人数"+People+"人";		
	}
	
	public static void CloseUI()
	{
		GameObject sc=GameObject.Find ("BSTK4");
		if(sc)Destroy(sc);
	}

}
