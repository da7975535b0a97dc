/*
 * Routes a JumpEvent to the screen its PageEnum names by calling that screen's opener. Only the
 * room and shop cases read the event's extra IDs, and page values not listed do nothing.
 */
using UnityEngine;

public class JumpEvent{
	public PageEnum PageEnum;
	public int subPageID;
	public int RoomID;
	public int ZoonID;
	public int ItemType;
	public int ItemID;
}

public class Jump{
	public static bool JumpToPage(JumpEvent _Event ){
		switch(_Event.PageEnum){
		case PageEnum.PAGE_MAIN:               //跳转回 主界面
			Message.Client.changeState(Message.ClientState.OnMainUI);    	
			break ;
		case PageEnum.PAGE_FRIEND:             //进入到我的好友
			FriendView.OpenFriend();
			break ;
		case PageEnum.PAGE_SETTING:         //进入到个人设置
			Config.GameSetting.OpenGameSetting();
			break ;
		case PageEnum.PAGE_PORFILE:         //进入到个人信息
			MyMessageView.OpenInfoView();
			break ;
		case PageEnum.PAGE_GAMEROOM:         //进入到棋牌社区
			HomeModel.Inst.JumpRoom(_Event.ZoonID,_Event.RoomID);
			break ;
		case PageEnum.PAGE_SHOP:           //进入到商城
			ShopSystem.JumpTo(_Event.ItemType, _Event.ItemID);
			break ;
		}
		// The result is false on every path, so it does not tell callers whether a jump happened.
		return false;
	}
	
}
