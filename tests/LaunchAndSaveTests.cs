/*
 * Drives the game end to end through the GameTest harness and checks launching, config loading,
 * saving and loading, and the income credited after time away. Each test acts through Send,
 * Program.Command, Wait, Quit and Launch, then reads back live state through Data, the written
 * save through SavedData, and the rendered UI as text through Screen. Quit followed by Launch is
 * the pattern for proving that a value survives a restart. Logged captures console output while a
 * lambda runs, so tests can assert on errors and on calls that are only logged, such as opening a
 * URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Model;
using UnityEngine;
using Xunit;

public class LaunchAndSaveTests : GameTest {

	/// <summary>
	/// After one second of play, a fresh start must have loaded the shipped config, created a
	/// player, written the save file and opened the Businesses panel.
	/// </summary>
	[Fact]
	public void LaunchingLoadsTheConfigAndANewSaveStartsASessionAndShowsTheBusinesses() {
		Wait(1);

		// The loaded config version is the SHA1 of the config text itself, so any change to that
		// text changes the expected value.
		Assert.Equal(Core.Utils.CryptoHelper.Sha1(ResourceDataManager.GetLatestConfigJson()), GameConfigFactory.VersionLoaded);
		// Index 0 is the tapping business, so the first business with its own list row is index 1,
		// as checked on the screen below.
		Assert.Equal("tapping", BusinessFactory.AllBusinesses[0].id);
		Assert.NotEmpty(Data.PlayerId);
		Assert.Equal(GameConstants.Instance.GetInt("startingGems", 0), Data.GemsBalance);
		Assert.Equal(GameConstants.Instance.baseStamina, Data.FightSaveData.StaminaBalance);
		Assert.True(Data.TimeSessionStarted > 0);
		Assert.True(File.Exists(Path.Combine(saveDir, "game.dat")));
		Assert.True(PanelManager.Instance.IsPanelActive("Businesses"));
		var screen = Screen();
		Assert.Contains("CashBalanceLabel: 0", screen);
		Assert.Contains("GemsBalanceLabel: " + Data.GemsBalance, screen);
		Assert.Contains("AmmoHUD/balanceLabel: " + GameConstants.Instance.baseStamina, screen);
		Assert.Contains("BusinessesList/itemPrefab(Clone)/titleText: " + BusinessFactory.AllBusinesses[1].config.name, screen);
	}

	[Fact]
	public void AConfigMissingASectionOrWithASectionOfTheWrongShapeIsRefused() {
		var config = (Dictionary<string, object>)JsonHelper.Deserialize(ResourceDataManager.GetLatestConfigJson());
		config.Remove("skills");
		// Each wrong config is passed in through the assert lambda so that Logged captures the
		// parser's error line.
		Assert.Contains("missing section: skills", Logged(() => Assert.False(GameConfigFactory.LoadConfigJson(JsonHelper.Serialize(config)))));
		((Dictionary<string, object>)config["constants"])["minAppVersionNumberAndroid"] = 2.5;
		// The remote path must refuse the same broken config and change nothing: the 2.5 planted
		// in constants must not reach GameConstants, which stays at 0.
		Assert.False(RemoteGameConfigManager.Instance.ApplyRemoteConfig(JsonHelper.Serialize(config)));
		Assert.Equal(0, GameConstants.Instance.minAppVersionNumberAndroid);

		config = (Dictionary<string, object>)JsonHelper.Deserialize(ResourceDataManager.GetLatestConfigJson());
		config["businesses"] = "none";
		Assert.Contains("error in parser: BusinessConfigParser", Logged(() => Assert.False(GameConfigFactory.LoadConfigJson(JsonHelper.Serialize(config)))));

		// Loading the shipped config again at the end proves the refusals left the loader usable.
		Assert.True(GameConfigFactory.LoadConfigJson(ResourceDataManager.GetLatestConfigJson()));
	}

	[Fact]
	public void ProgressIsSavedEveryFewSecondsOnPauseAndOnQuitAndTheNextLaunchLoadsIt() {
		// 100 cash is enough to buy the business in list row 2, which the asserts below identify
		// as business1.
		Data.IncrementCash(100);
		Send("BusinessListItem#2", "OnBuyButtonClicked");
		// The fight's session counters are saved with the rest and load back.
		Wait(5);
		for (int i = 0; i < 3; i++) {
			Send("TouchFiringManager", "OnPointerDown");
			Send("TouchFiringManager", "OnPointerUp");
		}
		// Waits one second past the autosave interval (10 when the constant is absent), so at
		// least one autosave has run.
		Wait(GameConstants.Instance.GetInt("autoSaveDataInterval", 10) + 1);
		Assert.True(SavedData().BusinessSaveData["business1"].isPurchased);
		Assert.True(Data.FightSaveData.BossesKilledThisSession > 0);
		Assert.Equal(Data.FightSaveData.FightIncomeThisSession, SavedData().FightSaveData.FightIncomeThisSession);
		Assert.Equal(Data.FightSaveData.BossesKilledThisSession, SavedData().FightSaveData.BossesKilledThisSession);

		Data.IncrementCash(1000);
		// Pausing must write the save at once: the cash just added is already in the persisted
		// data.
		Program.Command("pause");
		Assert.Equal(Data.CashBalance, SavedData().CashBalance);
		Program.Command("resume");

		Data.IncrementCash(1000);
		Program.Quit();
		// The values are read after Quit, so they are the ones Quit saved, and the relaunch must
		// reproduce them exactly.
		double cash = Data.CashBalance;
		int sessions = Data.SessionCount;
		string player = Data.PlayerId;

		Launch();
		Assert.Equal(cash, Data.CashBalance);
		Assert.Equal(sessions, Data.SessionCount);
		Assert.Equal(player, Data.PlayerId);
		// The business bought earlier loads back at upgrade level 1.
		Assert.Equal(1, BusinessFactory.ById("business1").upgradeLevel);
	}

	[Fact]
	public void ADamagedSaveFallsBackToTheBackupElseToANewGame() {
		Data.IncrementCash(500);
		string player = Data.PlayerId;
		// Quitting, launching and quitting again gives the save a backup holding the same 500 cash
		// and player, which the next step relies on.
		Program.Quit();
		Launch();
		Program.Quit();

		File.WriteAllText(Path.Combine(saveDir, "game.dat"), "damaged");
		// With only game.dat damaged, loading falls back to bak.game.dat and keeps the progress
		// and the player id.
		Launch();
		Assert.Equal(500, Data.CashBalance);
		Assert.Equal(player, Data.PlayerId);

		File.WriteAllText(Path.Combine(saveDir, "game.dat"), "damaged");
		File.WriteAllText(Path.Combine(saveDir, "bak.game.dat"), "damaged");
		// With both files damaged, a new game starts: cash is back to 0 and a different player id
		// is created.
		Launch();
		Assert.Equal(0, Data.CashBalance);
		Assert.NotEqual(player, Data.PlayerId);
	}

	[Fact]
	public void ResumingAfterAnHourCreditsWhatTheBusinessesEarnedAndTheAmmoRecharged() {
		Data.IncrementCash(100);
		Send("BusinessListItem#2", "OnBuyButtonClicked");
		Data.FightSaveData.DecrementStamina(30);
		Wait(1);
		var lemonade = BusinessFactory.ById("business1");
		double cash = Data.CashBalance;

		// The business must be bought and stamina spent before pausing, so that the hour away
		// earns income and recharges the ammo.
		Program.Command("pause");
		Wait(3600);
		Program.Command("resume");
		double idleIncome = IdleIncomeManager.Instance.IdleIncomeThisSessionStart;
		// The bounds allow up to ten seconds of the hour to go uncredited and at most one second
		// extra, each counted in whole cycles of business1 (3600 seconds divided by its duration,
		// times its revenue).
		Assert.InRange(idleIncome, 3590 / lemonade.duration * lemonade.revenue, 3601 / lemonade.duration * lemonade.revenue);
		Wait(2);

		// The two seconds waited after resuming may add up to two more business1 payouts on top of
		// the credited idle income.
		Assert.InRange(Data.CashBalance, cash + idleIncome, cash + idleIncome + 2 * lemonade.revenue);
		Assert.Equal(FightDataManager.Instance.maxStamina, Data.FightSaveData.StaminaBalance);
		Assert.Contains("IdleIncomeUI/incomeValueLabel: " + NumberFormat.LetterSuffix(idleIncome, 2), Screen());
	}

	[Fact]
	public void ComingBackAfterTheTutorialOffersToDoubleTheIdleIncomeForAnAdInstead() {
		// Setting the flag and then quitting and relaunching makes the finished tutorial come from
		// the save, as it would for a returning player.
		Data.HasCompletedTutorial = true;
		Program.Quit();
		Launch();
		Data.IncrementCash(100);
		Send("BusinessListItem#2", "OnBuyButtonClicked");
		Wait(1);

		Program.Command("pause");
		Wait(3600);
		Program.Command("resume");
		Wait(2);

		double idleIncome = IdleIncomeManager.Instance.IdleIncomeThisSessionStart;
		Assert.Contains("WatchAdFor2xIdle/toggle/Prompt/idleIncomeLabel: $" + NumberFormat.LetterSuffix(idleIncome, 2).Trim(), Screen());
		// After the tutorial, the offer to double the income for an ad takes the place of the
		// plain idle income panel.
		Assert.DoesNotContain("IdleIncomeUI/incomeValueLabel", Screen());
	}

	[Fact]
	public void RestoringDataReplacesTheSaveAndLoadsMainAgainWithIt() {
		// A JSON round trip gives a separate copy, so editing it does not touch the live Data
		// until the restore is run.
		var restored = GameDataFactory.FromJSON(GameDataFactory.ToJSON(Data));
		restored.PlayerId = "restored-player";
		restored.IncrementCash(4321);

		DataRestoreController.RestoreGameData(GameDataFactory.ToJSON(restored));
		Wait(1);

		Assert.Equal("restored-player", Data.PlayerId);
		// The cash is exactly 4321 only because the copy started from the fresh game's zero cash.
		Assert.Equal(4321, Data.CashBalance);
		Assert.Equal("restored-player", SavedData().PlayerId);
		Assert.True(PanelManager.Instance.IsPanelActive("Businesses"));
	}

	[Fact]
	public void AConfigAskingForANewerAppShowsForceUpgradeWhoseButtonOpensTheStore() {
		string shipped = ResourceDataManager.GetLatestConfigJson();
		// Applying the shipped config unchanged must not open the upgrade dialog, which sets the
		// baseline for the next step.
		Assert.True(RemoteGameConfigManager.Instance.ApplyRemoteConfig(shipped));
		Wait(1);
		Assert.Null(UnityEngine.Object.FindObjectOfType<ForceUpgradeDialog>());

		// The version is raised by rewriting the JSON text, so this relies on the shipped config
		// holding exactly "minAppVersionNumberAndroid":0; if that text were absent, nothing would
		// change and the dialog assert below would fail.
		var config = shipped.Replace("\"minAppVersionNumberAndroid\":0", "\"minAppVersionNumberAndroid\":" + (App.Instance.VersionNumber + 1));
		string log = Logged(() => {
			Assert.True(RemoteGameConfigManager.Instance.ApplyRemoteConfig(config));
			Wait(1);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<ForceUpgradeDialog>());
			Send("ForceUpgrade", "OnUpgradeClicked");
		});
		// Opening the store link is only logged, so the test checks the captured log for the store
		// URL.
		Assert.Contains("OpenURL: " + GameConstants.Instance.androidStoreUrl, log);
		Assert.DoesNotContain("Error:", log);

		Program.Quit();
		Launch();
		// The raised minimum is kept across a restart, and the dialog shows again right after
		// launch.
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<ForceUpgradeDialog>());
	}

	/// <summary>What the game logs (standard output and error) while it plays.</summary>
	static string Logged(Action play) {
		var log = new StringWriter();
		var stdout = Console.Out;
		var stderr = Console.Error;
		Console.SetOut(log);
		Console.SetError(log);
		try {
			play();
		} finally {
			Console.SetOut(stdout);
			Console.SetError(stderr);
		}
		return log.ToString();
	}

	static GameData SavedData() {
		// Parses whatever was last persisted, unlike Data, which is the live in-memory state.
		return GameDataFactory.FromJSON(GameData.JsonFromPersistence);
	}
}
