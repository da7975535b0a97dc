/*
 * Sets both corner icons of a card from value. Above 10 it uses the red set with value % 10,
 * except that 20 maps to red 10, so 13 shows red 3 and 20 shows red 10. Values of 10 or less use
 * the black set with the value itself.
 */
using UnityEngine;

public class CharValue : MonoBehaviour {
	GameObject spriteUp;
	GameObject spriteDown;
	public int value;
	public CharValue() {}
	void Start () {
		spriteUp = transform.FindChild("CardPicInfo").gameObject.transform.FindChild("Icon_1").gameObject;
		spriteDown = transform.FindChild("CardPicInfo").gameObject.transform.FindChild("Icon_0").gameObject;
		if(value > 10){
			if(value == 20){
				spriteUp.GetComponent<UISprite>().spriteName = "Game_Room_Card_Lable_Red_"+10;
				spriteDown.GetComponent<UISprite>().spriteName = "Game_Room_Card_Lable_Red_"+10;
			}else{
				spriteUp.GetComponent<UISprite>().spriteName = "Game_Room_Card_Lable_Red_"+value %10;
				spriteDown.GetComponent<UISprite>().spriteName = "Game_Room_Card_Lable_Red_"+value %10;
			}

		}else{
			spriteUp.GetComponent<UISprite>().spriteName = "Game_Room_Card_Lable_Black_"+value;
			spriteDown.GetComponent<UISprite>().spriteName = "Game_Room_Card_Lable_Black_"+value;
		}
	}
	
	void Update () {
	}
}
