// Stand-in for the Chartboost ads SDK (ChartboostSDK): no ad service is reached; each call prints
// what it asks for.
using System;

namespace ChartboostSDK
{
	public sealed class CBLocation
	{
		readonly string location;

		CBLocation(string location) { this.location = location; }

		public static readonly CBLocation Default = new CBLocation("Default");

		public override string ToString() { return location; }
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("[ad] showInterstitial " + location);
		}

		public static void didPassAgeGate(bool pass)
		{
			Console.WriteLine("[ad] didPassAgeGate " + pass);
		}
	}
}
