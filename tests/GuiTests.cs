/*
 * Tests the UI scripts: a button that compares a pref with 1000 before sending, toggles, store
 * pages, the language chooser and message handlers. Messages are observed by counting "turn on"
 * lines in the shared log. Sent returns that count and then clears the log, so each assert sees
 * only what the commands since the last call caused.
 */
using System;
using UnityEngine;
using Xunit;
using Op = CheckPlayerPref.eOperation;

public class GuiTests {
	static int Sent() { int n = Game.Count("turn on"); Game.Log.GetStringBuilder().Clear(); return n; }

	[Fact]
	public void TheConditionalButtonSendsOnItsTriggerWhenThePrefPasses() {
		Game.Start();
		CheckPlayerPref check = Game.Get<CheckPlayerPref>("CheckButton");
		// Each row gives, for cash 999, 1000 and 1001, whether the button should send. For
		// example, LESSEQUAL expects 1, 1, 0 and GREATEREQUAL expects 0, 1, 1.
		foreach (var (op, below, at, above) in new[] { (Op.LESS, 1, 0, 0), (Op.GREATER, 0, 0, 1), (Op.EQUAL, 0, 1, 0),
				(Op.LESSEQUAL, 1, 1, 0), (Op.GREATEREQUAL, 0, 1, 1) }) {
			check.operation = op;
			foreach (var (cash, expected) in new[] { (999, below), (1000, at), (1001, above) }) {
				UpdateCash.SetCash(cash);
				// Drops anything logged before this click, such as by SetCash.
				Sent();
				Game.Do("send CheckButton OnClick");
				// With includeChildren on, a passing check must reach three receivers, so 1
				// becomes 3 lines.
				Assert.Equal(expected * 3, Sent());
				// The panels are reactivated so every iteration starts from the same hierarchy.
				foreach (string panel in new[] { "Panel", "PanelA", "PanelB" }) Game.Find(panel).SetActive(true);
			}
		}
		// With children off only one receiver hears the message. The current trigger reacts to the
		// click alone, so the press and hover add nothing.
		check.includeChildren = false;
		Game.Do("send CheckButton OnPress true", "send CheckButton OnHover true", "send CheckButton OnClick");
		Assert.Equal(1, Sent());
		foreach (var (trigger, command) in new[] { (CheckPlayerPref.Trigger.OnPress, "send CheckButton OnPress true"),
				(CheckPlayerPref.Trigger.OnRelease, "send CheckButton OnPress false"), (CheckPlayerPref.Trigger.OnDoubleClick, "send CheckButton OnDoubleClick"),
				(CheckPlayerPref.Trigger.OnMouseOver, "hover CheckButton"), (CheckPlayerPref.Trigger.OnMouseOut, "hover Panel") }) {
			// Under each other trigger, its own event sends once and the click after it sends
			// nothing.
			check.trigger = trigger;
			Game.Do(command, "send CheckButton OnClick");
			Assert.Equal(1, Sent());
		}
		check.trigger = CheckPlayerPref.Trigger.OnMouseOver;
		Game.Do("hover CheckButton");
		// Disabling and re-enabling while hovered is expected to send once more, which together
		// with the hover gives 2.
		check.enabled = false;
		check.enabled = true;
		Assert.Equal(2, Sent());
		// With an empty function name, hover events send nothing.
		check.functionName = "";
		Game.Do("hover Panel", "hover CheckButton");
		Assert.Equal(0, Sent());
	}

	[Fact]
	public void TogglesSwapAndShowAndHideTheirObjects() {
		Game.Start();
		Assert.True(Game.Find("UISlicedSprite").activeInHierarchy && !Game.Find("UISlicedSprite#3").activeInHierarchy);
		Game.Do("send Toggle OnClick");
		Assert.True(!Game.Find("UISlicedSprite").activeInHierarchy && Game.Find("UISlicedSprite#3").activeInHierarchy);
		// The same toggle is expected to move both tables.
		Assert.Equal(3, Game.Find("TableA").transform.localPosition.x);
		Assert.Equal(-1, Game.Find("TableB2").transform.localPosition.y);
		// Each ToggleName call flips the label between the two texts.
		Game.Do("send ToggleLabel ToggleName");
		Assert.Equal("Parts", Game.Text("ToggleLabel"));
		Game.Do("send ToggleLabel ToggleName");
		Assert.Equal("Skins", Game.Text("ToggleLabel"));
		Game.Do("send Panel TurnOff");
		Assert.False(Game.Find("PanelA").activeInHierarchy);
		Game.Do("send Panel TurnOn");
		Assert.True(Game.Find("PanelA").activeInHierarchy);
		Assert.False(Game.Find("HideAtAwake").activeInHierarchy || Game.Find("HideAtStart").activeInHierarchy || Game.Find("AndroidOnly").activeInHierarchy);
		Assert.False(Game.Find("DelayedPanel").activeInHierarchy);
		// DelayedPanel must appear within 2 s.
		Game.Do("wait 2");
		Assert.True(Game.Find("DelayedPanel").activeInHierarchy);
	}

	[Fact]
	public void StorePagesWrapBothWays() {
		Game.Start();
		// Pages wrap: left from page 1 gives 3, and right from 3 gives 1. The shown page sits 1
		// above its base y of page * 10, so with page 2 shown the y values are 10, 21 and 30. 0.4
		// s lets the slide finish.
		foreach (var (command, shown) in new[] { ("ChangePageLeft", 3), ("ChangePageRight", 1), ("ChangePageRight", 2), ("ChangePageRight", 3), ("ChangePageRight", 1) }) {
			Game.Do("send StorePages " + command, "wait 0.4");
			for (int page = 1; page <= 3; page++)
				Assert.Equal(page * 10 + (page == shown ? 1 : 0), Game.Find("Page" + page).transform.localPosition.y, 3);
		}
	}

	[Fact]
	public void TheLanguageComesFromTheMachine() {
		Game.Start();
		string saved = Environment.GetEnvironmentVariable("LANG");
		foreach (string code in new[] { "en", "nl", "zh", "ja", "fr", "de", "it", "da", "ko", "pt", "ru", "es", "sv", "fi" }) {
			Environment.SetEnvironmentVariable("LANG", code + "_XX.UTF-8");
			Game.Do("send Locale Start");
			// Every listed code is taken as is except fi, which falls back to en.
			Assert.Equal(code == "fi" ? "en" : code, Localization.language);
		}
		// LANG is process-wide, so it is restored for later tests.
		Environment.SetEnvironmentVariable("LANG", saved);
	}

	[Fact]
	public void MessageHandlersActOnTheirMessages() {
		Game.Start();
		GameObject messages = Game.Find("Messages");
		messages.GetComponent<ExampleSubscriber>().Handle(new ExampleMessage("a reason", null));
		messages.GetComponent<ExtraListener>().Handle(new ExampleMessage("hello", null));
		Assert.Contains("I like swords\na reason", Game.Log.ToString());
		Assert.Contains("Hello from extra listener!\nhello", Game.Log.ToString());
		messages.GetComponent<RensalorSubscriber>().Handle(new PerformanceMessage(3));
		Assert.Equal(3, messages.GetComponent<RensalorSubscriber>().Lol);
		messages.GetComponent<ExtraListener>().Handle(new KillMessage());
		// KillMessage destroys the Messages object after the short wait, so the reference then
		// tests false.
		Game.Do("wait 0.1");
		Assert.False(messages);
	}
}
