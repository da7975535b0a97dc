/*
 * Offers the player's chi (吃) options in a panel and sends the chosen one to the server. It also
 * applies the server's answer to the hand. CreatChiPaiSystem loads the panel under GamePlayMgr,
 * and Init fills ChiList with up to six options. Picking an option sends at once, or, when the
 * option has BaiPai pairs, fills BaiList for a second pick that then sends. The picked unit lives
 * in a static field, so it outlasts the panel. Handle_SP_TRIGEMINY_RESPONSE later copies its
 * LimCard into CardSyste.mLimitCards and clears it.
 */
using UnityEngine;
using Message;

// 吃牌选择: 先选吃法, 要摆牌的再选摆法, 然后发给服务器
public class ChiPaiSystem : MonoBehaviour
{
    public const string UIName = "ChiPaiSystem";
    public const string ChiListName = "ChiList";
    public const string BaiListName = "BaiList";
    public const string ItemName = "Item_";
    public const int MaxItem = 6;

    /// <summary>
    /// Static because DelChiPaiSystem destroys the panel before the server answers, and
    /// Handle_SP_TRIGEMINY_RESPONSE still needs LimCard from it.
    /// </summary>
    private static ChiPaiUnit mChoose;      //选中的吃法, 吃成功后用它的限制牌
    private ChiPaiUnit[] mData;

    public static void CreatChiPaiSystem(ChiPaiUnit[] Data)
    {
        // Any open panel is removed first, so an empty Data or a missing GamePlayMgr just closes
        // it.
        DelChiPaiSystem();
        GameObject GamePlayMgr = GameObject.Find("GamePlayMgr");
        if (Data == null || Data.Length == 0 || !GamePlayMgr)
        {
            return;
        }
        GameObject Obj = STTTools.NewResObj("UI/", UIName);
        if (Obj == null)
        {
            return;
        }
        Obj.name = UIName;
        Obj.transform.parent = GamePlayMgr.transform;
        // Setting the parent keeps the world position, so scale and position are reset to sit at
        // GamePlayMgr's origin.
        Obj.transform.localScale = Vector3.one;
        Obj.transform.localPosition = Vector3.zero;
        Obj.GetComponent<ChiPaiSystem>().Init(Data);
    }

    public static ChiPaiSystem GetChiPaiSystem()
    {
        GameObject Obj = GameObject.Find(UIName);
        return Obj ? Obj.GetComponent<ChiPaiSystem>() : null;
    }

    public static void DelChiPaiSystem()
    {
        GameObject Obj = GameObject.Find(UIName);
        if (Obj)
        {
            STTTools.SetIsVisible(Obj, false);
            Destroy(Obj);
        }
    }

    //吃牌成功: 手里的牌摆出去, 记下本轮不能打的牌
    public static void Handle_SP_TRIGEMINY_RESPONSE(int[] ChiPai, int[] ZhanShi)
    {
        CardSyste Cards = CardSyste.GetInst();
        if (Cards != null)
        {
            // A null ZhanShi or one with fewer than two entries sends a zero-filled pair with
            // IsZhanShi false. ChiPai is read at [0] and [1] with no length check.
            bool IsZhanShi = ZhanShi != null && ZhanShi.Length >= 2;
            byte[] Zs = IsZhanShi ? new byte[] { (byte)ZhanShi[0], (byte)ZhanShi[1] } : new byte[2];
            Cards.otherChi(new byte[] { (byte)ChiPai[0], (byte)ChiPai[1] }, Zs, Client.Instance().SelfInfo.gameID, IsZhanShi);
            // The limit list is rebuilt from the stored choice and stays empty when none is
            // stored.
            Cards.mLimitCards.Clear();
            if (mChoose != null && mChoose.LimCard != null)
            {
                for (int i = 0; i < mChoose.LimCard.Length; i++)
                {
                    Cards.mLimitCards.Add(mChoose.LimCard[i]);
                }
            }
            Cards.OnRePaceCard_StpCheck();
        }
        mChoose = null;
        DelChiPaiSystem();
        Client.Instance().ReSetActButton();
        Client.Instance().HideActButton();
    }

