/*
 * Provides one lazily created ShopModel instance, shared through Instance.
 */
using UnityEngine;

public class ShopModel {
	
	private static ShopModel Self;
	public static ShopModel Instance()
	{
		if(Self==null)
		{
			Self = new ShopModel();
		}
		return Self;
			
	}
	
	public static void SimData()
	{
	}
	
	


}
