// The shop (商城): the items of a page, buying with in-game wealth, the items' pictures and the
// payment service's order record.
//   CP 2382 (SeverSend.AskMaillInfo_New: game id, page) -> SP_MALL_INFO_EXT; CP 2339 (AskShopInfo) -> SP_MALL_INFO
//   CP 2341 (SeverSend.BuySomething: game id, item id, page, order) -> SP_PURCHASE, then the wealth (Lobby.SetWealth)
// Pages (ItemType): 0 gold, 1 diamonds, 2 props. Wealth types: 1 money (yuan; the price is in fen),
// 2 gold, 3 diamonds. An item paid with money is bought through the payment service (ShopVeiw.MakeOder
// -> PosHttpClient_ss.POST_Rrcord): the order is recorded here and always answered unpaid, so such
// an item is never handed out; a CP 2341 for it is refused.
using System;
using System.Collections.Generic;
using HKGame.Runtime.Network;

namespace GameServer
{
    class ShopItem
    {
        public int Id;
        public int Type;                    // page
        public string Pic;                  // path on the picture host (the client prefixes http://gm.game.example)
        public int CostType, Cost;          // wealth type and price (money: fen)
        public int EffectType, Effect;      // what it gives
        public int GiftType, Gift;          // given on top (0 = nothing)
        public int Tag;                     // 0 none, 1 新品, 2 打折, 3 促销, 4 热卖
    }

    static class Shop
    {
        public const ushort CP_MALL_INFO = 2339;
        public const ushort CP_MALL_INFO_EXT = 2382;
        public const ushort CP_PURCHASE = 2341;
        public const ushort SP_MALL_INFO = 0x92A;
        public const ushort SP_MALL_INFO_EXT = 0x957;
        public const ushort SP_PURCHASE = 0x92C;

        const int MONEY = 1;

        public static void Register()
        {
            Server.On(CP_MALL_INFO, (s, p) => SendItems(s, p, false));
            Server.On(CP_MALL_INFO_EXT, (s, p) => SendItems(s, p, true));
            Server.On(CP_PURCHASE, OnPurchase);
            Http.Route("/mall/*", req => State.Seed.Shop.Exists(i => string.Equals(i.Pic, req.Path, StringComparison.OrdinalIgnoreCase))
                ? HttpResponse.Bytes(Placeholder.Png, "image/png") : HttpResponse.Text("not found", 404));
            Http.Route("/GamePayInterface/insertGameOrder", req =>
            {
                Console.WriteLine("[PAY] order uid " + req.Arg("uid") + " goods " + req.Arg("goodsid") + " (" + req.Arg("type") + ") "
                    + req.Arg("money") + " yuan, pay type " + req.Arg("paytype") + ": unpaid");
                return HttpResponse.Text("false");
            });
        }

        // game id, page
        static void SendItems(Session s, Packet p, bool ext)
        {
            p.rInt32();
            int page = p.rInt32();
            List<ShopItem> items = State.Seed.Shop.FindAll(i => i.Type == page);
            Packet r = Packet.create(ext ? SP_MALL_INFO_EXT : SP_MALL_INFO);
            r.w(items.Count);
            foreach (ShopItem i in items)
            {
                r.w(i.Id);
                r.w(i.Type);
                r.wStr(i.Pic);
                foreach (int v in new[] { i.CostType, 0, 0, i.Cost, 0, 0, i.EffectType, 0, 0, i.Effect, 0, 0, i.GiftType, 0, 0, i.Gift, 0, 0 }) { r.w(v); }
                if (ext) { r.w(i.Tag); }
            }
            s.Send(r);
        }

        static void OnPurchase(Session s, Packet p)
        {
            Account a = s.Account;
            p.rInt32();
            int id = p.rInt32();
            int page = p.rInt32();
            string order = p.Remain >= 4 ? p.rStr() : "";
            if (a == null) { return; }
            ShopItem item = State.Seed.Shop.Find(i => i.Id == id && i.Type == page);
            int err = item == null || item.CostType == MONEY ? Err.NOT_FOUND       // money items only through a paid order: none is
                : Lobby.Wealth(a, (byte)item.CostType) < item.Cost ? Err.WEALTH_LACK
                : Err.OK;
            Packet r = Packet.create(SP_PURCHASE);
            r.w(err);
            if (err == Err.OK) { r.w(id); r.wStr(""); }
            s.Send(r);
            if (err == Err.OK)
            {
                Lobby.SetWealth(a, (byte)item.CostType, Lobby.Wealth(a, (byte)item.CostType) - item.Cost);
                Lobby.SetWealth(a, (byte)item.EffectType, Lobby.Wealth(a, (byte)item.EffectType) + item.Effect);
                if (item.Gift > 0) { Lobby.SetWealth(a, (byte)item.GiftType, Lobby.Wealth(a, (byte)item.GiftType) + item.Gift); }
                if (item.CostType == Accounts.DIAMOND && item.EffectType == Accounts.GOLD) { a.Exchanged += item.Effect; }
            }
            Console.WriteLine("[SHOP] " + a.Name + " buys " + id + (order.Length > 0 ? " order " + order : "") + ": "
                + (err == 0 ? "ok, gold " + a.Gold + " diamonds " + a.Diamond : "error 0x" + err.ToString("x")));
        }
    }

    static class Placeholder
    {
        // blank 1x1 PNG: the art of the shop items, the ranking help and the like
        public static readonly byte[] Png = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mNkYAAAAAYAAjCB0C8AAAAASUVORK5CYII=");
    }
}
