/*
 * Pushes match scores to the in-game hand manager and fills end-of-match point labels.
 */
using UnityEngine;

public class MatchPoint  {
	/// <summary>
	/// IDs and points pair up by index, so PlayerPoints must be at least as long as PlayerIDs. The
	/// local player's entry also overwrites the client's GoldNumber. Nothing happens when
	/// "GamePlayMgr" is absent.
	/// </summary>
	public static void SetPlayerPoint(int[] PlayerIDs,int[] PlayerPoints){
		GameObject go = GameObject.Find("GamePlayMgr");
		if(go){
			HandMgr hm = go.GetComponent<HandMgr>();
			for(int i=0;i<PlayerIDs.Length;i++){
				if(PlayerIDs[i] == Message.Client.Instance().SelfInfo.accId){
					Message.Client.Instance().GoldNumber = PlayerPoints[i];
				}
				hm.SetPlayerPoint(PlayerIDs[i],PlayerPoints[i]);
			}
		}
	}
	public static void SetPlayerEndPoint(UISprite MoIcon,UILabel Lable,int Point){
		MoIcon.spriteName = "Common_Match_Ticket";
		Lable.text  = ""+Point;
	}
}
