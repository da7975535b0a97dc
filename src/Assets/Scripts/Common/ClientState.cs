namespace Message
{
	/*! \brief The Clientstates */
	internal enum ClientState
	{
		OnLogin = 00, //!<0000 0000
		OnRegister = 1, //!<0000 0001
		Onforget = 2, //!<0000 0010
		OnGameMainManue = 3, //!<0000 0011
		OnGameSecene_Reconect = 4, //!<0000 0100
		OnMainUI = 5, //!<0000 0101
		OnGameSecene = 6, //!<0000 0110
		OnGamming = 7, //!<0000 0111
		OnAcc = 8, //!<0000 1000
		OnNotInGame = 9, //!<0000 1001
		OnDownlaodRes = 10, //!<0000 1010

		OnSlash = 11,
		OnOutLine = 12, //!<掉线状态
		/// <summary>
		/// noneReady has the same value as OnLogin. Using both as case labels in one switch does
		/// not compile, and ToString of 0 may give either name.
		/// </summary>
		noneReady = OnLogin, //!<登录界面 (未进房间), 登录失败时提示

	}

	/*! \brief The client scenes */
	internal enum ClientScene
	{
		Login = 1, //!<0000 0001
		GameScene = 2, //!<0000 0010
	}

	public enum GameOverHandType
	{
		CK_AAAA = 1,			//!< 不免死牌型
		CK_AAA = 2,				//!< 不免死牌型
		CK_AA = 3,				//!< 普通牌型
		CK_TST = 4,				//!< 不免死牌型
		CK_ABC = 5,				//!< 不免死牌型
		CK_Aaa = 6,				//!< 免赔牌型
	}
}
