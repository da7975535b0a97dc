 /*
  * Holds the local player's profile, currency balances and per-game statistics on the client.
  * Server data arrives through initData, ChangeGolde and SetGamePoint. UI reads the balances
  * through the properties or GetGoldeByType, and ChangePickName and ChangeAvatar push profile
  * edits back with ChangeAccount. The statistics arrays are parallel to GameWinZoonID: slot i of
  * each belongs to the zone GameWinZoonID[i].
  */
 using UnityEngine;


public class PlayerInfo
{    
	public string PlayerName;
	
	private string mUserID;
	public int broadcastMoney = 200;
	public int broadcastMoneyType = 2;
	public int FriendSum =0;
	public byte[] mAvatar=null;
	
	/// <summary>
	/// Starts with a single entry of -1; SetGamePoint writes stats at the matching slot, so the
	/// stat arrays need at least as many slots as this array.
	/// </summary>
	public int[] GameWinZoonID={-1};	
	
	
	private int mAccId;        //玩家账号    唯一
	private int mGameID;		//游戏类型 
	
	public  int mGameType = 1;		//游戏场类型
	
	private int mMoney = 0;		//拥有的金币
	private int mDiamond = 0;		//拥有的钻石
	private int mWinPoint = 0;

	public  string Temp_Name;
	public  string mName; 
	
	private byte mSex;			//玩家性别

	//游戏统计数据
	public int[] gameSum;
	public int[] winSum;
	public int[] loseSum;
	public int[] fleeSum;
	public int[] tieSum;

	private byte[] mHandIcon = null;
	private string mPhoneNumebr;
	

	
	public int accId
	{  
		get { return this.mAccId; }
		set {this.mAccId = value; }
	}
	
	public int gameID 
	{  
		get { return this.mGameID; }
		set{this.mGameID = value;}
	}
	
	public string userID 
	{  
		get { return this.mUserID; }
		set { this.mUserID = value;}
	}
		
	public int money 
	{  
		get { return this.mMoney; }
		set { this.mMoney = value;}
	}
	
	public int diamond
	{
		get { return this.mDiamond; }
		set { this.mDiamond = value; }
	}
	
	public int point 
	{  
		get { return this.mWinPoint; }
		set { this.mWinPoint = value;}
	}
	
	public byte sex 
	{  
		get { return this.mSex; }
		set { this.mSex = value;}
	}
	
	public byte[] HandIcon 
	{  
		get { return this.mHandIcon; }
		set {this.mHandIcon = value;}
	}
	
	public string phoneNumber
	{  
		get { return mPhoneNumebr; }
		set { mPhoneNumebr = value ;}
	}
	

    /// <summary>
    /// Rmb and any unlisted type read as 0.
    /// </summary>
    public int GetGoldeByType(GoldeType Type)
    {
        switch (Type)
        {
            case GoldeType.Gem:
                return diamond;

            case  GoldeType.Golde :
                return money;

                
            case  GoldeType.Rmb :
                return 0;

        }
        return 0;
    }




	/// <summary>
	/// Type and Addmoney are parallel arrays. Each value replaces the balance rather than adding to
	/// it, so Type {Gem} with {50} leaves diamond at 50. A PlayerSum entry sets FriendSum and
	/// dispatches FriendInst.
	/// </summary>
	public void ChangeGolde(int[] Type, int[] Addmoney)
	{
        for (int i = 0; i < Type.Length; i++)
        {
            switch ((GoldeType)Type[i])
            {
                case GoldeType.Gem:
                    this.diamond = Addmoney[i];
                    break;

                case GoldeType.Golde:
                    this.money = Addmoney[i];
                    break;

                case GoldeType.Rmb:
                    break;
                case GoldeType.PlayerSum:
                    FriendSum = Addmoney[i];
                    EventGame.Inst.DispatchEvent(EventName.FriendInst, null);
                    break;
            }
        }
	}
	
