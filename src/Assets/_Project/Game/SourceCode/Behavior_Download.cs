/// <summary>
/// 下载完成后对目标物体的处理 (HK_U3D_Downloader.SetUpRes / _DownloadResForLocal)
/// </summary>
public enum Behavior_Download
{
    /// <summary>
    /// Members take the values 0 to 5 in declaration order, so reordering renumbers them.
    /// </summary>
    NOACT,                      //!< 只下载存盘 (图片); 从本地读取时设到 UITexture
    ADDPIC_NGUI,                //!< 图片设到目标的 UITexture
    ADDAVATAR_TEXTURE,          //!< 头像图片设到目标的 UITexture
    ADDTEXT_NGUI_INFO,          //!< 文本设到目标的 UILabel (内容)
    ADDTEXT_NGUI_TITLE,         //!< 文本设到目标的 UILabel (标题)
    ADDTEXT_NGUI_TITLE_SIMPLE,  //!< 文本设到目标的 UILabel (简短标题)
}
