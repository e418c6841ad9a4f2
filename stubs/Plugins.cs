// Stand-ins for the phone's native plug-ins: the web view, the install check, the native alert and
// Android push registration. There is no phone here: each says what it was asked.
using System;
using UnityEngine;
using UnityHost;

public class WebViewObject : MonoBehaviour
{
	public string Url;
	public bool Visible;

	public void Init(Action<string> cb) { }
	public void LoadURLWithData(string url) { Url = url; Engine.Say("webview " + url); }
	public void SetMargins(int left, int top, int right, int bottom) { }
	public void SetVisibility(bool v) { Visible = v; Engine.Say("webview " + (v ? "shown" : "hidden")); }
}

// No package is installed unless the host says so (Host.Installed).
public class InstallCheckPlugin : MonoBehaviour
{
	public bool isInstalled(string package) { return Host.Installed.Contains(package); }
}

public static class NativeAlertObject
{
	public static void ShowAlert(string aid) { Engine.Say("alert " + aid); }
}

public class ANDROIDPushNotificationObject : MonoBehaviour
{
	public string Package;
	public void InitGCM(string package, string senderId, string apiKey)
	{
		Package = package;
		Engine.Say("push registered " + package);
	}
}
