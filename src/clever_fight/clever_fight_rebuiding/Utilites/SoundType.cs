// 音效序号: 文件名的后缀 (如 man_Chi_1), 聊天常用语的序号
public enum SoundType
{
    type_1 = 1,
    type_2 = 2,
    type_3 = 3,
    type_4 = 4,
    type_5 = 5,
    type_6 = 6,
}

// 动作音效, 顺序同 Config.AudioCfg.ActName
public enum ACTSoundType
{
    Chi,        //吃
    dui,        //对
    hu,         //胡
    Pass,       //过
    Kaishi,     //开始/出牌
    TST,        //贰柒拾
    K2,         //再开
    kai,        //开
    common,     //常用语
    bakuai,     //八块
    shierkuai,  //十二块
    shiliukuai, //十六块
}
