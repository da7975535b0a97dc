/*
 * Routes shop opening: OnOpenShopSystem opens the mall on a page, with gem as the default. JumpTo
 * also stores a pending item jump, which the next CreatShopList checks through JumpPage and then
 * clears with Clean.
 */
using UnityEngine;

public class JumpList
{
    public ItemType m_ItemType;
    public int m_ItemID;
    public JumpList(int Type, int ID)
    {
        m_ItemType = (ItemType)Type;
        m_ItemID = ID;
    }
}

public class ShopSystem
{
    private static ShopSystem Self;
    private JumpList mJumpList;

    public static ShopSystem Instance()
    {
        if (Self == null)
        {
            Self = new ShopSystem();
        }
        return Self;
    }

	public	static	void OnOpenShopSystem()
	{
		OnOpenShopSystem(ItemType.gem);
	}

	public	static	void OnOpenShopSystem(ItemType Type)
	{
		ShopVeiw.OpenShop(Type);
	}

	public static void JumpTo(int ItemType,int ItemID)
	{
		JumpList mAct= new JumpList(ItemType,ItemID);
		Instance ().mJumpList = mAct;
		OnOpenShopSystem(mAct.m_ItemType);
	}
	public	static	void Clean()
	{
		Instance().mJumpList  = null;
	}


	/// <summary>
	/// Stops when no jump is pending, the list is empty or the wanted ID is 0; otherwise it selects
	/// the last item with that ID, or the first item when none matches.
	/// </summary>
	public	static	void JumpPage(ItemType Type,ShopUnit[] ItemList)//跳转到那个页面
	{
		if(Instance().mJumpList ==null)		return ;

		if(ItemList.Length<=0||Instance().mJumpList.m_ItemID==0)
		{
			return;
		}
		ShopUnit JumpItem = ItemList[0];
		for(int i = 0;i<ItemList.Length;i++)
		{
			if(ItemList[i].mItemID == Instance().mJumpList.m_ItemID)
			{
				JumpItem = ItemList[i];
			}	
		}
	}

}
