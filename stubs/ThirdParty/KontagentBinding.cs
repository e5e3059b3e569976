// Stand-in for the Kontagent analytics plug-in (KontagentBinding): no analytics server is reached;
// each call prints its event and data.
using System;
using System.Collections.Generic;
using System.Linq;

public static class KontagentBinding
{
	public static void startSession(string apiKey, bool testMode)
	{
		Print("startSession", new Dictionary<string, string> { { "testMode", testMode.ToString() } });
	}

	public static void stopSession()
	{
		Print("stopSession", null);
	}

	public static void sendDeviceInformation(Dictionary<string, string> data)
	{
		Print("sendDeviceInformation", data);
	}

	public static void customEvent(string name, Dictionary<string, string> data)
	{
		Print(name, data);
	}

	static void Print(string name, Dictionary<string, string> data)
	{
		string fields = data == null ? string.Empty : string.Join(", ", data.Select(p => p.Key + "=" + p.Value));
		Console.WriteLine("[analytics] " + name + " {" + fields + "}");
	}
}
