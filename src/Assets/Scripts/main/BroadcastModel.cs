/*
 * Holds broadcast messages in a lazily created singleton. Add puts each message in AllData, which
 * views consume from the front. It also adds game broadcasts to GameData and every message to
 * dataList, a history capped at five, then raises the BroadcastData event. SP_OTHERS_MESSAGE
 * builds messages from raw UTF-8 bytes.
 */
using System.Collections.Generic;
using UnityEngine;

public class BroadcastModel {
	public enum BroadcastType{
		AllBriadcast,
		GameBriadcast
	}
	public class BroadcastData{
		public byte type;
		public string name;
		public string content;
	}

	public List<BroadcastData> AllData = new List<BroadcastData> ();
	public List<BroadcastData> GameData = new List<BroadcastData> ();

	public List<BroadcastData> dataList = new List<BroadcastData> ();
	private static BroadcastModel inst = null;
	public static BroadcastModel Inst{
		get{
			if(inst == null){
				inst = new BroadcastModel();
			}
			return inst;
		}
	}

	public void Add(BroadcastType type,BroadcastData temp){
		AllData.Add(temp);
		if(type == BroadcastType.GameBriadcast){
			GameData.Add(temp);
		}

		// A new type-0 message drops earlier type-0 entries from the history, so the newest one
		// takes their place.
		if(temp.type == 0 ){
			for(int i=0;i<dataList.Count;i++){
				if(dataList[i].type == 0){
					dataList.RemoveAt(i);
				}
			}
		}
		dataList.Add(temp);
		if(dataList.Count > 5){
			dataList.RemoveAt(0);
		}
		EventGame.Inst.DispatchEvent(EventName.BroadcastData, null);
	}
	//SP_OTHERS_MESSAGE
	internal void SP_OTHERS_MESSAGE(byte type,byte[] name,byte[] content){
		BroadcastData data = new BroadcastData();
		data.type = type;
		if(data.type == 0){
			data.name = "贰柒拾官方";
		}else{
			data.name = System.Text.Encoding.UTF8.GetString(name);
		}
		data.content = System.Text.Encoding.UTF8.GetString(content);
		Add(BroadcastModel.BroadcastType.AllBriadcast,data);
	}
}
