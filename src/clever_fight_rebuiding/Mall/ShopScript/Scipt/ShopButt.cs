/*
 * Mall page button that sends OnButton to the Mall object with its ItemType plus one.
 */
using UnityEngine;

public class ShopButt : BaseButtonMessager {
	
	void Start()
	{
		SendMessageTo =ShopVeiw.GetShopVeiw() ;
		SendFunName = "OnButton";
	}
	
	public void SetButEnum(ItemType Type)
	{		
		interVaule=(int)Type+1;
	}
}
