using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scene on a fresh save folder, with the skin finder off until a test turns
// it on, and runs its commands.
static class Game {
	public static string Save, Data = Path.Combine(AppContext.BaseDirectory, "Data");
	public static StringWriter Log;

	public static void Start(string save = null, string data = null) {
		Host.Clear();
		HttpClient.DefaultProxy = new WebProxy(Web.Proxy);
		Web.Answer = url => null;
		Save = save ?? Directory.CreateTempSubdirectory().FullName;
		Host.Folders(data ?? Data, Save);
		Log = new StringWriter();
		Console.SetOut(Log);
		Console.SetError(Log);
		Scene.Build();
		Host.Find("NewSkins").SetActive(false);
	}

	public static void Do(params string[] commands) { foreach (string c in commands) Program.Do(c); }
	public static GameObject Find(string name) { return Host.Find(name); }
	public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<UILabel>(name).text; }
	public static int Count(string printed) { return Log.ToString().Split(printed).Length - 1; }
}
