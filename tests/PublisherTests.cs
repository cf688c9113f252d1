/*
 * Exercises the game's platform layer through Play. It covers the quit dialog and its two answers,
 * the site and store links, and which stages ask for an interstitial. It also covers the
 * test-panel GUI buttons, messages sent as the Java side would send them, and the first-launch
 * timer kept in a prefs file. Results are read from the java:, url:, ad: and log: lines the host
 * prints, and from Game.Ended.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PublisherTests {
	[Fact]
	public void QuitDialogInTheSystemLanguageGoOutClosesTheGame() {
		// With the system language set to Russian, the dialog text is expected in that language.
		var play = new Play(language: SystemLanguage.Russian);
		string shown = play.Run("wait 3", "tap Quit");
		Assert.Contains("java: com.yovostudio.plugin.C_Popups.fShowDialog(\"Выйти с игры.\", \"Вы увереные что хотите выйти ?\", \"Выйти\", \"Продолжить\")", shown);
		// Answer 0 means leave: the plugin's finish call is made, the host prints quit and the
		// game ends.
		string answered = play.Run("send PopUps f_OnResultPopUps 0");
		Assert.Contains("DradetecSDKUnity.fFinish()", answered);
		Assert.Contains(" quit", answered);
		Assert.True(play.game.Ended);
	}

	[Fact]
	public void QuitDialogAnsweredContinueKeepsTheGameRunning() {
		var play = new Play();
		Assert.Contains("fShowDialog(\"Exit the game.\"", play.Run("wait 3", "tap Quit"));
		// Answer 1 means continue. Play still works afterwards and reaches Registration.
		string answered = play.Run("send PopUps f_OnResultPopUps 1", "tap Play", "wait 6");
		Assert.DoesNotContain("quit", answered);
		Assert.False(play.game.Ended);
		Assert.Contains("shown Registration", answered);
	}

	[Fact]
	public void SiteAndRateOpenTheirLinks() {
		string links = new Play().Run("wait 3", "tap Site", "tap Rate");
		Assert.Contains("url: http://games-studio.example/game/com.example.airport", links);
		Assert.Contains("url: market://details?id=com.example.airport", links);
	}

	[Fact]
	public void InterstitialsAreAskedOnEnteringStagesOneThreeFiveAndSix() {
		var play = new Play();
		play.Run("wait 3", "tap Play", "wait 6");
		// Each stage is entered in order through the game manager and given 3.2 s. Only stages 1,
		// 3, 5 and 6 must print the interstitial call.
		for(int stage = 1; stage <= 6; stage++) {
			play.game.scene.gameMananger.NextLevel(stage);
			string entered = play.Run("wait 3.2");
			Assert.Equal(stage == 1 || stage == 3 || stage == 5 || stage == 6, entered.Contains("fShowInter()"));
		}
	}

	[Fact]
	public void TestPanelButtonsReachThePlugin() {
		// gui presses test-panel buttons by name. App quit opens the same quit dialog as the menu.
		string panel = new Play().Run("wait 1", "gui Inter_Show", "gui Banner_Show", "gui Banner_Hide", "gui Reward_Load",
			"gui Reward_Show", "gui Toast", "gui App quit");
		Assert.Contains("fShowInter()", panel);
		Assert.Contains("fAdsBannerHide(false)", panel);
		Assert.Contains("fAdsBannerHide(true)", panel);
		Assert.Contains("ad: rewarded video shown", panel);
		// Showing the rewarded video reports a reward of 10 coins.
		Assert.Contains("OnAdRewardedReward event received for 10 coins", panel);
		Assert.Contains("java: toast.ToastY.fToastShow(currentActivity, \"test message\", 1)", panel);
		Assert.Contains("fShowDialog(\"Exit the game.\"", panel);
	}

	[Fact]
	public void JavaCallbackIsLoggedAndPauseIsHandedToThePlugin() {
		// send delivers a message to a named object. The pause flag is passed on to the plugin as
		// true.
		string sent = new Play().Run("send CallbackOnUnity f_OnUnity hello", "send ManagerDradetec OnApplicationPause true");
		Assert.Contains("log: f_OnUnity ->hello", sent);
		Assert.Contains("DradetecSDKUnity.fOnPause(true)", sent);
	}

	[Fact]
	public void FirstLaunchTimerIsStoredThenReplacedAfterEightHours() {
		// A fresh temp path is created and then deleted, so the first Play finds no prefs file.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		new Play(prefs: prefs);
		// The prefs file holds key=value. The value is a tick count.
		long first = long.Parse(File.ReadAllText(prefs).Split('=')[1]);
		// The first launch stores the current time, to within one minute.
		Assert.InRange(DateTime.Now.Ticks - first, 0, TimeSpan.FromMinutes(1).Ticks);
		new Play(prefs: prefs);
		// A second launch inside the window keeps the stored time unchanged.
		Assert.Equal(first, long.Parse(File.ReadAllText(prefs).Split('=')[1]));
		// A time nine hours back is past the eight-hour window.
		File.WriteAllText(prefs, "timeStartFirst_8_Hour=" + DateTime.Now.AddHours(-9).Ticks + "\n");
		new Play(prefs: prefs);
		// Once the window has passed, the stored time is replaced by a fixed value built from the
		// default DateTime.
		Assert.Equal(new DateTime().AddYears(2026).Ticks, long.Parse(File.ReadAllText(prefs).Split('=')[1]));
		File.Delete(prefs);
	}
}