    public void Init(ChiPaiUnit[] Data)
    {
        mData = Data;
        // Each item shows the two ChiPai cards plus WhenCardID as a third card, or 0 when no
        // CardSyste exists.
        int WhenCard = CardSyste.GetInst() != null ? CardSyste.GetInst().WhenCardID : 0;
        Transform List = transform.FindChild(ChiListName);
        // Items past Data.Length are hidden, and entries beyond the sixth are never shown.
        for (int i = 0; i < MaxItem; i++)
        {
            if (i < Data.Length)
            {
                SetItem(List, i, new int[] { Data[i].ChiPai[0], Data[i].ChiPai[1], WhenCard }, "chooseChipai", Data[i].ChiPaiID);
            }
            else
            {
                SetItem(List, i, null, null, 0);
            }
        }
        STTTools.SetIsVisible(List.gameObject, true);
        STTTools.SetIsVisible(transform.FindChild(BaiListName).gameObject, false);
    }

    //选了一种吃法
    public void chooseChiPai(int ID)
    {
        mChoose = null;
        // There is no break, so with duplicate ChiPaiIDs the last match wins. An unknown ID leaves
        // mChoose null and nothing happens.
        for (int i = 0; i < mData.Length; i++)
        {
            if (mData[i].ChiPaiID == ID)
            {
                mChoose = mData[i];
            }
        }
        if (mChoose == null)
        {
            return;
        }
        if (mChoose.BaiPaiNumber == 0 || mChoose.BaiPai == null)
        {
            Send(new int[0]);
            return;
        }
        //手里还有这张牌 要再摆一组
        int WhenCard = CardSyste.GetInst() != null ? CardSyste.GetInst().WhenCardID : 0;
        Transform List = transform.FindChild(BaiListName);
        for (int i = 0; i < MaxItem; i++)
        {
            if (i < mChoose.BaiPaiNumber)
            {
                // BaiPai stores pairs back to back, so pair i is BaiPai[2i] and BaiPai[2i+1]. Its
                // button value is i+1.
                SetItem(List, i, new int[] { mChoose.BaiPai[i * 2], mChoose.BaiPai[i * 2 + 1], WhenCard }, "chooseBaipai", i + 1);
            }
            else
            {
                SetItem(List, i, null, null, 0);
            }
        }
        STTTools.SetIsVisible(transform.FindChild(ChiListName).gameObject, false);
        STTTools.SetIsVisible(List.gameObject, true);
    }

    //选了一种摆法
    public void chooseBaiPai(int ID)
    {
        // IDs are 1-based like the button values set in chooseChiPai; ID 2 sends BaiPai[2] and
        // BaiPai[3].
        if (mChoose == null || ID < 1 || ID > mChoose.BaiPaiNumber)
        {
            return;
        }
        Send(new int[] { mChoose.BaiPai[(ID - 1) * 2], mChoose.BaiPai[(ID - 1) * 2 + 1] });
    }

    void Send(int[] BaiPai)
    {
        SeverSend.trigeminy(new int[] { mChoose.ChiPai[0], mChoose.ChiPai[1] }, BaiPai);
        Client.Instance().ReSetActButton();
        Client.Instance().HideActButton();
        DelChiPaiSystem();
    }

    //一项: 三张牌 点了发给 ButtonAnswer 的 FunName(Value)
    void SetItem(Transform List, int Index, int[] Cards, string FunName, int Value)
    {
        Transform Item = List.FindChild(ItemName + (Index + 1));
        if (Item == null)
        {
            return;
        }
        STTTools.SetIsVisible(Item.gameObject, Cards != null);
        if (Cards == null)
        {
            return;
        }
        BaseButtonMessager Button = Item.GetComponent<BaseButtonMessager>();
        if (Button == null)
        {
            Button = Item.gameObject.AddComponent<BaseButtonMessager>();
        }
        Button.SendFunName = FunName;
        Button.interVaule = Value;
        for (int i = 0; i < Cards.Length; i++)
        {
            // Card icons are children named "1", "2", "3" in card order, and a missing one is
            // skipped.
            Transform Icon = Item.FindChild("" + (i + 1));
            if (Icon != null)
            {
                // Values above 10 take the red prefix minus 10, and others the black prefix: 13
                // gives red + "3", and 7 gives black + "7".
                Icon.GetComponent<UISprite>().spriteName = Cards[i] > 10 ? ChangeCardBG.GetRCardString() + (Cards[i] - 10) : ChangeCardBG.GetBCardString() + Cards[i];
            }
        }
    }
}
