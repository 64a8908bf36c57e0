/*
 * Compile-time string constants for the build: app name, channel identifier, and per-service app
 * IDs, keys and ad slot keys. Nothing is computed or read at runtime.
 */
using System.Xml.Serialization;
using UnityEditor.XCodeEditor;
using LitJson;

namespace BelviNia.Data{
public static class SDKData {
	public const string GdtNativeKey = "";
	public const string BuglyAppID = "YOUR_BUGLY_APP_ID";
	/// <summary>
	/// Numeric-looking value kept as a string like every member here; callers needing a number must
	/// parse it.
	/// </summary>
	public const string AwakeTime = "0";
	public const string MiniAdAppKey = "YOUR_MINI_AD_APP_KEY";
	public const string GdtBannerKey = "YOUR_GDT_BANNER_KEY";
	public const string GdtInsertKey = "YOUR_GDT_INSERT_KEY";
	public const string XiaomiPayAppId = "YOUR_XIAOMI_PAY_APP_ID";
	public const string XiaomiSplashKey = "YOUR_XIAOMI_SPLASH_KEY";
	public const string TjAppKey = "YOUR_APP_KEY";
	public const string XiaomiAppId = "YOUR_XIAOMI_APP_ID";
	public const string DtseaSlotId = "YOUR_DTSEA_SLOT_ID";
	public const string AppName = "面条滑溜溜";
	public const string UMENG_APPKEY = "YOUR_UMENG_APP_KEY";
	public const string XiaomiInsertKey = "YOUR_XIAOMI_INSERT_KEY";
	public const string TalkingDataKey = "";
	public const string GdtAppId = "YOUR_GDT_APP_ID";
	public const string XiaomiBannerKey = "YOUR_XIAOMI_BANNER_KEY";
	public const string XiaomiPayAppKey = "YOUR_XIAOMI_PAY_APP_KEY";
	public const string GdtSplashKey = "YOUR_GDT_SPLASH_KEY";
	public const string ReyunKey = "YOUR_REYUN_KEY";
	/// <summary>
	/// As const, each value is copied into calling code at compile time, so editing one needs those
	/// callers rebuilt.
	/// </summary>
	public const string ChannelId = "xiaomi";
}

}
