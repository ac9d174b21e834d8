/*
 * Holds game-wide persistent values, using the string fields as PlayerPrefs keys. Each property
 * reads or writes PlayerPrefs on every access and caches nothing. The two draw timestamps work
 * differently: they live in static DateTime fields. Those fields must be loaded with the matching
 * Read method before use, and saved back with the matching Refresh method after they change.
 */
using UnityEngine;
using System;

/// <summary>
/// 游戏的全局变量
/// </summary>
public class GlobalValue : MonoBehaviour {
	/// <summary>
	/// "Coin" is a different key from the "coins" key that the pickup and mission scripts use, so
	/// these are two separate counts.
	/// </summary>
	static string coin = "Coin";
	public static string apple = "apple";
	public static string sevenDayValue = "sevenDayValue";
	public static string videoAppear = "videoAppear";
	/// <summary>
	/// The stored key is spelled exactly "uiTpyeAppear". Changing the string would orphan values
	/// already saved under it.
	/// </summary>
	public static string uiTypeAppear = "uiTpyeAppear";
	public static string commentAppear = "commentAppear";
	public static string getNoTest_BL = "getNoTest_BL";
	public static string budan = "budan";
	public static string getShowAdsLevel = "getShowAdsLevel";
    /// <summary>
    /// Not initialised here, so it stays null until other code assigns an array.
    /// </summary>
    public static int[] TheRecordNumber;
    /// <summary>
    /// 音效是否播放
    /// </summary>
    public static bool allSoundPlay;
    /// <summary>
    /// 上一次抽奖的时间
    /// </summary>
    public static DateTime LastChoujiangTime;
    /// <summary>
    /// 主动打开抽奖的时间
    /// </summary>
    public static DateTime LastAutoOpenChoujiangTime;
    /// <summary>
    /// 金币
    /// </summary>
    public static int Coin
    {
        get
        {
            return PlayerPrefs.GetInt(coin, 0);
        }
        set { PlayerPrefs.SetInt(coin, value); }
    }
	public static int SevenDayValue
	{
		get { return PlayerPrefs.GetInt(sevenDayValue, 0); }
		set { PlayerPrefs.SetInt(sevenDayValue, value); }
	}
	public static int VideoAppear//视频激活禁用
	{
		// The first read writes the default 0, so HasKey is true from then on. That read returns
		// 0.
		get { if (!PlayerPrefs.HasKey(videoAppear)) { PlayerPrefs.SetInt(videoAppear, 0); }
              return PlayerPrefs.GetInt(videoAppear, 0); }
		set { PlayerPrefs.SetInt(videoAppear, value); }
	}
	public static int UITypeAppear//ui风格
	{
		// The default here is 1, not 0 as in the neighbouring flags.
		get { if (!PlayerPrefs.HasKey(uiTypeAppear)) { PlayerPrefs.SetInt(uiTypeAppear, 1); }
			return PlayerPrefs.GetInt(uiTypeAppear, 1); }
		set { PlayerPrefs.SetInt(uiTypeAppear, value); }
	}
	public static int CommentAppear//评论激活禁用
	{
		get { if (!PlayerPrefs.HasKey(commentAppear)) { PlayerPrefs.SetInt(commentAppear, 0); }
			return PlayerPrefs.GetInt(commentAppear, 0); }
		set { PlayerPrefs.SetInt(commentAppear, value); }
	}
    /// <summary>
    /// 音效开关
    /// </summary>
    public static bool AllSoundPlay
    {
        // Stored as 1 or 0. A missing key, or any stored value other than 1, reads as false.
        get { return PlayerPrefs.GetInt("allSoundPlay", 0) == 1; }
        set { PlayerPrefs.SetInt("allSoundPlay", value == true ? 1 : 0); }
    }
    /// <summary>
    /// 提审比例
    /// </summary>
    public static int GetNoTest_BL
    {
		// Returns 100 until a value has been stored.
		get { return PlayerPrefs.GetInt(getNoTest_BL, 100); }
		set { PlayerPrefs.SetInt(getNoTest_BL, value); }
    }
    /// <summary>
    /// 补单情况
    /// </summary>
    public static int Budan
    {
        get { return PlayerPrefs.GetInt(budan, 0); }
        set { PlayerPrefs.SetInt(budan, value); }
    }
    /// <summary>
    /// 广告次数
    /// </summary>
    public static int GetShowAdsLevel
    {
		get { return PlayerPrefs.GetInt(getShowAdsLevel, 0); }
		set { PlayerPrefs.SetInt(getShowAdsLevel, value); }
    }
    public static  void ReadLastChoujiangTime()
    {
        // GetString returns an empty string when the key is absent, which is what the check below
        // detects.
        string LastChoujiangTimeString = PlayerPrefs.GetString("LastChoujiangTime");
        if (LastChoujiangTimeString == string.Empty)
        {
            // On first run, the time is set to one day before now and saved straight away, so
            // later reads take the parse path. For example, a first run at noon stores noon of the
            // previous day.
            LastChoujiangTime = DateTime.Now.AddDays(-1.0f);
            RefreshLastChoujiangTime();
        }
        else
        {
            try
            {
                // Parse uses the current culture, matching the ToString written by
                // RefreshLastChoujiangTime. If parsing throws, the field keeps its previous value,
                // which is default(DateTime) if nothing set it before.
                LastChoujiangTime = DateTime.Parse(LastChoujiangTimeString);
            }
            catch (Exception)
            {
            }
        }
    }
    public static  void RefreshLastChoujiangTime()
    {
        // The default ToString pattern stores whole seconds, so fractions of a second are lost on
        // the round trip.
        PlayerPrefs.SetString("LastChoujiangTime", LastChoujiangTime.ToString());
    }

    /// <summary>
    /// Follows the same load-or-initialise pattern as ReadLastChoujiangTime, but for
    /// LastAutoOpenChoujiangTime and its own key.
    /// </summary>
    public static  void ReadLastAutoOpenChoujiangTime()
    {
        string LastAutoOpenChoujiangTimeString = PlayerPrefs.GetString("LastAutoOpenChoujiangTime");
        if (LastAutoOpenChoujiangTimeString == string.Empty)
        {
            LastAutoOpenChoujiangTime = DateTime.Now.AddDays(-1.0f);
            RefreshLastAutoOpenChoujiangTime();
        }
        else
        {
            try
            {
                LastAutoOpenChoujiangTime = DateTime.Parse(LastAutoOpenChoujiangTimeString);
            }
            catch (Exception)
            {
            }
        }
    }
    public static  void RefreshLastAutoOpenChoujiangTime()
    {
        PlayerPrefs.SetString("LastAutoOpenChoujiangTime", LastAutoOpenChoujiangTime.ToString());
    }
}
