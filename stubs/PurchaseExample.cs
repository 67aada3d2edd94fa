// Stand-in for the billing and device plug-in that MainMenu_ButtonClick and Locked call through
// PurchaseExample.Instance. There is no store and no device here: the device id comes from the
// IMEI setting (an environment variable) or this machine's name, and every payment answers
// unpaid, changing nothing.
using System;
using UnityEngine;

public class PurchaseExample
{
	static PurchaseExample instance;

	public static PurchaseExample Instance { get { return instance ?? (instance = new PurchaseExample()); } }

	public string GetIMEI()
	{
		string imei = Environment.GetEnvironmentVariable("IMEI");
		return string.IsNullOrEmpty(imei) ? "PC-" + Environment.MachineName : imei;
	}

	public void DoBilling(string book, int count)
	{
		Engine.Print("[billing] " + book + " (" + count + "): the payment was not made");
	}
}
