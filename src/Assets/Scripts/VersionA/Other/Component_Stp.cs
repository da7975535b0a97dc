/*
 * One hand-grid slot that keeps a reference to the card object on it; CardSyste creates the slots,
 * wipes every link at the start of a repack and links cards back.
 */
using UnityEngine;

// 手牌的一个位置: 第 mStep 列, 第 mLine 行 (0 在最下)
public class Component_Stp : MonoBehaviour
{
    public int mLine;
    public int mStep;
    public GameObject mCard;

    public bool IsHaveCardOnSpace()
    {
        return mCard != null;
    }

    public GameObject GiveSpaceCard()
    {
        return mCard;
    }

    public void AddCardToThisSpace(GameObject Card)
    {
        mCard = Card;
    }

    //只移走自己这张, 别的牌已经占了位置就不动
    public void RemCardToThisSpace(GameObject Card)
    {
        if (mCard == Card)
        {
            mCard = null;
        }
    }
}
