/*
 * Totals a score for the player seat Stp on every frame and shows it on the "Hushu" label. Update
 * reads the card groups laid out under "Panel 1" to "Panel 6", where each card is a child object
 * named by its number. It sorts each group and scores it with CountHu. It then adds
 * CountHandCardHu for the seat's hand, fetched from Message.Client. A total of zero hides the
 * label; otherwise the label shows the number followed by 胡.
 */
using UnityEngine;
using System.Collections.Generic;

public class HushuSystem : MonoBehaviour {
	public int Stp;
	private string []NumerEn = {
		"Settlement_Lable_zero",
		"Settlement_Lable_one",
		"Settlement_Lable_two",
		"Settlement_Lable_three",
		"Settlement_Lable_four",
		"Settlement_Lable_five",
		"Settlement_Lable_six",
		"Settlement_Lable_seven",
		"Settlement_Lable_eight",
		"Settlement_Lable_nine"
	};

	/// <summary>
	/// Recomputed from the scene hierarchy on every frame, so no score is kept between frames.
	/// </summary>
	void Update () {
		int HuNumber = 0;
		for(int i=0;i<6;i++)
		{
			// A missing panel is skipped. Every panel that does exist must have children named "1"
			// to "4", because the slot lookup below uses its result directly.
			Transform tmpT = transform.FindChild("Panel "+(i+1));
			GameObject tmpO = tmpT != null ? tmpT.gameObject : null;
			if(tmpO != null){
				List<int> TmpC = new List<int>();
				for(int j=0;j<4;j++)
				{
					GameObject i_TmpObj = tmpO.transform.FindChild(""+(j+1)).gameObject;
					// An empty slot adds nothing. Otherwise the slot's first child name must parse
					// as an integer, or Int32.Parse throws.
					if(i_TmpObj.transform.childCount > 0){
						GameObject i_Obj = i_TmpObj.transform.GetChild(0).gameObject;
						TmpC.Add(System.Int32.Parse(i_Obj.name));
					}
				}
				if(TmpC.Count > 0)
				{
					// CountHu needs ascending order: it compares cards against the first card, and
					// the first card also picks the higher or lower score. For example, 6,5,6,6
					// unsorted would count three equal leading cards, while sorted 5,6,6,6 does
					// not.
					TmpC.Sort();
					HuNumber += CountHu(TmpC.ToArray());
				}
			}
		}
		// A null or empty hand adds nothing.
		int[] Temp = Message.Client.Instance().GetPlayerCardsByStp(Stp);
		if(Temp != null && Temp.Length > 0){
			HuNumber += CountHandCardHu(Temp);
		}
		if(HuNumber == 0){
			STTTools.SetIsVisible(transform.FindChild("Hushu").gameObject, false);
		}else{
			STTTools.SetIsVisible(transform.FindChild("Hushu").gameObject, true);
			UILabel Lable = transform.FindChild("Hushu").gameObject.GetComponent<UILabel>();
			Lable.text = HuNumber + " 胡";
		}
	}
	/// <summary>
	/// 计算手牌里面可能的胡数
	/// </summary>
	/// <returns>The hand card hu.</returns>
	/// <param name="Cards">Cards.</param>
	public int CountHandCardHu(int[] Cards)
	{
		// Scores in two passes. First, each value held four or three times is scored and its
		// copies removed: four copies give 12 if the value is above 10, else 9; three copies give
		// 6 or 3. Then, among the cards left, each complete set of 2, 7 and 10 adds 3, and each
		// set of 12, 17 and 20 adds 6. Example: 3,3,3,2,7,10,12,12,12,12 gives 3 + 12 + 3 = 18.
		int HuNumber = 0;
		List<int> TmpCardList = new List<int>();
		List<int> RemoveCardList = new List<int>();
		for(int i=0;i<Cards.Length;i++)
		{
			TmpCardList.Add(Cards[i]);
		}
		// The index is the value minus one. Values outside 1 to 20 match no case and are not
		// counted, though they stay in TmpCardList.
		int[] CardNumber = new int[20];
//		Cards 保存的数据是1-20 数组的从0开始
		for(int i=0;i<Cards.Length;i++)
		{
			switch(Cards[i])
			{
			case 1:CardNumber[0]++;break;
			case 2:CardNumber[1]++;break;
			case 3:CardNumber[2]++;break;
			case 4:CardNumber[3]++;break;
			case 5:CardNumber[4]++;break;
			case 6:CardNumber[5]++;break;
			case 7:CardNumber[6]++;break;
			case 8:CardNumber[7]++;break;
			case 9:CardNumber[8]++;break;
			case 10:CardNumber[9]++;break;
			case 11:CardNumber[10]++;break;
			case 12:CardNumber[11]++;break;
			case 13:CardNumber[12]++;break;
			case 14:CardNumber[13]++;break;
			case 15:CardNumber[14]++;break;
			case 16:CardNumber[15]++;break;
			case 17:CardNumber[16]++;break;
			case 18:CardNumber[17]++;break;
			case 19:CardNumber[18]++;break;
			case 20:CardNumber[19]++;break;
			}
		}
		for(int i=0;i<CardNumber.Length;i++)
		{
			if(CardNumber[i] == 4)
			{
				RemoveCardList.Add(i+1);
				RemoveCardList.Add(i+1);
				RemoveCardList.Add(i+1);
				RemoveCardList.Add(i+1);
				if(i+1 > 10)
				{
					HuNumber += 12;
				}else{
					HuNumber += 9;
				}
			}
			if(CardNumber[i] == 3)
			{
				RemoveCardList.Add(i+1);
				RemoveCardList.Add(i+1);
				RemoveCardList.Add(i+1);
				if(i+1 > 10)
				{
					HuNumber += 6;
				}else{
					HuNumber += 3;
				}
			}
		}
		int[] CardNumberTmp = new int[20];
//		先移除手牌里面的四张和三张
		for(int i=0;i<RemoveCardList.Count;i++)
		{
			TmpCardList.Remove(RemoveCardList[i]);
		}
		for(int i=0;i<TmpCardList.Count;i++)
		{
			switch(TmpCardList[i])
			{
			case 1:CardNumberTmp[0]++;break;
			case 2:CardNumberTmp[1]++;break;
			case 3:CardNumberTmp[2]++;break;
			case 4:CardNumberTmp[3]++;break;
			case 5:CardNumberTmp[4]++;break;
			case 6:CardNumberTmp[5]++;break;
			case 7:CardNumberTmp[6]++;break;
			case 8:CardNumberTmp[7]++;break;
			case 9:CardNumberTmp[8]++;break;
			case 10:CardNumberTmp[9]++;break;
			case 11:CardNumberTmp[10]++;break;
			case 12:CardNumberTmp[11]++;break;
			case 13:CardNumberTmp[12]++;break;
			case 14:CardNumberTmp[13]++;break;
			case 15:CardNumberTmp[14]++;break;
			case 16:CardNumberTmp[15]++;break;
			case 17:CardNumberTmp[16]++;break;
			case 18:CardNumberTmp[17]++;break;
			case 19:CardNumberTmp[18]++;break;
			case 20:CardNumberTmp[19]++;break;
			}
		}
		// Number ends up as the smallest of the three counts. For example, two 2s, one 7 and two
		// 10s make one set, worth 3.
		if(CardNumberTmp[1] + CardNumberTmp[6] + CardNumberTmp[9] >= 3
			&& CardNumberTmp[1] != 0 && CardNumberTmp[6] != 0 && CardNumberTmp[9] != 0)
		{
			int Number = 0;
			if(CardNumberTmp[1] < CardNumberTmp[6]){
				Number = CardNumberTmp[1];
			}else{
				Number = CardNumberTmp[6];
			}
			if(Number > CardNumberTmp[9]){
				Number = CardNumberTmp[9];
			}
			HuNumber += 3*Number;
		}
		if(CardNumberTmp[11] + CardNumberTmp[16] + CardNumberTmp[19] >= 3
			&& CardNumberTmp[11] != 0 && CardNumberTmp[16] != 0 && CardNumberTmp[19] != 0)
		{
			int Number = 0;
			if(CardNumberTmp[11] < CardNumberTmp[16]){
				Number = CardNumberTmp[11];
			}else{
				Number = CardNumberTmp[16];
			}
			if(Number > CardNumberTmp[19]){
				Number = CardNumberTmp[19];
			}
			HuNumber += 6*Number;
		}
		return HuNumber;
	}
	/// <summary>
	/// 计算有多少胡子，花牌系数
	/// </summary>
	/// <returns>The hu.</returns>
	/// <param name="Cards">Cards.</param>
	public int CountHu(int[] Cards)
	{
		// Checks the sorted group's shape in order. Exactly three cards equal to the first give 3
		// if that value is above 10, else 1. Failing that, three distinct values from 2, 7, 10,
		// 12, 17, 20 give 6 or 3. Failing that, any four-card group gives 9 or 6, and anything
		// else gives 0. In each case the first card alone picks the higher or lower figure.
		bool TypeOne = false;
		bool TypeTwo = false;
		bool TypeThree = false;
		// Groups of fewer than three cards never score.
		if(Cards.Length < 3) return 0;
		int TempNumber = 0;
		List<int> CardList = new List<int>();
		for(int i=0;i<Cards.Length;i++)
		{
			if(Cards[i] == Cards[0]){
				TempNumber++;
			}
			// Removing before adding keeps one copy of each listed value, so CardList.Count counts
			// distinct values, not cards.
			if(Cards[i] == 2 || Cards[i] == 12){
				CardList.Remove(Cards[i]);
				CardList.Add(Cards[i]);
			}
			if(Cards[i] == 7 || Cards[i] == 17){
				CardList.Remove(Cards[i]);
				CardList.Add(Cards[i]);
			}
			if(Cards[i] == 10 || Cards[i] == 20){
				CardList.Remove(Cards[i]);
				CardList.Add(Cards[i]);
			}
		}
		// In a four-card group, three equal leading cards still land here: 4,4,4,9 gives 1. Four
		// equal cards fall through to the four-card rule: 11,11,11,11 gives 9.
		if(TempNumber == 3){
			if(Cards[0] > 10)return 3;
			else return 1;
		}
		if(CardList.Count == 3){
			if(Cards[0] > 10)return 6;
			else return 3;
		}
		if(Cards.Length == 4){
			if(Cards[0] > 10)return 9;
			else return 6;
		}
		if((Cards[0] + Cards[2])/2 == Cards[1])
		{
			if(Cards[0] > 10) return 0;
			return 0;
		}

		return 0;
	}
}
