// The game's start: does the engine's part. It builds the scene in code, then reads typed
// commands from the terminal or a file, running frames of 1/30 s, until quit or the end of input.
// Arguments: the data folder (holding Resources/) and the save folder.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		Host.Folders(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "Data"), args.Length > 1 ? args[1] : "save");
		Scene.Build();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			string output;
			try { output = Do(line); }
			catch (IndexOutOfRangeException) { output = "missing value: " + line.Trim(); }
			catch (Exception e) { output = line.Trim() + ": " + e.Message; }
			if (output != null) Console.WriteLine(output);
		}
	}

	// Runs one command; what show prints is returned.
	public static string Do(string line) {
		string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return null;
		GameObject target = w.Length > 1 ? Host.Find(w[1]) : null;
		if (target == null && w.Length > 1 && (w[0] == "send" || w[0] == "type" || w[0] == "show" || w[0] == "hover"))
			return "no object " + w[1];
		switch (w[0]) {
			case "wait":
				Host.Wait(Number(w[1]));
				return null;
			case "send":
				if (w[2] == "PurchaseSuccess" || target.GetComponent<StoreCallbacks>() != null)
					return line.Trim() + ": a billing service's callback, no button's message";
				if (w.Length < 4) target.SendMessage(w[2]);
				else target.SendMessage(w[2], Value(w[3]), SendMessageOptions.RequireReceiver);
				break;
			case "type":
				target.GetComponent<UILabel>().text = line.Trim().Split(' ', 3)[2];
				break;
			case "tap":
				Host.MouseDown(Number(w[1]), Number(w[2]));
				Host.Frame();
				Host.MouseUp();
				break;
			case "touch":
				Host.Touch(0, TouchPhase.Began, Number(w[1]), Number(w[2]));
				Host.Frame();
				Host.Touch(0, TouchPhase.Ended, Number(w[1]), Number(w[2]));
				break;
			case "mouse":
				Host.MouseMove(Number(w[1]), Number(w[2]));
				break;
			case "hover":
				Host.Hover(target);
				break;
			case "key":
				if (w[1] == "escape") Host.Key(KeyCode.Escape);
				break;
			case "show":
				return Host.Describe(target);
			case "quit":
				Application.Quit();
				return null;
			default:
				return "unknown command " + w[0];
		}
		Host.Frame();
		return null;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// true/false and whole numbers are passed as such.
	static object Value(string s) {
		bool b;
		int i;
		if (bool.TryParse(s, out b)) return b;
		if (int.TryParse(s, out i)) return i;
		return s;
	}
}
