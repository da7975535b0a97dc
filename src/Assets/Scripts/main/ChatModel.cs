/*
 * Decodes an incoming table message from UTF-8 and rebroadcasts it with the sender's player ID as
 * a ChatUpdate event.
 */
using System;
using UnityEngine;

internal class ChatModel {
	private static ChatModel inst = null;
	public static ChatModel Inst{
		get{
			if(inst == null){
				inst = new ChatModel();
			}
			return inst;
		}
	}
	internal void Handle_SP_DESK_MESSAGE(int _playerID,byte[]  _content){
		String content = System.Text.Encoding.UTF8.GetString(_content);
		EventGame.Inst.DispatchEvent(EventName.ChatUpdate,_playerID,content);
	}
}
