// Stand-in for the Unity engine's device and platform calls: Handheld (vibration, movies), the
// Android bridge (the ranking web view) and WWW (HTTP). No device, no Android here: the calls are
// printed. WWW makes the real request, through the http_proxy setting. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public enum FullScreenMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden,
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Print("[device] vibrate"); }

		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { Engine.Print("[device] play movie " + path); }
	}

	public class AndroidJavaObject
	{
		protected readonly string name;

		public AndroidJavaObject(string name) { this.name = name; }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject { return (T)Activator.CreateInstance(typeof(T), name + "." + fieldName); }

		public void Call(string methodName, params object[] args) { Engine.Print("[android] " + name + "." + methodName + "(" + string.Join(", ", args) + ")"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	/// <summary>The request is made at once; text is empty when it fails.</summary>
	public class WWW
	{
		static readonly Dictionary<string, HttpClient> Clients = new Dictionary<string, HttpClient>();

		public string text { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			text = string.Empty;
			try
			{
				var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
				using (HttpResponseMessage response = Client().Send(request))
				{
					text = new System.IO.StreamReader(response.Content.ReadAsStream()).ReadToEnd();
				}
			}
			catch (Exception e)
			{
				Engine.Print("[www] " + url + " failed: " + e.Message);
			}
		}

		static HttpClient Client()
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? string.Empty;
			HttpClient client;
			if (!Clients.TryGetValue(proxy, out client))
			{
				var handler = new HttpClientHandler { UseProxy = proxy != string.Empty, Proxy = proxy == string.Empty ? null : new WebProxy(proxy) };
				client = Clients[proxy] = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
			}
			return client;
		}
	}
}
