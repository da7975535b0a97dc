/*
 * Turns an order record into a POST form and sends it to a given URL inside a coroutine. When the
 * reply has no error and its body is "true", the game server is asked to deliver the item.
 * Otherwise the reply is logged and an unpaid tip box is shown.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 现金购买的订单记录 (ShopVeiw.BuyPickItem)
/// </summary>
public class POST_RECORD
{
    public string UserID;       //!< 玩家帐号ID
    public string Money;        //!< 金额 (元)
    public string ItemType;     //!< 物品类型 (ItemType)
    public string ItemID;       //!< 物品ID
    public string OrderID;      //!< 订单号, 未生成时为 "null"
    public string PayType;      //!< 支付方式 (1 现金)

    public POST_RECORD(string _UserID, string _Money, string _ItemType, string _ItemID, string _OrderID, string _PayType)
    {
        UserID = _UserID;
        Money = _Money;
        ItemType = _ItemType;
        ItemID = _ItemID;
        OrderID = _OrderID;
        PayType = _PayType;
    }

    public WWWForm ToForm()
    {
        WWWForm Form = new WWWForm();
        Form.AddField("uid", UserID);
        Form.AddField("money", Money);
        Form.AddField("type", ItemType);
        Form.AddField("goodsid", ItemID);
        Form.AddField("orderid", OrderID);
        Form.AddField("paytype", PayType);
        return Form;
    }
}

/// <summary>
/// 向支付服务记录订单 (商城界面 Mall 上的组件)
/// </summary>
public class PosHttpClient_ss : MonoBehaviour
{
    // 记录订单, 支付服务回答 "true" 为已支付: 由游戏服务器发放物品; 否则订单未支付
    public IEnumerator POST_Rrcord(string Url, POST_RECORD Record)
    {
        WWW NewUrl = new WWW(Url, Record.ToForm());
        yield return NewUrl;
        // The test is exact and case-sensitive, so "True" or a trailing newline counts as unpaid.
        if (NewUrl.error == null && NewUrl.text == "true")
        {
            // int.Parse throws on a non-numeric ItemID or ItemType, which ends the coroutine
            // before the server is asked.
            Message.SeverSend.BuySomething(Record.OrderID, 1, int.Parse(Record.ItemID), int.Parse(Record.ItemType));
        }
        else
        {
            // error is null when the request itself succeeded, so the unexpected body is logged in
            // its place.
            Debug.Log("Order not paid: " + (NewUrl.error ?? NewUrl.text));
            TipsModel.Inst.BoxAdd("订单未支付\n购买未完成");
        }
    }
}
