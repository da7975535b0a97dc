/*
 * Declares global delegate types, outside any namespace, that take a string with a float, a
 * string, or a Vector3, plus several enums whose members number from zero in declaration order.
 */
using System;
using Config;
using UnityEngine;
using Message;
public delegate void StringFloatFun(string str, float data);
public delegate void StringFun(string str);
public delegate void Vector3Run(Vector3 data);
public enum TypeOFguangbo
{
    Type_1,
    Tyep_2,
}
public enum SwichType
{
    card,
    Other
}
public enum TipStringEnum
{
    zhucechenggong,
    haoyoushangxian, //有好友在线，敬请期待吧！
    goumaiOK,
    MailTip1,
    MailTip2,
    MailTipMoney,
}
public enum TextType
{
    OnRegister,
    OnForgetPassword,

}

public enum Test
{
    Type,
    Type_1,
    Type_2,
    Type_3,
    Type_4,
}
