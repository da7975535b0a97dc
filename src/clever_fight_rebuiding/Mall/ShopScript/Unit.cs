/*
 * Keeps the mall catalogue: ShopUnit describes one item, and the ShopData singleton collects
 * units, tracks the selected page and filters units per page.
 */
using UnityEngine;
using System.Collections.Generic;

public	class	ShopUnit  
{
	public int mItemID;
	public	ItemType	mType;
	public int mItemNumber;
	public int mItemCast_Type;
	public	float mItemCast;
	public int mEffect_Type;
	public int mEffect_Vaule;
	public int SendEffect_Type;
	public int SendEffect_Vaule;
	public	int mItemAdditional; 
	public string mShopUrl;
	public	int	 ShopInfoType;
}
public class ShopData
 	{
		/// <summary>
		/// Indexed by currency type minus 1, so types 1 to 4 map to these labels.
		/// </summary>
		public static string[] Ch_LableText =
		 {"元", "金币", "钻石", "积分"};
	    public string ShopMD5;
		public ItemType WhenTimeSelct;
		static ShopData Self;
		List<ShopUnit> ShopDataList = new List<ShopUnit>();
		
		public	static ShopData Instance()
		{
			if(Self==null)
			{
				Self = new ShopData();
			}
			return Self;
				
		}	
		public	static	void CelanAlldata()
		{
			Instance().ShopDataList.Clear();	
		}
		
		public	static	void addShopData(ShopUnit Unit)
		{
			Instance().ShopDataList.Add(Unit);
		}
		
		/// <summary>
		/// Returns a new array of the units whose mType matches, in insertion order; it is empty
		/// when none match.
		/// </summary>
		public	ShopUnit[] FindAllUnitByType(ItemType Type)
		{
			List<ShopUnit>	Temp = new List<ShopUnit>();
			for(int i =0;i<ShopDataList.Count;i++)
			{
				if(Type == ShopDataList[i].mType )
					{
						Temp.Add( ShopDataList[i]);
					}
			}
			return Temp.ToArray();
		}
	
}
