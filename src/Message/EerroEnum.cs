/// <summary>
/// 服务器返回的非法操作 (SP_ILLEGAL) 中客户端单独处理的错误码 (Client.OnMessageError)
/// </summary>
public enum EerroEnum
{
    /// <summary>
    /// Codes the client handles on its own instead of showing the generic illegal-operation result.
    /// </summary>
    ERR_Account_OR_PassWorld = Error_H.DB_SERVICE_ERR_USER_PWD,    //!< 帐号或密码错误
    ERR_Account_Repeat = Error_H.DB_SERVICE_ERR_REGISTED,          //!< 帐号已注册
    // 以下 Error_H 中没有, 接在其后
    ERR_EMail_Invalid = Error_H.DB_SERVICE_ERR + 0x0000001A,       //!< 邮箱无效
    /// <summary>
    /// Offsets follow consecutively from the email code; a new entry takes the next value.
    /// </summary>
    ERR_Chat_Message_To_Long = Error_H.DB_SERVICE_ERR + 0x0000001B,//!< 聊天内容过长
    ERR_Bloking = Error_H.DB_SERVICE_ERR + 0x0000001C,             //!< 帐号被封
}
