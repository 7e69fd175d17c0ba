// Stand-in for the ConsoliGSSUtills ad plug-in (ad service, not rebuilt): prints the request.
using System;

public static class ConsoliGSSUtills
{
	public static void showAd(int placement)
	{
		Console.WriteLine("Consoli: ad " + placement + " requested");
	}
}
