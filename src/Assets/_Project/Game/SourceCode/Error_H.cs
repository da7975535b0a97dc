/*
 * Defines numeric result codes and turns a code into a message for the player through TipsModel.
 * Codes are offsets from ERR_BASE: the database-service group starts at the base itself and the
 * TST group sits 0x100 above it. GetErrorString shows each known code either as a box (BoxAdd) or
 * as a short tip (TipAdd). It shows nothing for ERR_OK, unknown codes, TST_ERR_UNEXPECTED_OP, and
 * listed codes with no case, such as DB_SERVICE_ERR_SIGNUPED, DB_SERVICE_ERR_MATCH_TIME and
 * DB_SERVICE_ERR_MATCH_NOT_SIGNUP.
 */
using System;
using UnityEngine;
using System . Collections . Generic;

public class Error_H
{/// <summary>
    /// 数据库服务器错误代码
    /// </summary>
    public const Int32 ERR_OK = ( 0 );
    /// <summary>
    /// This is the only UInt32 code. All its bits are set, so comparing it with the Int32 codes or
    /// passing it to GetErrorString needs an explicit unchecked cast, after which it reads as -1.
    /// </summary>
    public const UInt32 ERR_FAIL = ( 0xFFFFFFFF );

    /// <summary>
    /// Worked values: ERR_BASE is 0x08000000 (134217728), so DB_SERVICE_ERR_DB is 0x08000001 and
    /// DB_SERVICE_ERR_MATCH_NOT_SIGNUP is 0x08000019.
    /// </summary>
    public const Int32 ERR_BASE = ( 0x08000000 );

    public const Int32 DB_SERVICE_ERR = ( ERR_BASE + 0x00000000 );
    public const Int32 DB_SERVICE_ERR_DB = ( DB_SERVICE_ERR + 0x00000001 );
    public const Int32 DB_SERVICE_ERR_USER_NEXIST = ( DB_SERVICE_ERR + 0x00000002 );
    public const Int32 DB_SERVICE_ERR_USER_PWD = ( DB_SERVICE_ERR + 0x00000003 );
    public const Int32 DB_SERVICE_ERR_NOT_FOUND = ( DB_SERVICE_ERR + 0x00000004 );
    public const Int32 DB_SERVICE_ERR_NOT_ONLINE = ( DB_SERVICE_ERR + 0x00000005 );
    public const Int32 DB_SERVICE_ERR_LOGINED = ( DB_SERVICE_ERR + 0x00000006 );
    public const Int32 DB_SERVICE_ERR_REGISTED = ( DB_SERVICE_ERR + 0x00000007 );
    public const Int32 DB_SERVICE_ERR_FRIEND_EXIST = ( DB_SERVICE_ERR + 0x00000008 );
    public const Int32 DB_SERVICE_ERR_NICK_EXIST = ( DB_SERVICE_ERR + 0x00000009 );
    public const Int32 DB_SERVICE_ERR_NOT_FRIEND = ( DB_SERVICE_ERR + 0x0000000A );
    public const Int32 DB_SERVICE_ERR_FRIEND_LIMIT = ( DB_SERVICE_ERR + 0x0000000B );
    public const Int32 DB_SERVICE_ERR_DONATED = ( DB_SERVICE_ERR + 0x0000000C );
    public const Int32 DB_SERVICE_ERR_WEALTH_LACK = ( DB_SERVICE_ERR + 0x0000000D );
    public const Int32 DB_SERVICE_ERR_CHECKEDIN = ( DB_SERVICE_ERR + 0x0000000E );
    public const Int32 DB_SERVICE_ERR_FRIEND_REQUESTED = ( DB_SERVICE_ERR + 0x0000000F );
    public const Int32 DB_SERVICE_ERR_FRIEND_INVITEED = ( DB_SERVICE_ERR + 0x00000010 );
    public const Int32 DB_SERVICE_ERR_COIN_LACK = ( DB_SERVICE_ERR + 0x00000011 );
    public const Int32 DB_SERVICE_ERR_DIAMOND_LACK = ( DB_SERVICE_ERR + 0x00000012 );
    public const Int32 DB_SERVICE_ERR_HAVE_DIAMOND = ( DB_SERVICE_ERR + 0x00000013 );
    public const Int32 DB_SERVICE_ERR_MATCH_CONDITION = ( DB_SERVICE_ERR + 0x00000014 );
    public const Int32 DB_SERVICE_ERR_CLIENT_VER = ( DB_SERVICE_ERR + 0x00000015 );
    public const Int32 DB_SERVICE_ERR_ENTRYFEE_LACK = ( DB_SERVICE_ERR + 0x00000016 );
    public const Int32 DB_SERVICE_ERR_SIGNUPED = ( DB_SERVICE_ERR + 0x00000017 );
    public const Int32 DB_SERVICE_ERR_MATCH_TIME = ( DB_SERVICE_ERR + 0x00000018 );
    public const Int32 DB_SERVICE_ERR_MATCH_NOT_SIGNUP = ( DB_SERVICE_ERR + 0x00000019 );

