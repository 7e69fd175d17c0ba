// Stand-in for the Chartboost ad SDK (ad service, not rebuilt): prints the interstitial request.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class CBExternal
	{
		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("Chartboost: interstitial requested at Default");
		}
	}
}
