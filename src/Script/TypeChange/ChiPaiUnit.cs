// 一种吃法 (SP_TRIGEMINY)
public class ChiPaiUnit
{
    public int ChiPaiID;            //序号 从1开始
    public byte[] ChiPai;           //手里拿来吃的两张牌
    public byte BaiPaiNumber;       //摆牌的组数
    /// <summary>
    /// BaiPai holds BaiPaiNumber groups of two cards, so it has twice that many bytes.
    /// </summary>
    public byte[] BaiPai;           //摆牌 每组两张
    public byte LimNumer;           //限制牌数
    public byte[] LimCard;          //吃后本轮不能打的牌
}
