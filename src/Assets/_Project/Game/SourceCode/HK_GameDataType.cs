/// <summary>
/// 下载单元 (HK_GameData) 的文件类型, 写入本地记录 HK_U3D_ResFile
/// </summary>
public enum HK_GameDataType
{
    DATA_PIC,   //!< 图片 (默认)
    DATA_FILE,  //!< 文本文件
}
