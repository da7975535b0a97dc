/*
 * Holds the hall's zone and room lists in a lazily created singleton and turns server packets into
 * display-ready records. Zone packets rebuild HomeArea and realign the player's per-zone stats to
 * the new zone order. Room packets rebuild the room list of the zone at index idel, which must be
 * set first, then dispatch HomeAreaRoomUpdate with that zone. Lookup helpers search the lists by
 * zone and room id to return names, indexes, records or a join action.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
/// <summary>
/// 大厅的逻辑
/// </summary>
public class HomeModel 
{
	/// <summary>
	/// Zone packets set only id, type and name; room is filled by a later room packet.
	/// </summary>
	public class HomeAreaData
	{
		public int id;
		public byte moneyType;
		public string content;//显示name
		public string name;//数据库name
		public List<HomeAreaRoom> room = new List<HomeAreaRoom>();
		public AreaType type;
	}
	/// <summary>
	/// One room as shown on a button. The strings are prebuilt labels, and rootID is the id of the
	/// owning zone.
	/// </summary>
	public class HomeAreaRoom 
	{
		public int rootID;
		public int id;
		public string name;
		public string spriteName;		
		public Color nameColor;
		public string downGrade;
		public string playerSum;
		public string moneyStr;
		public uint[] astrict;
		public byte moneytype;
		public string playerAllSum;
		public AreaType type;
		public MatchType matchType;
	}
	public enum AreaType
	{
		common,match
	}
	public enum MatchType
	{
		playerMatch,cycleMatch,TimingMatch
	}	
	
	
	private static HomeModel inst;
	/// <summary>
	/// An index into HomeArea, not a zone id, naming the zone whose rooms the next room packet
	/// fills.
	/// </summary>
	public int idel;
	///区域
	
	public List<HomeAreaData> HomeArea;
	///<summary>
	///房间基础背景
	///</summary>
	public string[] roomNameTemp = new string[]{"Homepage_Button_Novice","Homepage_Button_Junior","Homepage_Button_Intermediate","Homepage_Button_Senior"};
	///<summary>
	///房间基础色值
	///</summary>
	public Color[] roomNameColor = new Color[]{new Color(122f/255,222f/255,82f/255,255F/255),new Color(104f/255,187f/255,232f/255,255F/255),new Color(242f/255,152f/255,17f/255,255F/255),new Color(250f/255,137f/255,233f/255,255F/255)};
	///<summary>
	///自由场 钻石场 标题背景
	///</summary>
	public string[] AreaNameTemp = new string[]{"Homepage_Lable_Diamond_Area","Homepage_Lable_Free_Area"};
	public HomeModel (){
		HomeArea = new List<HomeAreaData>();
	}
	public static HomeModel Inst {
		get {
			if(inst == null)
			{
				inst = new HomeModel () ;
			}
			return inst;
		}
	}
	
	#region 服务器回调
	
	
	internal void Handle_SP_ZONE_INFO (Message.ClientHandle.ZONE_INFO[] info)
	{
		// Clearing drops every zone with its rooms, so earlier room lists are gone until the next
		// room packet.
		HomeArea.Clear ();
		for (int i = 0; i < info.Length; i ++) {
			HomeAreaData temp = new HomeAreaData();
			temp.id = info[i] .id;
			temp.type=AreaType.common;
			// Zone names arrive as UTF-8 bytes.
			temp.name = System.Text.Encoding.UTF8.GetString(info[i].content);
			HomeArea.Add(temp); 
		}
		// Listeners are notified before the stats step below, including when that step is skipped.
		EventGame.Inst.DispatchEvent( EventName.HomeAreaUpdate, null );
		EventGame.Inst.DispatchEvent( EventName.ChatButtonTypeUpdate, null );
		// If any stored zone id is -1, the stats stay as they are and SetTopZone is not called.
		for (int i = 0; i < Message.Client.Instance() .SelfInfo.GameWinZoonID.Length; i ++) {
			if (Message.Client.Instance() .SelfInfo.GameWinZoonID[i]== -1) {
				return;
			}
		}
		// The stats arrays are rebuilt in the new zone order. For zones [3,5], stored ids [5,9]
		// and wins [4,7], the result is ids [3,5] and wins [0,4]: zone 9's stats are dropped and
		// zone 3 starts at zero.
		int temp2 = info.Length;
		int[] gameSum1 = new int[temp2];
		int[] winSum1 = new int[temp2];
		int[] fleeSum1 = new int[temp2];
		int[] loseSum1 = new int[temp2];
		int[] tieSum1 = new int[temp2];
		int[] gameWinZoonID1 = new int[temp2];
		for (int i = 0; i < temp2; i ++) {
			gameWinZoonID1[i] = info[i] .id;			
		}
		for (int i = 0; i < gameWinZoonID1.Length; i ++) {
			for (int j = 0; j < Message.Client.Instance() .SelfInfo.GameWinZoonID.Length; j ++) {
				if (gameWinZoonID1 [i] == Message.Client.Instance() .SelfInfo.GameWinZoonID [j]) {
					gameWinZoonID1 [i]= Message.Client.Instance() .SelfInfo.GameWinZoonID [j];
                    gameSum1 [i] = Message.Client.Instance() .SelfInfo.gameSum [j];
					winSum1[i] = Message.Client.Instance() .SelfInfo.winSum [j];
					fleeSum1[i] = Message.Client.Instance() .SelfInfo.fleeSum [j];
					loseSum1[i] = Message.Client.Instance() .SelfInfo.loseSum [j];
					tieSum1[i] = Message.Client.Instance() .SelfInfo.tieSum [j];
				}					
			}				
		}
		Message.Client.Instance() .SelfInfo.GameWinZoonID = gameWinZoonID1;
		Message.Client.Instance() .SelfInfo.gameSum = gameSum1;
		Message.Client.Instance() .SelfInfo.winSum = winSum1;
		Message.Client.Instance() .SelfInfo.fleeSum = fleeSum1;
		Message.Client.Instance() .SelfInfo.loseSum = loseSum1;
		Message.Client.Instance() .SelfInfo.tieSum = tieSum1;
		TopModel.Inst.SetTopZone ();	
	}
	
	
	internal void Handle_SP_ROOM_INFO (Message.ClientHandle.ROOM_INFO[] info)
	{
		// idel must be a valid index into HomeArea; the zone's old room list is replaced.
		HomeArea [idel] .room = new List<HomeAreaRoom>();
		for (int i = 0; i < info.Length; i ++) {
			HomeAreaRoom temp = new HomeAreaRoom();
			temp.rootID = HomeArea[idel] .id;
			temp.id = info[i] .id;
			// astrict needs at least two entries, which are read as the room's money bounds.
			temp.downGrade=info[i].downGrade+STTTools.GetMoneyType(info[i].moneyType) ;
			temp.moneyStr = STTTools.GetRoomMoney((int)info[i].astrict [0],(int)info[i].astrict [1],info[i].moneyType);
			// The second argument is the count + idel + i + 3. With 40 players, idel 1 and i 0 it
			// is 40+1+2+1 = 44.
			temp.playerSum = STTTools.GetRandPlayerSum(info[i].playerSum,info[i].playerSum+1+(idel+1)+(i+1),idel,i) +"人在线";
			temp.astrict = info[i] .astrict;
			temp.moneytype=info[i].moneyType ;
			// Sprite and name colour repeat every four rooms: room 5 uses entry 1 of each table.
			temp.spriteName = roomNameTemp[i%4];
			temp.nameColor = roomNameColor[i%4];				
			temp.name = System.Text.Encoding.UTF8.GetString(info[i].content);
			temp.type=AreaType.common;
			HomeArea[idel] .room.Add(temp);

		}	
		// The event carries the zone record itself, so listeners compare its id with their own.
		EventGame.Inst.DispatchEvent( EventName.HomeAreaRoomUpdate ,HomeArea[idel]);
		EventGame.Inst.DispatchEvent( EventName.ChatButtonTypeUpdate, null );
	}
	
	
	internal void Handle_SP_ROOM_INFO_EX (Message.ClientHandle.ROOM_INFO[] info)
	{
		HomeArea [idel] .room = new List<HomeAreaRoom>();
		for (int i = 0; i < info.Length; i ++) {
			// The type code picks the record shape: 1 is a common room, 2 a player-count match, 3
			// a cycle match and 4 a timed match. Other codes are skipped, so the list can be
			// shorter than the packet, and i%4 still follows packet position.
			switch(info[i].type)
			{
			case 1:
				HomeAreaRoom temp = new HomeAreaRoom();
				
				temp.rootID = HomeArea[idel] .id;

				temp.id = info[i] .id;
				temp.downGrade=info[i].downGrade+STTTools.GetMoneyType(info[i].moneyType) ;
				temp.moneyStr = STTTools.GetRoomMoney((int)info[i].astrict [0],(int)info[i].astrict [1],info[i].moneyType);
				temp.playerSum = STTTools.GetRandPlayerSum(info[i].playerSum,info[i].playerSum+1+(idel+1)+(i+1),idel,i) +"人在线";
				temp.astrict = info[i] .astrict;
				temp.moneytype=info[i].moneyType ;
				temp.spriteName = roomNameTemp[i%4];
				temp.nameColor = roomNameColor[i%4];				
				temp.name = System.Text.Encoding.UTF8.GetString(info[i].content);
				temp.type=AreaType.common;
				HomeArea[idel] .room.Add(temp);
				break;	
			case 2:
				HomeAreaRoom temp2 = new HomeAreaRoom();		
				temp2.rootID = HomeArea[idel] .id;
				temp2.id = info[i] .id;
				temp2.downGrade= "";
				// Player-count matches show the start threshold and leave downGrade empty.
				temp2.moneyStr = "满"+ info[i].playerAllSum +"人开赛";							
				// Below 10000000 the sign-up text comes from GetPlayerString with both counts;
				// from that value up, only the raw sign-up count is shown.
				temp2.playerSum = info[i].playerAllSum < 10000000 ? "已报名"+ STTTools.GetPlayerString(info[i].playerSum,info[i].playerAllSum) + "人" : "已报名"+info[i].playerSum + "人" ;
				temp2.playerAllSum = "已参与" + info[i].matchPlayerSum + "人";
				temp2.astrict = info[i] .astrict;
				temp2.moneytype=info[i].moneyType ;
				temp2.spriteName = roomNameTemp[i%4];
				temp2.nameColor = roomNameColor[i%4];				
				temp2.name = System.Text.Encoding.UTF8.GetString(info[i].content);
				temp2.type=AreaType.match;
				temp2.matchType = MatchType.playerMatch;
				HomeArea[idel] .room.Add(temp2);
				break;	
			case 3:
				HomeAreaRoom temp3 = new HomeAreaRoom();
				temp3.rootID = HomeArea[idel] .id;
				temp3.id = info[i] .id;
				// Cycle matches show the hour and minute, and the interval through ToMinString.
				temp3.downGrade = STTTools.TimeToString(info[i].time,"HH : mm");
				temp3.moneyStr = STTTools.ToMinString(info[i].matchTime)+"开赛一场";							
				temp3.playerSum = info[i].playerAllSum < 10000000 ? "已报名"+ STTTools.GetPlayerString(info[i].playerSum,info[i].playerAllSum) + "人" : "已报名"+info[i].playerSum + "人" ;
				temp3.playerAllSum = "已参与" + info[i].matchPlayerSum + "人";
				temp3.astrict = info[i] .astrict;
				temp3.moneytype=info[i].moneyType ;
				temp3.spriteName = roomNameTemp[i%4];
				temp3.nameColor = roomNameColor[i%4];				
				temp3.name = System.Text.Encoding.UTF8.GetString(info[i].content);
				temp3.type=AreaType.match;
				temp3.matchType = MatchType.cycleMatch;
				HomeArea[idel] .room.Add(temp3);
				break;
			case 4:
				HomeAreaRoom temp4 = new HomeAreaRoom();
				temp4.rootID = HomeArea[idel] .id;
				temp4.id = info[i] .id;
				temp4.downGrade = STTTools.TimeToString(info[i].time,"HH : mm");
				// Timed matches show the start as month, day and time.
				temp4.moneyStr = STTTools.TimeToString(info[i].time,"MM月dd日 HH:mm")+"开赛";							
				temp4.playerSum = info[i].playerAllSum < 10000000 ? "已报名"+ STTTools.GetPlayerString(info[i].playerSum,info[i].playerAllSum) + "人" : "已报名"+info[i].playerSum + "人" ;
				temp4.playerAllSum = "已参与" + info[i].matchPlayerSum + "人";
				temp4.astrict = info[i] .astrict;
				temp4.moneytype=info[i].moneyType ;
				temp4.spriteName = roomNameTemp[i%4];
				temp4.nameColor = roomNameColor[i%4];				
				temp4.name = System.Text.Encoding.UTF8.GetString(info[i].content);
				temp4.type=AreaType.match;
				temp4.matchType = MatchType.TimingMatch;
				HomeArea[idel] .room.Add(temp4);
				break;

			}
		}		
		EventGame.Inst.DispatchEvent( EventName.HomeAreaRoomUpdate ,HomeArea[idel]);
		EventGame.Inst.DispatchEvent( EventName.ChatButtonTypeUpdate, null );
	}
	

	/// <summary>
	/// Returns [zone name, room name] for the first matches. An unknown zone leaves both null, and
	/// an unknown room leaves the second null.
	/// </summary>
	public string[] GetRoomString(int areaID,int roomID)
	{
		string[] back = new string[2];
		for(int i=0;i<HomeArea.Count;i++){
			if(areaID==HomeArea[i].id){
				back[0] = HomeArea[i].name;
				for(int j=0;j<HomeArea[i].room.Count;j++){
					if(roomID==HomeArea[i].room[j].id){
						back[1] = HomeArea[i].room[j].name;
						break;										
					}
				}
				break;
			}
		}
		return back;
	}

	public string GetZoonStr(int id)
	{
		for(int i=0;i<HomeArea.Count;i++){
			if(HomeArea[i].id==id){
				return HomeArea[i].name;
			}
		}
		//没有找到返回默认值
		return "胜率";
	}
	/// <summary>
	/// Returns the index of the last zone with this id. An unknown id also returns 0, the same as
	/// the first zone.
	/// </summary>
	public int GetHomeIdel(int id)
	{
		int temp = 0;
		for(int i=0;i<HomeArea.Count;i++){
			if(HomeArea[i].id==id){
				temp=i;
			}
		}
		return temp;
	}
	
	/// <summary>
	/// Returns the last matching room in the matching zone, or null when nothing matches.
	/// </summary>
	public HomeAreaRoom GetHomeAreaDataID(int zoneid,int roomid)
	{
		HomeAreaRoom info=null;
		for(int i=0;i<HomeArea.Count;i++){
			if(HomeArea[i].id==zoneid){
				for(int j=0;j<HomeArea[i].room.Count;j++){
					if(HomeArea[i].room[j].id==roomid){
						info = HomeArea[i].room[j];
					}
				}
			} 				
		}		
		return info;
	}

	/// <summary>
	/// Joins a common room or enters a match room, then returns; if no zone and room match, nothing
	/// is sent.
	/// </summary>
	internal void JumpRoom(int zoon,int room)
	{
		for (int i = 0; i < HomeArea.Count; i ++) {
			if (zoon == HomeArea[i].id) {
				for (int j = 0; j < HomeArea[i].room.Count; j ++) {
					if (HomeArea[i].room[j].id == room) {	
						if(HomeArea[i].room[j].type==AreaType.common){
							Message.SeverSend.AskJoin(HomeArea[i].room[j].rootID,HomeArea[i].room[j].id);							
							return;
						}
						else if(HomeArea[i].room[j].type==AreaType.match){
							MatchVeiew.IntoMatchRoom(HomeArea[i].room[j].rootID,HomeArea[i].room[j].id);
							return;
						}
					}
				}
			}
		}

	}
	#endregion

}
