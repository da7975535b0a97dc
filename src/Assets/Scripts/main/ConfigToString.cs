/*
 * Downloads a text resource, drops its first 14 characters, and parses the rest into rows of
 * integers stored in RoomPlayerSum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Message;

class ConfigToString{
	public const  string DataPath = "http://downloads.example/tst/Http_expression/rand.txt";
	public static List<int[]> RoomPlayerSum=new List<int[]>();
	public static void StartInst(){
		string temp = HK_U3D_DownLoadMannger.GetStringRes(DataPath);
		temp = temp.Remove(0,14);
		RoomPlayerSum = GetStringArray(temp);
	}
	public static List<int[]> GetStringArray(string str){

		string[] temp= str.Split('#');
		// The segment after the last '#' is discarded, so '1\t2#3\t4#' yields the rows [1,2] and
		// [3,4].
		string[] str_Players=new string[temp.Length-1];
		for (int i =0; i<str_Players.Length; i++) {
			str_Players[i]=temp[i];
		}
		List<int[]> pPlayerSum=new List<int[]>();
		for (int i=0; i<str_Players.Length; i++) {
			string pStr=str_Players[i].Replace(' ','\r');
			str_Players[i]=pStr;
		}
		for (int i=0; i<str_Players.Length; i++) {
			string[] newPlayers=str_Players[i].Split('\t');
			int[] intPlayers=new int[newPlayers.Length];
			for(int j=0;j<newPlayers.Length;j++){
				intPlayers[j]=Convert.ToInt32(newPlayers[j]);
			}
			pPlayerSum.Add(intPlayers);
		}
		return pPlayerSum;
	}
	
}