	/// <summary>
	/// SetphoneNumber must be non-null because its length is logged. Balances are set as in
	/// ChangeGolde, but PlayerSum entries are ignored, and RoomReadySys is closed at the end.
	/// </summary>
	public void initData(int ID,string Cname, string PickName, byte sex,byte[] HandIcon,string SetphoneNumber,byte[] Type,int[] Addmoney)	
	{
		accId = ID;
		userID = Cname;
        mName = PickName;
		this.Temp_Name = mName;
		this.sex = sex;
		mAvatar = HandIcon;
		phoneNumber = SetphoneNumber;
		Debug.Log(phoneNumber.Length);
        for (int i = 0; i < Type.Length; i++)
        {
            switch ((GoldeType)Type[i])
            {
                case GoldeType.Gem:
                    this.diamond = Addmoney[i];
                    break;

                case GoldeType.Golde:
                    this.money = Addmoney[i];
                    break;

                case GoldeType.Rmb:
                    break;
            }
        }
        RoomReadySys.Close();   
	}
	
	/// <summary>
	/// The local mName is left unchanged here; only the server is told.
	/// </summary>
	public void ChangePickName(string SetName)
	{
		UpdatePlayerInfoToSever(SetName);
	}
	
	public void ChangeAvatar(string SetAvatar)
	{
		// Packs a marker byte 1 followed by each character cast to a byte, keeping only its low 8
		// bits; for example "ab" becomes {1, 97, 98}.
		byte[] AA = new byte[SetAvatar.Length+1];
		AA[0] = 1;
		for(int i = 0;i<SetAvatar.Length;i++)
		{
			AA[i+1] = (byte)SetAvatar[i];	
		}
		mAvatar = AA;
		// Resends the current name so the server receives name, sex and the new avatar together.
		UpdatePlayerInfoToSever(mName);
	}
	
	public void UpdatePlayerInfoToSever(string name)
	{
		// The name goes out as UTF-8 bytes, together with the current sex and avatar bytes.
		byte [] bname = System.Text.Encoding.UTF8.GetBytes(name);
		Message.SeverSend.ChangeAccount(bname,sex,mAvatar);
	}

	/// <summary>
	/// Writes the stats into every slot whose zone ID equals ID; with no match, all arrays stay
	/// untouched.
	/// </summary>
	internal void SetGamePoint(int ID, int game_sum, int win_sum, int tie_sum, int loseSum, int fleeSum)
	{
		for(int i = 0;i<GameWinZoonID.Length;i++)
		{
			
		
		if(ID == GameWinZoonID[i])
		{
		this.gameSum[i] = game_sum;
		this.winSum[i] = win_sum;
		this.tieSum[i] = tie_sum;
		this.loseSum[i] = loseSum;
		this.fleeSum[i] = fleeSum;
		}
		}
	}
	
	/// <summary>
	/// Returns the slot index for a zone ID, or -1 when it is absent.
	/// </summary>
	public int GetGameSumIdel(int id)
	{
		for(int i = 0;i<GameWinZoonID.Length;i++)
		{
			if(GameWinZoonID[i] ==  id)
			{
				return i;	
			}
		}
		return -1;
	}
	/// <summary>
	/// Totals across all slots: [0] games, [1] wins, [2] losses, [3] ties; flee counts are not
	/// included. With gameSum {3, 5}, the first total is 8. All four arrays must be non-null.
	/// </summary>
	public int[] GetGamePointAll()
	{
		int[] IN = new int[4]{0,0,0,0};
		for(int i = 0;i<gameSum.Length;i++)
		{
			IN[0]+=gameSum[i];		
		}
		for(int i = 0;i<winSum.Length;i++)
		{
			IN[1]+=winSum[i];		
		}
		for(int i = 0;i<loseSum.Length;i++)
		{
			IN[2]+=loseSum[i];		
		}
		for(int i = 0;i<tieSum.Length;i++)
		{
			IN[3]+=tieSum[i];		
		}
		return IN;
	}
}
