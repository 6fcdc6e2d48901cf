// The start: plays the Unity player's part. It builds the game's scene (one object per scene-level
// component the game's code expects; the engine stand-in's serialized-field rule fills the rest),
// then runs frames and takes typed commands, or lets the game's own bot play (--bot).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Core.Bot;
using Core.Model;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	// The player's device locale (prices show as "$0.99").
	static Program() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
	}

	// The scene's tagged roots under the UI canvas, each tagged with its name (TaggedObjects finds them).
	static readonly string[] TaggedRoots = { "ForegroundCanvas", "DropCrateRoot", "RandomDropRoot", "FadingTextRoot", "WeaponCollectRoot" };

	// Where the game's clock stood when the last launch on the save folder quit.
	static string ClockFile {
		get { return System.IO.Path.Combine(Application.persistentDataPath, "clock"); }
	}

	public static int Main(string[] args) {
		// The frames run ahead of the wall clock: the game's clock starts no earlier than where the last launch left it.
		if (System.IO.File.Exists(ClockFile)) {
			Time.unscaledNow = Math.Max(0, Math.Ceiling(double.Parse(System.IO.File.ReadAllText(ClockFile), CultureInfo.InvariantCulture) - TimeHelper.Now));
			TimeHelper.Tick();
		}
		RegisterScenes();
		SceneManager.LoadScene("Main");
		if (args.Contains("--bot")) {
			return RunBot(new GameBotConfig());
		}
		// The scene's Starts run before the first input, as in the game.
		Engine.RunFrame();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			if (!Command(line.Trim())) {
				return 0;
			}
		}
		Quit();
		return 0;
	}

	public static void RegisterScenes() {
		DescribePrefabs();
		SceneManager.RegisterScene("Main", BuildMainScene);
		SceneManager.RegisterScene("DataRestore", () => Add(null, "DataRestoreController", typeof(DataRestoreController)));
	}

	/// <summary>
	/// What the game's scene and prefabs hold beside each script that reads it from its own object or
	/// its placeholders (no scene or prefab is written).
	/// </summary>
	static void DescribePrefabs() {
		var content = Engine.PrefabContent;
		content.Clear();
		foreach (var type in new[] { typeof(AmmoCollectAnimation), typeof(GemsPurchasedAnimation), typeof(SkillPointCollectAnimation), typeof(TouchFiringManager), typeof(UIImageAnimation) }) {
			content[type] = c => c.gameObject.AddComponent<Image>();
		}
		foreach (var type in new[] { typeof(BusinessesPanel), typeof(StorePanel), typeof(UpgradesPanel), typeof(WeaponsPanel) }) {
			content[type] = c => {
				c.gameObject.AddComponent<Canvas>();
				Add(c.gameObject, "ScrollRect", typeof(ScrollRect));
			};
		}
		foreach (var type in new[] { typeof(CityBuilding), typeof(IdleIncomeUI), typeof(RandomizedDropTruck), typeof(ShellCasing) }) {
			content[type] = c => c.gameObject.AddComponent<Animation>();
		}
		content[typeof(WeaponsNavButton)] = c => {
			c.gameObject.AddComponent<Animation>();
			Add(c.gameObject, "HitGlow", typeof(CanvasGroup));
		};
		content[typeof(CityBackground)] = c => Add(c.gameObject, "Sky", typeof(GradientColorModifier));
		content[typeof(BossSpeechBubble)] = c => Add(c.gameObject, "Text", typeof(Text));
		content[typeof(AchievementsDialog)] = c => Add(c.gameObject, "AchievementsList", typeof(AchievementsList));
		content[typeof(AchievementListItemUI)] = c => ((AchievementListItemUI)c).collectButton.gameObject.AddComponent<Image>();
		content[typeof(AchievementsButton)] = c => Hold(((AchievementsButton)c).badgeRoot, ((AchievementsButton)c).badgeLabel);
		content[typeof(AmmoHUD)] = c => Hold(((AmmoHUD)c).moreInRoot, ((AmmoHUD)c).moreInLabel);
		content[typeof(ItemInfoTooltip)] = c => {
			var tooltip = (ItemInfoTooltip)c;
			tooltip.purchaseButton.AddComponent<Button>();
			Hold(tooltip.purchaseButton, tooltip.gemCostLabel);
			Hold(tooltip.modInfoRoot, tooltip.modInfoLabel);
		};
		content[typeof(BusinessListItem)] = c => {
			var row = (BusinessListItem)c;
			State(row.actionButtonToggle, "Buy", row.buyButton);
			State(row.actionButtonToggle, "Upgrade", row.upgradeButton);
		};
		content[typeof(WatchAdForGemsDialog)] = c => {
			var dialog = (WatchAdForGemsDialog)c;
			// Format texts: Show puts the gems in.
			dialog.titleLabel.text = "{0} free gems";
			dialog.promptDescriptionLabel.text = "Watch a video to get {0} gems";
			AdStates(dialog.toggle, dialog.promptDescriptionLabel);
		};
		content[typeof(WatchAdForAmmoDialog)] = c => AdStates(((WatchAdForAmmoDialog)c).toggle, ((WatchAdForAmmoDialog)c).ammoRewardLabel);
		content[typeof(WatchAdForCashDialog)] = c => AdStates(((WatchAdForCashDialog)c).toggle, ((WatchAdForCashDialog)c).cashRewardLabel);
		content[typeof(WatchAdFor2xIdleDialog)] = c => {
			var dialog = (WatchAdFor2xIdleDialog)c;
			AdStates(dialog.toggle, dialog.idleIncomeLabel, dialog.ammoIncomeLabel, dialog.timeAwayLabel);
		};
		content[typeof(IAPOverlayDialog)] = c => {
			State(((IAPOverlayDialog)c).toggle, "Loading", "Purchasing...");
			State(((IAPOverlayDialog)c).toggle, "Error", "The purchase did not go through");
		};
		content[typeof(Bullet)] = c => ((Bullet)c).speed = 3000f;
		content[typeof(BossManager)] = c => {
			var bosses = (BossManager)c;
			bosses.superBullet1Pool.objectPrefab = Resources.Load<Rocket>("Rocket");
			bosses.punchPool.objectPrefab = Resources.Load<Punch>("Punch");
		};
		content[typeof(HenchmanSkinConfig)] = c => ((HenchmanSkinConfig)c).ClothesColors = new[] { new HenchmanClothesColor() };
		// A weapon's row has a slot for each of its parts (two in the shipped config): a craft refreshes every slot.
		content[typeof(ItemInventoryRow)] = c => {
			var row = (ItemInventoryRow)c;
			UnityEngine.Object.DestroyImmediate(row.itemUis[0].gameObject);
			row.itemUis = Enumerable.Range(1, 2).Select(i => Add(c.gameObject, "itemUi" + i, typeof(ItemListItem)).GetComponent<ItemListItem>()).ToArray();
			row.animationSpeed = 1f;
		};
		// Its row and ingredient are given by AnimateFor, not held by the prefab.
		content[typeof(WeaponCraftAnimation)] = c => {
			var animation = (WeaponCraftAnimation)c;
			UnityEngine.Object.DestroyImmediate(animation.inventorRow.gameObject);
			UnityEngine.Object.DestroyImmediate(animation.itemUi.gameObject);
			animation.inventorRow = null;
			animation.itemUi = null;
		};
		content[typeof(SettingsDialog)] = c => {
			foreach (var type in new[] { typeof(MusicToggleUI), typeof(SfxToggleUI), typeof(PushNotificationsToggle), typeof(GooglePlayGamesSettings) }) {
				Add(c.gameObject, type.Name, type);
			}
		};
		content[typeof(SpinValueLabel)] = c => c.gameObject.AddComponent<Text>();
		content[typeof(NavButton)] = c => c.gameObject.AddComponent<Button>();
		content[typeof(Button)] = c => Add(c.gameObject, "Text", typeof(Text));
		content[typeof(GameCanvasScaler)] = c => c.gameObject.AddComponent<Canvas>();
		content[typeof(DialogScreenBlock)] = c => c.gameObject.AddComponent<CanvasGroup>();
		content[typeof(ForceUpgradeDialog)] = c => Add(c.gameObject, "UpgradeButton", typeof(Button), typeof(ButtonShine));
		content[typeof(Safe)] = c => c.gameObject.AddComponent<UIImageAnimation>();
		content[typeof(SkillPointsButton)] = c => {
			c.gameObject.AddComponent<HittableUI>();
			Hold(((SkillPointsButton)c).badge, ((SkillPointsButton)c).badgeLabel);
		};
		// The skills are listed in the skill points dialog (a skill's upgrade refreshes the dialog it is in).
		content[typeof(SkillPointsDialog)] = c => Add(c.gameObject, "SkillsList", typeof(SkillsList));
		content[typeof(HenchmanWalkController)] = c => c.gameObject.AddComponent<HenchmanCharacter>();
		content[typeof(StoreNavButton)] = c => c.gameObject.AddComponent<HittableUI>();
		content[typeof(PurchaseListItem)] = c => {
			var row = (PurchaseListItem)c;
			Hold(row.saleOverlay, row.saleTextLayout, row.originalRewardLabel, row.saleRewardLabel);
			State(row.buttonToggle, "GemsButton", row.gemsBuyLabel);
			State(row.buttonToggle, "IAPButton", row.buyLabel);
		};
		content[typeof(CityBuilding)] = c => {
			c.gameObject.AddComponent<Animation>();
			((CityBuilding)c).floorsRectT.gameObject.AddComponent<VerticalLayoutGroupVariableRowHeight>();
			// Its looks: base, a floor and a roof once bought, a floor more at each speed and profit milestone.
			((CityBuilding)c).looksByUpgradeLevel = new[] { 1, 10, 25, 50, 100 }.Select(level => new CityBuilding.UpgradeLevelLook {
				level = level,
				basePrefab = Resources.Load<CityBuildingBase>("City/Base"),
				roofPrefab = Resources.Load<CityBuildingRoof>("City/Roof"),
				floorsToAdd = new[] { Resources.Load<CityBuildingFloor>("City/Floor") },
				decorationsToAdd = new CityBuildingDecoration[0]
			}).ToArray();
		};
		// A floor finds its building from its parents.
		content[typeof(CityBuildingFloor)] = c => UnityEngine.Object.DestroyImmediate(((CityBuildingFloor)c).building.gameObject);
		content[typeof(NavButtons)] = c => {
			var nav = (NavButtons)c;
			Add(AddNavButton<NavButton>(nav, "Businesses").gameObject, "BusinessNavAlertBadge", typeof(BusinessNavAlertBadge));
			AddNavButton<NavButton>(nav, "Upgrades");
			nav.weaponsButton = Wire(nav.weaponsButton, AddNavButton<WeaponsNavButton>(nav, "WeaponsPanel"));
			nav.storeButton = Wire(nav.storeButton, AddNavButton<StoreNavButton>(nav, "StorePanel"));
			Add(nav.weaponsButton.gameObject, "WeaponsNavAlertBadge", typeof(WeaponsNavAlertBadge));
		};
		content[typeof(DialogManager)] = c => {
			var dialogs = (DialogManager)c;
			// Dialog prefabs whose field names don't say "prefab" would otherwise get live placeholder children.
			dialogs.ItemInfoPanel = Wire(dialogs.ItemInfoPanel, DialogPrefab<ItemInfoTooltip>());
			dialogs.BoostInfoPanel = Wire(dialogs.BoostInfoPanel, DialogPrefab<BoostInfoPanel>());
			dialogs.SettingsPanel = Wire(dialogs.SettingsPanel, DialogPrefab<SettingsDialog>());
			dialogs.GenericMessageDialog = Wire(dialogs.GenericMessageDialog, DialogPrefab<GenericMessageDialog>());
			dialogs.ExitAppDialog = Wire(dialogs.ExitAppDialog, DialogPrefab<ExitAppDialog>());
			dialogs.StatsDialog = Wire(dialogs.StatsDialog, DialogPrefab<StatsDialog>());
			dialogs.BusinessInfoTooltip = Wire(dialogs.BusinessInfoTooltip, DialogPrefab<BusinessInfoTooltip>());
			dialogs.AttributionDialog = Wire(dialogs.AttributionDialog, DialogPrefab<AttributionDialog>());
			dialogs.PromptForReviewDialog = Wire(dialogs.PromptForReviewDialog, DialogPrefab<PromptForReviewDialog>());
			dialogs.NextPurchaseSaleInfo = Wire(dialogs.NextPurchaseSaleInfo, DialogPrefab<NextPurchaseSaleInfo>());
			dialogs.SkillPointsDialog = Wire(dialogs.SkillPointsDialog, DialogPrefab<SkillPointsDialog>());
		};
	}

	/// <summary>Moves the parts into the object that shows and hides them.</summary>
	static GameObject Hold(GameObject root, params Component[] parts) {
		foreach (var part in parts) {
			part.transform.SetParent(root.transform, false);
		}
		return root;
	}

	/// <summary>A content toggle's state: the child of that name, holding the parts it shows.</summary>
	static GameObject State(UIContentToggle toggle, string name, params Component[] parts) {
		return Hold(Add(toggle.gameObject, name), parts);
	}

	/// <summary>A state that holds none of the script's parts shows a plain message.</summary>
	static void State(UIContentToggle toggle, string name, string message) {
		State(toggle, name).AddComponent<Text>().text = message;
	}

	/// <summary>A rewarded-video offer's states: the prompt with its labels and watch button, the video loading, no video.</summary>
	static void AdStates(UIContentToggle toggle, params Component[] promptLabels) {
		Add(State(toggle, "Prompt", promptLabels), "WatchAdButton", typeof(Button)).GetComponentInChildren<Text>(true).text = "Watch";
		State(toggle, "Loading", "Loading the video...");
		State(toggle, "VideoNotFound", "No video to watch right now");
	}

	/// <summary>Puts the scene's own object where the loader had made a placeholder.</summary>
	static T Wire<T>(T placeholder, T value) where T : Component {
		UnityEngine.Object.DestroyImmediate(placeholder.gameObject);
		return value;
	}

	/// <summary>
	/// The "Main" scene: components are added in the order their Awakes need (GameDataManager loads
	/// the config and the save first).
	/// </summary>
	public static void BuildMainScene() {
		var camera = Add(null, "UICamera", typeof(Camera));
		camera.tag = "UICamera";
		var canvas = Add(null, "UICanvas", typeof(Canvas));
		canvas.tag = "UICanvas";
		foreach (var tag in TaggedRoots) {
			Add(canvas, tag).tag = tag;
		}
		Add(canvas, "SceneRoot", typeof(SceneRoot));

		var managers = Add(null, "Managers");
		foreach (var type in new[] {
			typeof(GameDataManager), typeof(GameplayTimeManager), typeof(PlayerTrackingManager), typeof(FightDataManager),
			typeof(PowerUpManager), typeof(WatchAdForProfitManager), typeof(GameCycleManager), typeof(PurchasedUpgradeManager),
			typeof(ItemInventoryManager), typeof(AchievementManager), typeof(BossManager), typeof(TouchFiringManager),
			typeof(DropManager), typeof(IdleIncomeManager), typeof(RallafenStoreManager), typeof(RallafenOneSignalManager),
			typeof(RallafenTenjinManager), typeof(AudioInitManager), typeof(ForceUpgradeManager), typeof(AndroidBackButtonManager),
			typeof(BusinessAutoCollectManager), typeof(NextPurchaseSaleManager), typeof(GameLaunchManager),
			typeof(BulletPool), typeof(ShellCasingPool), typeof(AmmoCollectPool), typeof(ScaleInOutTextPool),
			typeof(FadingTextPool), typeof(TopMessageManager) }) {
			Add(managers, type.Name, type);
		}

		// The rest is built inactive and woken at once, as a loaded scene is (each Awake sees its children).
		var ui = Add(canvas, "UI");
		ui.SetActive(false);
		var city = Add(ui, "CityArea", typeof(CityArea));
		Add(Add(city, "CityBackground", typeof(CityBackground)), "CitySkyline", typeof(CitySkyline));
		var buildings = Add(city, "CityBuildingManager", typeof(CityBuildingManager));
		foreach (var business in BusinessFactory.AllBusinesses) {
			Add(buildings, business.id).AddComponent<CityBuilding>().businessId = business.id;
		}
		// The hired gun of the auto attack power-up, offscreen until it is activated.
		Add(ui, "AutoAttackCharacter", typeof(AutoAttackCharacter));

		var hud = Add(ui, "HUD");
		Add(hud, "CashBalanceLabel", typeof(CashBalanceLabel));
		Add(hud, "GemsBalanceLabel", typeof(GemsBalanceLabel));
		Add(hud, "AmmoHUD", typeof(AmmoHUD));
		Add(hud, "MiddleBarBossInfo", typeof(MiddleBarBossInfo));
		Add(hud, "SkillPointsButton", typeof(Button), typeof(SkillPointsButton));
		Add(hud, "CashInButtonUI", typeof(Button), typeof(CashInButtonUI));
		Add(hud, "PowerupsHUD", typeof(PowerupsHUD));
		Add(hud, "AchievementsButton", typeof(Button), typeof(AchievementsButton));
		Add(hud, "StatsButton", typeof(Button), typeof(StatsButton));
		Add(hud, "SettingsButtonUI", typeof(Button), typeof(SettingsButtonUI));
		Add(hud, "IdleIncomeUI", typeof(IdleIncomeUI));
		Add(hud, "WatchAdForProfitUI", typeof(Button), typeof(WatchAdForProfitUI));

		var panels = Add(ui, "PanelManager", typeof(PanelManager));
		var businesses = Add(panels, "Businesses", typeof(BusinessesPanel));
		var businessesPanel = businesses.GetComponent<BusinessesPanel>();
		UnityEngine.Object.DestroyImmediate(businessesPanel.buyAllButton);
		businessesPanel.buyAllButton = Add(businesses, "BuyAllBusinessesButton", typeof(Button), typeof(BuyAllBusinessesButton));
		Add(businesses, "BuyOptionSelect", typeof(BuyOptionSelect));
		Add(businesses, "BusinessesList", typeof(BusinessesList));
		var upgrades = Add(panels, "Upgrades", typeof(UpgradesPanel));
		Add(upgrades, "BuyAllUpgradesButton", typeof(Button), typeof(BuyAllUpgradesButton));
		Add(upgrades, "BusinessUpgradesList", typeof(BusinessUpgradesList));
		var weapons = Add(panels, "WeaponsPanel", typeof(WeaponsPanel));
		Add(weapons, "BuildAllWeaponsButton", typeof(Button), typeof(BuildAllWeaponsButton));
		Add(weapons, "WeaponInventoryList", typeof(WeaponInventoryList));
		Add(panels, "StorePanel", typeof(StorePanel));

		Add(ui, "NavButtons", typeof(NavButtons));
		Add(ui, "DialogManager", typeof(DialogManager));

		Add(ui, "TutorialManager", typeof(TutorialManager));
		ui.SetActive(true);
	}

	static T DialogPrefab<T>() where T : Component {
		return Resources.Load<T>("Dialogs/" + typeof(T).Name);
	}

	static T AddNavButton<T>(NavButtons nav, string panel) where T : NavButton {
		var button = Add(nav.gameObject, panel + "Button", typeof(T)).GetComponent<T>();
		button.panel = panel;
		return button;
	}

	/// <summary>A child object holding these components, added in order (so each Awake sees the ones before it).</summary>
	static GameObject Add(GameObject parent, string name, params Type[] components) {
		var go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent.transform, false);
		}
		foreach (var type in components) {
			go.AddComponent(type);
		}
		return go;
	}

	/// <summary>Runs one typed command; false once the game has quit.</summary>
	public static bool Command(string line) {
		var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) {
			return true;
		}
		switch (parts[0]) {
		case "wait":
			Engine.RunFor(float.Parse(parts[1], CultureInfo.InvariantCulture));
			break;
		case "send":
			Send(parts[1], parts[2], parts.Length > 3 ? string.Join(" ", parts.Skip(3)) : null);
			Engine.RunFrame();
			break;
		case "tap":
			Input.SimulateTap(new Vector2(float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture)));
			Engine.RunFrame();
			break;
		case "key":
			Input.SimulateKeyDown(KeyCode.Escape);
			Engine.RunFrame();
			break;
		case "pause":
		case "resume":
			Engine.BroadcastApplicationPause(parts[0] == "pause");
			Engine.RunFrame();
			break;
		case "screen":
			Console.Write(Screen());
			break;
		case "quit":
			Quit();
			return false;
		default:
			Console.WriteLine("Unknown command: " + line);
			break;
		}
		// The game asked to quit (Application.Quit): the player quits as it does.
		if (Engine.QuitRequested) {
			Quit();
			return false;
		}
		return true;
	}

	public static void Quit() {
		Engine.BroadcastApplicationQuit();
		System.IO.File.WriteAllText(ClockFile, TimeHelper.Now.ToString("R", CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// What a scene's button or event would do: SendMessage to the first (or Nth, "Name#N") active object
	/// with that name, or else with a component of that type name.
	/// </summary>
	public static void Send(string target, string method, string arg) {
		int n = 1;
		int hash = target.IndexOf('#');
		if (hash >= 0) {
			n = int.Parse(target.Substring(hash + 1));
			target = target.Substring(0, hash);
		}
		var all = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToList();
		var found = all.Where(go => go.name == target).ToList();
		if (found.Count == 0) {
			found = all.Where(go => go.GetComponents<Component>().Any(c => c.GetType().Name == target)).ToList();
		}
		if (found.Count < n) {
			Console.WriteLine("No active object " + target + (n > 1 ? "#" + n : ""));
			return;
		}
		var receiver = found[n - 1];
		var parameter = receiver.GetComponents<Component>()
			.Select(c => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			.FirstOrDefault(m => m != null)?.GetParameters().FirstOrDefault();
		if (parameter == null) {
			receiver.SendMessage(method);
		} else if (typeof(BaseEventData).IsAssignableFrom(parameter.ParameterType)) {
			// The pointer is a touch there, for this frame.
			Input.SimulateTap(receiver.transform.position);
			receiver.SendMessage(method, new PointerEventData(EventSystem.current) { position = receiver.transform.position, pressPosition = receiver.transform.position });
		} else {
			receiver.SendMessage(method, arg == null ? null : Convert.ChangeType(arg, parameter.ParameterType, CultureInfo.InvariantCulture));
		}
	}

	/// <summary>Every active Text as "path: text", in scene order.</summary>
	public static string Screen() {
		var lines = new List<string>();
		foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>()) {
			if (text.enabled && !string.IsNullOrEmpty(text.text)) {
				lines.Add(PathOf(text.transform) + ": " + text.text.Replace("\n", " "));
			}
		}
		return string.Join("\n", lines) + "\n";
	}

	static string PathOf(Transform t) {
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	public static int RunBot(GameBotConfig config) {
		bool finished = false;
		// The scene's Starts run first (GameLaunchManager sets the normal speed), as in the game.
		Engine.RunFrame();
		var bot = GameBotController.Exec(config);
		bot.OnExecFinished += () => finished = true;
		// The cap keeps a bot that never reaches its stop condition from running forever.
		int frame = 0;
		for (; !finished && frame < 2000000; frame++) {
			Engine.RunFrame();
		}
		var data = GameDataManager.Instance.Data;
		Console.WriteLine("Bot " + (finished ? "finished" : "stopped at the frame cap") + " after " + frame + " frames, "
			+ TimeHelper.IntervalToShortestString2(bot.timeElapsed) + " of game time: cycle " + GameCycleManager.Instance.CycleNumber
			+ ", cash " + NumberFormat.LetterSuffix(data.CashBalance, 2) + ", businesses owned " + GameDataQuery.BusinessesOwned.Count);
		Console.WriteLine("It played " + data.SessionCount + " sessions: " + data.BusinessLevelUpsPurchasedTotal + " business levels bought, boss "
			+ data.HighestBossReached + " reached, " + data.CaughtCratesTotalCount + " crates caught, " + data.TotalAdsViewed + " ads watched, "
			+ data.TotalGemsSpent + " gems spent; this cycle:");
		foreach (var business in BusinessFactory.AllBusinesses.Where(b => b.data.isPurchased)) {
			Console.WriteLine("  " + business.id + " level " + business.upgradeLevel);
		}
		GameBotController.Stop();
		Quit();
		return finished ? 0 : 1;
	}
}
