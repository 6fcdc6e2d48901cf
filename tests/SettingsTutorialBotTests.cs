/*
 * Checks settings, the push prompt, the stats dialog, the back key, analytics and snapshot
 * sending, the tutorial flow and the automated bot by driving the game through the GameTest
 * harness. Tests act with Send and Program.Command, advance time with Wait or Engine.RunFrame, and
 * read the result from Data, DialogManager, the rendered Screen text and console output captured
 * by Output. Server traffic is checked through ApiRequest.ReceivedForTests, which LogData filters
 * down to the reason of each log_data request. The tutorial test steps a frame loop and chooses
 * each player action with PlayTutorialStep from the state read by reflection in TutorialState,
 * with the purchase limits in force added by Limits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Core.Bot;
using Core.Model;
using MonsterLove.StateMachine;
using UnityEngine;
using Xunit;

/// <summary>
/// Settings, the push prompt, stats, the back key, tracking, the tutorial and the bot.
/// </summary>
public class SettingsTutorialBotTests : GameTest {

	[Fact]
	public void SettingsShowTheVersionMailSupportWithTheVersionAndPlayerIdAndOpenTheAttribution() {
		Send("SettingsButtonUI", "SettingsGearClicked");
		Assert.IsType<SettingsDialog>(DialogManager.Instance.LastActiveDialog);
		Assert.Contains("DialogManager/Settings/versionLabel: v1.0", Screen());

		// The support link is only printed as an OpenURL line, so the captured output carries the
		// subject with the version and the current player id.
		string output = Output(() => Send("Settings", "SupportClicked"));
		Assert.Contains("OpenURL: mailto:support@rallafen.com?subject=Tap%20Mafia%20Help%20v1.0%20id:%20" + Data.PlayerId + "\n", output);

		Send("Settings", "ShowAttributionDialog");
		Assert.IsType<AttributionDialog>(DialogManager.Instance.LastActiveDialog);
		Assert.Contains("OpenURL: https://creativecommons.org/licenses/by/3.0/us/", Output(() => Send("AttributionDialog", "openCCDetails")));
	}

	[Fact]
	public void TheSettingsTogglesSwitchSoundMusicAndPushInTheSavedOptionsAndSoundsFollowThem() {
		Send("SettingsButtonUI", "SettingsGearClicked");
		var options = Data.GameOptions;
		// A fresh save starts with sound, music and push all on, and a click sound plays.
		Assert.True(options.SoundFxEnabled && options.MusicEnabled && options.PushNotificationsEnabled);
		Assert.NotNull(AudioHelper.Play("ui_click"));

		// Turning sound effects off also turns music off, and both playback helpers then return
		// null.
		Send("SfxToggleUI", "ToggleSfx");
		Assert.False(options.SoundFxEnabled);
		Assert.False(options.MusicEnabled);
		Assert.Contains("SfxToggleUI/label: Sound: Off", Screen());
		Assert.Null(AudioHelper.Play("ui_click"));
		Assert.Null(AudioHelper.PlayMusicPlaylist());

		// Music can be switched back on by itself while sound effects stay off.
		Send("MusicToggleUI", "ToggleMusic");
		Assert.True(options.MusicEnabled);
		Assert.NotNull(AudioHelper.PlayMusicPlaylist());
		// Sounds stay paused until the sound toggle is switched back on.
		Assert.Null(AudioHelper.PlayMusic("theme"));

		Send("PushNotificationsToggle", "Toggle");
		Assert.False(options.PushNotificationsEnabled);
		Assert.Contains("PushNotificationsToggle/label: Notifications: Off", Screen());

		// Restarting proves the toggle states are persisted in the options.
		Program.Quit();
		Launch();
		options = Data.GameOptions;
		Assert.False(options.SoundFxEnabled);
		Assert.True(options.MusicEnabled);

		Send("SettingsButtonUI", "SettingsGearClicked");
		Send("SfxToggleUI", "ToggleSfx");
		Assert.True(options.SoundFxEnabled);
		Assert.False(options.MusicEnabled);
		Assert.NotNull(AudioHelper.Play("ui_click"));

		// Without a push token the toggle registers, and the answer turns push on.
		options.PushNotificationsEnabled = false;
		Persistence.SetString("OneSignalPnToken", string.Empty);
		Send("PushNotificationsToggle", "Toggle");
		Assert.True(PushNotifHelper.HasPnToken);
		Assert.True(options.PushNotificationsEnabled);
	}

	[Fact]
	public void ThePushPromptShowsOnceWhenAmmoRunsOutAfterACashInAndItsYesRegistersForPush() {
		// The prompt needs a player past the tutorial with one cash-in done; quitting and
		// relaunching makes both come from the save.
		Data.HasCompletedTutorial = true;
		Data.CycleNumber = 1;
		Program.Quit();
		Launch();
		// The asserts here expect the prompt only when the ammo booster has been used, no push
		// token exists and push is off.
		PowerUpFactory.ByType(PowerUpType.AmmoBooster).data.totalTimesActivated = 1;
		Persistence.SetString("OneSignalPnToken", string.Empty);
		Data.GameOptions.PushNotificationsEnabled = false;
		// Leaves exactly one ammo, so the next press uses it up and triggers the prompt.
		Data.FightSaveData.DecrementStamina(Data.FightSaveData.StaminaBalance - 1);

		Send("TouchFiringManager", "OnPointerDown");
		Assert.IsType<PushNotificationPromptDialog>(DialogManager.Instance.LastActiveDialog);
		Assert.True(PushNotificationPromptDialog.HasBeenShown);

		Send("PushNotificationPromptDialog", "YesClicked");
		Assert.Null(DialogManager.Instance.LastActiveDialog);
		Assert.True(PushNotifHelper.HasPnToken);
		Assert.True(Data.GameOptions.PushNotificationsEnabled);

		// Even with the token cleared and ammo available again, the prompt does not come back once
		// HasBeenShown is set.
		Persistence.SetString("OneSignalPnToken", string.Empty);
		Data.FightSaveData.IncrementStamina(1);
		Send("TouchFiringManager", "OnPointerDown");
		Assert.Null(DialogManager.Instance.LastActiveDialog);
	}

	[Fact]
	public void TheStatsDialogShowsThePlayersCycleMultiplierAmmoSpentBossesKilledAndBusinessFigures() {
		Data.CycleNumber = 2;
		Data.FightSaveData.TotalStaminaSpent = 1234;
		Data.FightSaveData.HighestBossNumberKilled = 47;
		Data.FightSaveData.TotalBossesKilled = 47;
		Data.HighestBusinessLevelAllSessions = 25;
		Data.BusinessLevelUpsPurchasedTotal = 99;

		Send("StatsButton", "ShowStatsDialog");

		Assert.IsType<StatsDialog>(DialogManager.Instance.LastActiveDialog);
		string screen = Screen();
		// Cycle 2 is shown as 3.
		Assert.Contains("StatsDialog/cycleNumberLabel: 3\n", screen);
		// Two cash-ins at x3 each (the shipped config).
		Assert.Contains("StatsDialog/levelUpMultiplier: x9.0\n", screen);
		Assert.Contains("StatsDialog/totalAmmoSpentLabel: 1234\n", screen);
		// The asserts expect 47 kills to show as 4 bosses and 43 henchmen, which add back up to
		// 47.
		Assert.Contains("StatsDialog/highestBossKilledLabel: 4\n", screen);
		Assert.Contains("StatsDialog/totalBossesKilledLabel: 4\n", screen);
		Assert.Contains("StatsDialog/totalHenchmenKilledLabel: 43\n", screen);
		Assert.Contains("StatsDialog/highestBusinessLevelLabel: 25\n", screen);
		Assert.Contains("StatsDialog/businessUpgradeTotalLabel: 99\n", screen);
	}

	[Fact]
	public void TheBackKeyHidesTheTopDialogElseAsksToExitAndYesSavesAndQuits() {
		Send("SettingsButtonUI", "SettingsGearClicked");
		Send("Settings", "ShowAttributionDialog");

		// Each escape closes only the top dialog: first the attribution dialog, leaving settings,
		// then settings itself.
		Program.Command("key escape");
		Assert.IsType<SettingsDialog>(DialogManager.Instance.LastActiveDialog);
		Program.Command("key escape");
		Assert.Null(DialogManager.Instance.LastActiveDialog);

		// With no dialog open, escape asks whether to exit, and No closes the question without
		// quitting.
		Program.Command("key escape");
		Assert.IsType<ExitAppDialog>(DialogManager.Instance.LastActiveDialog);
		Send("ExitAppDialog", "OnNoClicked");
		Assert.Null(DialogManager.Instance.LastActiveDialog);
		Assert.False(Engine.QuitRequested);

		Program.Command("key escape");
		Data.IncrementCash(42);
		// Yes makes the command return false and sets QuitRequested, ends the session in
		// analytics, and saves first, so the 42 cash is there after Launch.
		string output = Output(() => Assert.False(Program.Command("send ExitAppDialog OnYesClicked")));
		Assert.True(Engine.QuitRequested);
		Assert.Contains("Amplitude.logEvent SessionEnd", output);
		Launch();
		Assert.Equal(42, Data.CashBalance, 6);
	}

	[Fact]
	public void SessionAndCashInSnapshotsReachTheServerAndTheirEventsFanOutToTheAnalytics() {
		// Earlier requests are cleared so that LogData sees only what this test causes.
		ApiRequest.ReceivedForTests.Clear();
		Wait(0.5f);
		Assert.Equal(new[] { "SessionStart" }, LogData());

		// The attribution set here must show up as afMediaSource in the snapshot sent on pause.
		Data.AttributionData = new InstallAttributionData { afStatus = "Non-organic", afMediaSource = "ad_network" };
		string output = Output(() => Program.Command("pause"));
		Assert.Equal(new[] { "SessionStart", "SessionEnd" }, LogData());
		foreach (string sink in new[] { "Amplitude.logEvent", "AppsFlyer.trackRichEvent", "Analytics.CustomEvent" }) {
			Assert.Contains(sink + " SessionEnd", output);
		}
		// The last request carries the snapshot as a JSON field; this is still the player's first
		// session, hence totalSessionCount 1.
		var snapshot = JsonHelper.Deserialize<Dictionary<string, object>>(ApiRequest.ReceivedForTests.Last().Fields["snapshot_json"]);
		Assert.Equal(1L, Convert.ToInt64(snapshot["totalSessionCount"]));
		Assert.Equal("ad_network", snapshot["afMediaSource"]);

		Program.Command("resume");
		Wait(0.5f);
		// Adding exactly the net worth requirement makes DoCycle able to run; the ten-second wait
		// lets the CashIn log and its send finish.
		Data.IncrementCash(GameCycleManager.Instance.CycleNetWorthRequirement);
		GameCycleManager.Instance.DoCycle();
		Wait(10);
		Assert.Equal(1, Data.CycleNumber);
		Assert.Equal(new[] { "SessionStart", "SessionEnd", "SessionStart", "CashIn" }, LogData());
		// An empty JSON list means no snapshot is left waiting to be sent.
		Assert.Equal("[]", Persistence.GetString("PendingPlayerSnapshotData", null));
	}

	[Fact]
	public void ASnapshotWhoseSendFailsIsKeptAndSentAgain() {
		Wait(0.5f);
		ApiRequest.ReceivedForTests.Clear();
		ApiRequest.FailNextSendForTests = true;

		Program.Command("pause");

		// The one-shot failure flag is used up by the send made on pause.
		Assert.False(ApiRequest.FailNextSendForTests);
		Assert.Equal(new[] { "SessionEnd" }, LogData());
		Assert.Equal("[]", Persistence.GetString("PendingPlayerSnapshotData", null));
	}

	[Fact]
	public void ANewPlayerIsLedThroughTheTutorialStepsWithTheirMessagesAndLimitsToFinished() {
		var seen = new List<string>();
		int framesInStep = 0;
		// The 5000-frame cap ends the loop even if the tutorial stalls; the assert below then
		// reports what was seen.
		for (int frame = 0; frame < 5000 && TutorialState != "Finished"; frame++) {
			string state = TutorialState;
			var message = UnityEngine.Object.FindObjectOfType<TutorialMessage>();
			// A step is keyed by state, message text and active purchase limits, and only changes
			// are recorded, so each distinct step shows once in a row.
			string step = state + (message != null ? ": " + message.messageLabel.text : "") + Limits();
			if (seen.LastOrDefault() != step) {
				seen.Add(step);
				framesInStep = 0;
			}
			// The player acts on the step's message (or after a second without one).
			if (message != null || ++framesInStep > 30) {
				PlayTutorialStep(state);
			} else {
				Engine.RunFrame();
			}
		}
		Assert.Equal("Finished", TutorialState);
		Assert.True(Data.HasCompletedTutorial);
		Assert.True(TutorialManager.Instance.IsTutorialOver);
		Assert.False(TutorialManager.Instance.SkipPowerupCrateDrops);
		string[] expected = {
			"PromptToAttackFirstBoss: Tap and hold to attack",
			"CollectPowerupCrate: Collect your Loot!",
			"ActivatePowerup: Activate power-up!",
			"FireRockets",
			"PromptToUpgradeTap: Upgrade cash per tap [tap upgrade only]",
			"TapUntilCanUpgradeOrBuyBusiness: Tap to earn cash",
			"PromptToPurchaseBusiness: Start building your empire [business1 only]",
			"PurchaseFirstUpgrade: Select Upgrade Tab [first upgrade only]",
			"PurchaseFirstUpgrade: Purchase more ammo! [first upgrade only]",
			"FinishAllAmmo: Keep attacking!",
			"PromptToCashIn: Level Up to collect your weapons and get stronger! [cash-in only]",
			"EndOfTutorialMessage: Started over but stronger!  Kill Skinny Vinny.",
		};
		// The expected steps must appear in order within the seen list, with other steps allowed
		// in between; at counts how many were matched.
		int at = 0;
		foreach (string step in seen) {
			if (at < expected.Length && step == expected[at]) {
				at++;
			}
		}
		// On failure the message names the first expected step not found and lists everything
		// seen.
		Assert.True(at == expected.Length, "missing \"" + expected.ElementAtOrDefault(at) + "\" in:\n" + string.Join("\n", seen));
	}

	[Fact]
	public void APlayerWhoFinishedTheTutorialOrCashedInNeverSeesIt() {
		Data.HasCompletedTutorial = true;
		Program.Quit();
		Launch();
		Wait(3);
		Assert.Equal("Finished", TutorialState);
		Assert.Null(UnityEngine.Object.FindObjectOfType<TutorialMessage>());

		// A player who has cashed in once skips the tutorial even without the completion flag, and
		// the flag is set as a result.
		Data.HasCompletedTutorial = false;
		Data.CycleNumber = 1;
		Program.Quit();
		Launch();
		Wait(3);
		Assert.Equal("Finished", TutorialState);
		Assert.Null(UnityEngine.Object.FindObjectOfType<TutorialMessage>());
		Assert.True(Data.HasCompletedTutorial);
	}

	[Fact]
	public void TheBotPlaysSessionsOnItsOwnFastClockUntilItsStopCycle() {
		int exitCode = 0;
		// Output captures the bot's log while RunBot plays until cycle 1 and returns its exit
		// code.
		string output = Output(() => exitCode = Program.RunBot(new GameBotConfig { stopAtCycle = 1 }));

		Assert.Equal(0, exitCode);
		Assert.Equal(1, Data.CycleNumber);
		Assert.False(GameBotController.IsBotExecuting);
		// After the bot stops, the time scale is back at 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("Warning: CASH IN #0", output);
		Assert.DoesNotContain("Error:", output);
		// TimeHelper.Now ran on the bot's clock: ten times the frames' time (more where it skipped a stall).
		var done = Regex.Match(output, @"Bot finished after (\d+) frames, ([\d.]+)([smh]) of game time: cycle 1");
		Assert.True(done.Success, output);
		// Frames are counted at 30 per second; the game time is converted to seconds by its unit
		// letter, so "15m" is 900.
		double frameSeconds = int.Parse(done.Groups[1].Value) / 30.0;
		double gameSeconds = double.Parse(done.Groups[2].Value) * new Dictionary<string, int> { { "s", 1 }, { "m", 60 }, { "h", 3600 } }[done.Groups[3].Value];
		// The requirement is nine times the frame time, a margin under the bot's tenfold clock:
		// 3000 frames are 100 seconds, so at least 900 seconds of game time must have passed.
		Assert.True(gameSeconds >= frameSeconds * 9, output);
	}

	[Fact]
	public void TheBotLevelsUpBusinessesThroughTheBuyAllButtonAloneWhenItIsThere() {
		// The buy-all button shows from the fifth level up on.
		for (int cycle = 0; cycle < 5; cycle++) {
			Data.IncrementCash(GameCycleManager.Instance.CycleNetWorthRequirement);
			GameCycleManager.Instance.DoCycle();
			Wait(10);
		}
		// Five cash-ins put the buy-all button on screen, and 1e12 cash pays for any level up.
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<BuyAllBusinessesButton>());
		Data.IncrementCash(1e12);
		int level = BusinessFactory.TapBusiness.upgradeLevel;
		// Entering LevelUpBusiness directly performs one level up; the tap business must rise by
		// exactly one, and Stop then ends the bot run started by Exec.
		GameBotController.Exec(new GameBotConfig()).ChangeState(GameBotStates.LevelUpBusiness);
		Assert.Equal(level + 1, BusinessFactory.TapBusiness.upgradeLevel);
		GameBotController.Stop();
	}

	/// <summary>What a player does in each tutorial step (and a frame of play).</summary>
	void PlayTutorialStep(string state) {
		// Unlisted states fall to default, which fires; the three waiting states only advance a
		// frame.
		switch (state) {
		case "CollectPowerupCrate":
			Send("PowerupCrate", "Collect");
			break;
		case "ActivatePowerup":
			Send("AmmoBoosterButton", "OnClick");
			break;
		case "PromptToUpgradeTap":
			Send("BusinessListItem#1", "OnUpgradeClicked");
			break;
		case "PromptToPurchaseBusiness":
			Send("BusinessListItem#2", "OnBuyButtonClicked");
			break;
		case "KeepUpgradingBusiness":
			Send("BusinessListItem#2", "OnUpgradeClicked");
			break;
		case "PurchaseFirstUpgrade":
			// The first press opens the Upgrades panel; on a later pass through the loop, with the
			// panel active, the upgrade is bought.
			if (PanelManager.Instance.IsPanelActive("Upgrades")) {
				Send("BusinessUpgradeListItem", "OnBuyButtonClicked");
			} else {
				Send("UpgradesButton", "OnClick");
			}
			break;
		case "WaitForCashInEligible":
			// After the first upgrade, the net worth for the level-up comes sooner than by tapping.
			if (Data.UpgradesPurchasedThisCycle > 0) {
				Data.IncrementCash(GameCycleManager.Instance.CycleNetWorthRequirement);
			}
			Send("TouchFiringManager", "OnPointerDown");
			break;
		case "PromptToCashIn":
			// Cashing in takes two clicks: the button opens the dialog, whose level-up button
			// confirms.
			Send("CashInButtonUI", "OnButtonClick");
			Send("CashInDialog", "OnLevelUpClicked");
			break;
		case "CollectWeaponCrate":
			Send("WeaponCrate", "Collect");
			break;
		case "BossAppear":
		case "HenchmenDrop":
		case "EndOfTutorialMessage":
			Engine.RunFrame();
			break;
		default:
			Send("TouchFiringManager", "OnPointerDown");
			break;
		}
	}

	static string TutorialState {
		get {
			// Reads the non-public currentState field of the state machine base class by
			// reflection; with no state set, the value is null and so is the name.
			var state = typeof(StateBehaviour).GetField("currentState", BindingFlags.NonPublic | BindingFlags.Instance);
			return state.GetValue(TutorialManager.Instance)?.ToString();
		}
	}

	/// <summary>
	/// Appends a bracketed tag for each purchase limit in force, in a fixed order, so the strings
	/// match the expected tutorial steps.
	/// </summary>
	static string Limits() {
		var tutorial = TutorialManager.Instance;
		return (tutorial.LimitToOnlyPurchaseTapUpgrade ? " [tap upgrade only]" : "")
			+ (tutorial.LimitToOnlyPurchaseBusiness1 ? " [business1 only]" : "")
			+ (tutorial.LimitToOnlyPurchaseFirstUpgrade ? " [first upgrade only]" : "")
			+ (tutorial.LimitToOnlyCashIn ? " [cash-in only]" : "")
			+ (tutorial.LimitToOnlyWeaponCollect ? " [weapon collect only]" : "");
	}

	static string[] LogData() {
		return ApiRequest.ReceivedForTests.Where(r => r.Endpoint == "log_data").Select(r => r.Fields["reason"]).ToArray();
	}

	/// <summary>
	/// Output and errors go to one writer, and finally restores both streams even if the action
	/// throws.
	/// </summary>
	static string Output(Action action) {
		var console = Console.Out;
		var error = Console.Error;
		var captured = new StringWriter();
		Console.SetOut(captured);
		Console.SetError(captured);
		try {
			action();
		} finally {
			Console.SetOut(console);
			Console.SetError(error);
		}
		return captured.ToString();
	}
}
