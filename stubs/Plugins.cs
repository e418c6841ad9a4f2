// Stand-ins for the phone's native plug-ins: the web view, the install check, the native alert and
// Android push registration. There is no phone here: each says what it was asked and keeps it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityHost;

public class WebViewObject : MonoBehaviour
{
	public string Url;
	public bool Visible;
	public int[] Margins = new int[4];
	Action<string> callback;

	public void Init(Action<string> cb) { callback = cb; }
	public void LoadURLWithData(string url) { Url = url; Engine.Say("webview " + url); }
	public void SetMargins(int left, int top, int right, int bottom) { Margins = new[] { left, top, right, bottom }; }
	public void SetVisibility(bool v) { Visible = v; Engine.Say("webview " + (v ? "shown" : "hidden")); }
}

// No package is installed unless the host says so (Host.Installed).
public class InstallCheckPlugin : MonoBehaviour
{
	public bool isInstalled(string package) { return Host.Installed.Contains(package); }
}

public static class NativeAlertObject
{
	public static readonly List<string> Shown = new List<string>();
	public static void ShowAlert(string aid) { Shown.Add(aid); Engine.Say("alert " + aid); }
}

public class ANDROIDPushNotificationObject : MonoBehaviour
{
	public string Package, SenderId, ApiKey;
	public void InitGCM(string package, string senderId, string apiKey)
	{
		Package = package;
		SenderId = senderId;
		ApiKey = apiKey;
		Engine.Say("push registered " + package);
	}
}
