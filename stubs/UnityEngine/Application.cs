// Stand-in for Unity 4's engine (UnityEngine): Application (scene loads, opened addresses), PlayerPrefs
// (kept in memory, typed as Unity keeps them), and WWW with WWWForm, sent through System.Net.WebRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		internal static string level = "";
		internal static readonly List<string> opened = new List<string>();

		public static string loadedLevelName { get { return level; } }

		// At the end of the frame, as in Unity.
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		// No browser here: the address is said and kept.
		public static void OpenURL(string url)
		{
			opened.Add(url);
			Engine.Say("open " + url);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); }
		}
	}

	// Done when made; yielding it waits a frame.
	public class WWW
	{
		public string text { get; private set; }

		public WWW(string url, WWWForm form)
		{
			text = "";
			try
			{
				WebRequest request = WebRequest.Create(url);
				byte[] body = form.data;
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				using (Stream s = request.GetRequestStream()) s.Write(body, 0, body.Length);
				using (WebResponse response = request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
					text = reader.ReadToEnd();
			}
			catch (Exception)
			{
				// A failed request leaves the text empty; Unity's WWW throws nothing.
			}
		}

		// UTF-8, with a space as '+'.
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}
	}
}
