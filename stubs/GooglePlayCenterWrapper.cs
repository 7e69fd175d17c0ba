// Stand-in for GooglePlayCenterWrapper, the Google Play sign-in and achievements plug-in (sign-in
// service, not rebuilt): starts signed out, beginSignIn signs in, and both calls print.
using System;

public static class GooglePlayCenterWrapper
{
	public static bool signedIn;

	public static bool isSignedIn() { return signedIn; }

	/// <summary>
	/// This signs in at once and always succeeds; Google Play sign-in is asynchronous and can fail.
	/// </summary>
	public static void beginSignIn()
	{
		Console.WriteLine("Google Play: sign-in started");
		signedIn = true;
	}

	public static void unlockAchievement(string achievement)
	{
		Console.WriteLine("Google Play: achievement unlocked " + achievement);
	}

	public const string achievement_1 = "achievement_1";
	public const string achievement_2 = "achievement_2";
	public const string achievement_3 = "achievement_3";
	public const string achievement_4 = "achievement_4";
	public const string achievement_5 = "achievement_5";
	public const string achievement_6 = "achievement_6";
	public const string achievement_7 = "achievement_7";
	public const string achievement_8 = "achievement_8";
	public const string achievement_9 = "achievement_9";
	public const string achievement_10 = "achievement_10";
	public const string achievement_11 = "achievement_11";
	public const string achievement_12 = "achievement_12";
	public const string achievement_13 = "achievement_13";
	public const string achievement_14 = "achievement_14";
	public const string achievement_15 = "achievement_15";
	public const string achievement_16 = "achievement_16";
	public const string achievement_17 = "achievement_17";
	public const string achievement_18 = "achievement_18";
	public const string achievement_19 = "achievement_19";
	public const string achievement_20 = "achievement_20";
}