    /// <summary>
    /// The TST block is computed from DB_SERVICE_ERR plus 0x100, so TST_ERR_NO_CARD is 0x08000104.
    /// Database offsets must stay below 0x100 or the two groups would collide.
    /// </summary>
    public const Int32 TST_ERR = ( DB_SERVICE_ERR + 0x00000100 );
    public const Int32 TST_ERR_TRIG_PUT = ( DB_SERVICE_ERR + 0x00000101 );
    public const Int32 TST_ERR_ROOM_FULL = ( DB_SERVICE_ERR + 0x00000102 );
    public const Int32 TST_ERR_TER_PUT = ( DB_SERVICE_ERR + 0x00000103 );
    public const Int32 TST_ERR_NO_CARD = ( DB_SERVICE_ERR + 0x00000104 );
    public const Int32 TST_ERR_UNEXPECTED_OP = ( DB_SERVICE_ERR + 0x00000105 );
    public const Int32 TST_ERR_LACK_WEALTH = ( DB_SERVICE_ERR + 0x00000106 );
    public const Int32 TST_ERR_NO_DEAL = ( DB_SERVICE_ERR + 0x00000107 );

    /// <summary>
    /// The int parameter matches the Int32 constants directly in the case labels. The method
    /// returns nothing and only queues a message.
    /// </summary>
    public static void GetErrorString(int ErrorCode)
    {
        switch (ErrorCode)
        {
            case DB_SERVICE_ERR_DB:
                TipsModel.Inst.BoxAdd("数据库访问错误");
                break;
            case DB_SERVICE_ERR_LOGINED:
                TipsModel.Inst.BoxAdd("用户已登录");
                break;
            case DB_SERVICE_ERR_NOT_FOUND:
                TipsModel.Inst.BoxAdd("未找到相关数据");
                break;
            case DB_SERVICE_ERR_REGISTED:
                TipsModel.Inst.BoxAdd("该帐号已被注册\n请修改");
                break;
            case DB_SERVICE_ERR_NOT_ONLINE:
                TipsModel.Inst.TipAdd("玩家不在线");
                break;
            case DB_SERVICE_ERR_USER_NEXIST:
                TipsModel.Inst.TipAdd("玩家不存在");
                break;
            case DB_SERVICE_ERR_USER_PWD:
                TipsModel.Inst.BoxAdd("帐号密码错误");
                break;
            case TST_ERR_LACK_WEALTH:
                TipsModel.Inst.TipAdd("货币不符合进入条件");
                break;
            case TST_ERR_NO_CARD:
                TipsModel.Inst.TipAdd("手里没有这张牌");
                break;
            case TST_ERR_ROOM_FULL:
                TipsModel.Inst.TipAdd("房间已满");
                break;
            case TST_ERR_TER_PUT:
                TipsModel.Inst.TipAdd("此牌不能拆分");
                break;
            case TST_ERR_TRIG_PUT:
                TipsModel.Inst.TipAdd("由于规则，你不能打这张牌");
                break;
            // This code is matched explicitly but shows nothing, the same as the default branch.
            case TST_ERR_UNEXPECTED_OP:
                break;
            case TST_ERR_NO_DEAL:
                TipsModel.Inst.TipAdd("还未发牌，不能进行托管");
                break;
            case DB_SERVICE_ERR_FRIEND_EXIST:
                TipsModel.Inst.TipAdd("该好友已经在列表里");
                break;
            case DB_SERVICE_ERR_NICK_EXIST:
                TipsModel.Inst.BoxAdd("该昵称不能使用\n请修改");
                break;
            case DB_SERVICE_ERR_NOT_FRIEND:
                TipsModel.Inst.TipAdd("不是好友");
                break;
            case DB_SERVICE_ERR_FRIEND_LIMIT:
                // Opens a two-button box whose text comes from TipString, with the labels 购买 and
                // 取消. BuyFriend and BuyFriendEnd are passed as its callbacks after the two labels.
                TipsModel.Inst.ButtonBoxAdd(TipString.GetString(TipStringEnum.haoyoushangxian), "购买", "取消", BuyFriend, BuyFriendEnd, true);
                break;
            case DB_SERVICE_ERR_DONATED:
                TipsModel.Inst.TipAdd("已经赠送过金币");
                break;
            case DB_SERVICE_ERR_WEALTH_LACK:
                TipsModel.Inst.TipAdd("金钱不足");
                break;
            case DB_SERVICE_ERR_CHECKEDIN:
                TipsModel.Inst.TipAdd("已经签过了");
                break;
            case DB_SERVICE_ERR_COIN_LACK:
                TipsModel.Inst.TipAdd("金币不足,发送失败");
                break;
            case DB_SERVICE_ERR_DIAMOND_LACK:
                TipsModel.Inst.TipAdd("钻石不足,发送失败");
                break;
            case DB_SERVICE_ERR_HAVE_DIAMOND:
                TipsModel.Inst.BoxAdd("私信中资金未收取\n请收取");
                break;
            case DB_SERVICE_ERR_MATCH_CONDITION:
                TipsModel.Inst.BoxAdd("比赛条件不满足");
                break;
            case DB_SERVICE_ERR_CLIENT_VER:
                TipsModel.Inst.BoxAdd("客户端版本过低");
                break;
            case DB_SERVICE_ERR_FRIEND_REQUESTED:
                TipsModel.Inst.TipAdd("已经对该好友发送过请求,正在等等对方确认");
                break;
            case DB_SERVICE_ERR_FRIEND_INVITEED:
                TipsModel.Inst.TipAdd("已经被对方邀请,请确认");
                break;
            case DB_SERVICE_ERR_ENTRYFEE_LACK:
                TipsModel.Inst.BoxAdd("报名费用不足");
                break;
            default:
                break;
        }
    }
    static private void BuyFriend()
    {
        Jump.JumpToPage(new JumpEvent() { PageEnum = PageEnum.PAGE_SHOP, ItemID = 10000, ItemType = 2 });
    }
    static private void BuyFriendEnd()
    {
    }
}
