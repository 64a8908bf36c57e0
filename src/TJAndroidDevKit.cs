/*
 * Five share targets and three genders; UNKNOW is zero, so it is Gender's default.
 */
using UnityEngine;

//分享平台
public enum Platform
{
		SINA,
		WEIXIN,
		WEIXIN_CIRCLE,
		QQ,
		QZONE
}
//性别
public enum Gender
{
		UNKNOW,
		MALE,
		FEMALE
}
