/*
 * Data holders for one match room's listing and its prizes, which MatchVeiew renders;
 * MatchVeiew.Update counts Endtime down in place.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PrizeInfo{
	public int Enum;
	public string PrizeLabel;
	public string PrizeUrl;
}

public class MatchDataInfo{
	public MatchRoomType RoomType;
	public string RoomName;
	public uint OpenUpTime;
	public GoldeType CastType;
	public int Cast;
	public int MaxPeople;
	public int WhenPeople;
	public RoomState State;
	public int SelfState;
	public uint SeverTime;
	public float Endtime;
	public string Lable_1;
	public string Lable_2;
	public byte type;
	/// <summary>
	/// Starts as an empty list, so prize loops run zero times when no prizes are added.
	/// </summary>
	public List<PrizeInfo> Prizes = new List<PrizeInfo>();
}
