// Stand-in for the game's server (game-server.example, api.studio.example), answered in the process
// through WebRequest.RegisterPrefix, so LoadXml's XmlReader.Create(url) and the game's WWW reach it
// with no network. init_and.php returns the settings file init_and.xml kept beside this file; the
// posting pages keep the fields posted to them and say each post; twitter/str_a.php makes a tweet
// text from the posted point. Any other page is not found.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace UnityHost
{
	public static class GameServer
	{
		static bool registered;

		// Each post: the page's path and its fields.
		public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Posts = new List<KeyValuePair<string, Dictionary<string, string>>>();

		internal static void Start()
		{
			Posts.Clear();
			if (registered) return;
			registered = true;
			WebRequest.RegisterPrefix("http://game-server.example/", new Creator());
			WebRequest.RegisterPrefix("http://api.studio.example/", new Creator());
		}

		public static List<Dictionary<string, string>> PostsTo(string page)
		{
			return Posts.Where(p => p.Key.EndsWith("/" + page)).Select(p => p.Value).ToList();
		}

		internal static string Answer(Uri uri, string body)
		{
			string page = uri.AbsolutePath;
			Dictionary<string, string> fields = new Dictionary<string, string>();
			var form = HttpUtility.ParseQueryString(body ?? "");
			foreach (string key in form.AllKeys) fields[key] = form[key];
			if (page.EndsWith("/init_and.php"))
			{
				using (Stream s = typeof(GameServer).Assembly.GetManifestResourceStream("init_and.xml"))
				using (StreamReader reader = new StreamReader(s, Encoding.UTF8)) return reader.ReadToEnd();
			}
			if (page.EndsWith("/clear_update.php") || page.EndsWith("/hint_update.php"))
			{
				Posts.Add(new KeyValuePair<string, Dictionary<string, string>>(page, fields));
				UnityEngine.Engine.Say("post " + page.Substring(page.LastIndexOf('/') + 1) + " " + body);
				return "ok";
			}
			if (page.EndsWith("/twitter/str_a.php"))
			{
				string point;
				fields.TryGetValue("point", out point);
				return "I escaped with " + point + " points!";
			}
			return null;
		}

		class Creator : IWebRequestCreate
		{
			public WebRequest Create(Uri uri) { return new Request(uri); }
		}

		class Request : WebRequest
		{
			readonly Uri uri;
			readonly MemoryStream body = new MemoryStream();
			public Request(Uri uri) { this.uri = uri; Method = "GET"; Headers = new WebHeaderCollection(); }
			public override Uri RequestUri { get { return uri; } }
			public override string Method { get; set; }
			public override string ContentType { get; set; }
			public override long ContentLength { get; set; }
			public override WebHeaderCollection Headers { get; set; }
			public override ICredentials Credentials { get; set; }
			public override IWebProxy Proxy { get; set; }
			/// <summary>
			/// The timeout is kept but never applied, since each answer is made in the process.
			/// </summary>
			public override int Timeout { get; set; }
			public override Stream GetRequestStream() { return body; }
			public override WebResponse GetResponse()
			{
				string answer = Answer(uri, Encoding.UTF8.GetString(body.ToArray()));
				// An unknown page throws a WebException with no Response inside it, unlike
				// HttpWebRequest, which carries the server's 404 response in the exception.
				if (answer == null) throw new WebException("404 Not Found: " + uri, WebExceptionStatus.ProtocolError);
				return new Response(uri, answer);
			}
		}

		class Response : WebResponse
		{
			readonly Uri uri;
			readonly byte[] data;
			public Response(Uri uri, string text) { this.uri = uri; data = Encoding.UTF8.GetBytes(text); }
			public override Uri ResponseUri { get { return uri; } }
			public override long ContentLength { get { return data.Length; } set { } }
			public override string ContentType { get { return "text/plain; charset=utf-8"; } set { } }
			public override WebHeaderCollection Headers { get { return new WebHeaderCollection(); } }
			public override Stream GetResponseStream() { return new MemoryStream(data); }
		}
	}
}
