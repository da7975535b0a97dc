// 操作状态, 值为 BaseEffectPlayer.EffectFileName 的下标
public enum Caozuozhuangtai
{
    chi = 0,            //吃
    hu = 1,             //胡
    huangzhuang = 2,    //荒庄
    dui = 3,            //对
    kai = 4,            //开
    kai2 = 5,           //再开
}
