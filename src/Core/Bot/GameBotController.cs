/*
 * Plays the game automatically as a MonsterLove state machine: Exec builds a persistent GameObject
 * carrying the controller, and Init applies the configured time scale before the first session
 * starts. Almost every state's Enter handler performs one action and goes straight back to
 * PickThingToDo, which re-reads the game state and picks the next state by a fixed priority list.
 * Fight and Tap do their work in Update handlers, at most one shot per frame, throttled through
 * the shared timeLastAttack. The run ends when the cycle number reaches config.stopAtCycle; the
 * time scale is then reset and OnExecFinished is raised.
 */
using System;
using System.Collections.Generic;
using Core.Model;
using Core.Event;

namespace Core.Bot
{
	public class GameBotController : MonsterLove.StateMachine.StateBehaviour
	{
		/// <summary>
		/// Set by Exec after the initial state change; read by IsBotExecuting.
		/// </summary>
		public static GameBotController Instance {
			get;
			protected set;
		}
		
		/// <summary>
		/// Raised only from ExecFinished_Enter, once the configured stop cycle is reached.
		/// </summary>
		public event Action OnExecFinished;
		
		/// <summary>
		/// The check uses Unity's overloaded null test, so it turns false once Stop has destroyed
		/// the bot's GameObject.
		/// </summary>
		public static bool IsBotExecuting {
			get {
				return Instance != null;
			}
		}
		
		public GameBotConfig config;
		
		public bool Verbose = true;
		
		private double timeBotStarted;
		
		/// <summary>
		/// Difference between TimeHelper.Now and the timestamp recorded in Init_Enter.
		/// </summary>
		public double timeElapsed {
			get {
				return TimeHelper.Now - timeBotStarted;
			}
		}
		
		/// <summary>
		/// Drawn afresh in each StartSession_Enter and compared against the time since session
		/// start by ShouldEndSession.
		/// </summary>
		public double maxDurationForCurrentSession;
		
		/// <summary>
		/// Counts shots in a row; Fight_Update resets it after 200.
		/// </summary>
		private int consecutiveFightCounter;
		/// <summary>
		/// Counts taps in the current tap cycle; it is reset to zero and tapCycle advances when it
		/// reaches config.tapsPerTapCycle.
		/// </summary>
		private int consecutiveTapCounter;
		
		/// count of tap-tap-tap-fight cycles
		public int tapCycle;
		
		private double timeLastAttack;
		
		/// <summary>
		/// Steps through the configured intervals by session count, wrapping around: with three
		/// intervals, sessions 1 and 4 use index 0 and session 5 uses index 1. With no intervals it
		/// returns 300.
		/// </summary>
		private float TimeToWaitForNextSession {
			get {
				
				int sessionCount = GameDataQuery.Data.SessionCount;
				
				float[] intervals = config.returnInternvalSeconds;
				
				if (intervals.Length <= 0) {
					return 300;
				}
				int intervalIndex = (sessionCount - 1) % intervals.Length;
				
				return intervals[intervalIndex];
			}
		}		
				
		/// <summary>
		/// config must be assigned before ChangeState(Init), because Init_Enter reads
		/// config.timeScale. AddComponent runs Awake right away, so the state machine is already
		/// initialized when ChangeState is called.
		/// </summary>
		public static GameBotController Exec(GameBotConfig config)
		{
			var go = new UnityEngine.GameObject("GameBot");
			
			UnityEngine.Object.DontDestroyOnLoad(go);
			
			var bot = go.AddComponent<GameBotController>();
			
			bot.config = config;			
			
			bot.ChangeState(GameBotStates.Init);
			
			Instance = bot;
			
			return bot;
			
			
		}
		
		/// <summary>
		/// Restores normal speed first, because Init_Enter changed the time scale, then destroys
		/// every controller found in the scene, not only Instance.
		/// </summary>
		public static void Stop() {
			
			UnityEngine.Time.timeScale = 1.0f;
			
			var all = UnityEngine.Object.FindObjectsOfType<GameBotController>();
			
			foreach (var bot in all) {
				UnityEngine.Object.DestroyImmediate(bot.gameObject);
			}
			
		}
		
		
		/// <summary>
		/// Initialize binds the State_Enter and State_Update methods to GameBotStates by name;
		/// runInBackground keeps the bot running when the app loses focus.
		/// </summary>
		public void Awake() {
			
			UnityEngine.Object.DontDestroyOnLoad(this);
			
			this.Initialize<GameBotStates>();
			
			UnityEngine.Application.runInBackground = true;
		}
		
		
		#region state machine		
		
		/// <summary>
		/// Records the start timestamp that timeElapsed and BotTime use, marks the tutorial
		/// complete so it does not block play, and applies the configured time scale.
		/// </summary>
		private void Init_Enter() {
			
			
			timeBotStarted = TimeHelper.ToTimestamp( DateTime.Now );
			
			// instant tutorial!!!
			GameDataManager.Instance.Data.HasCompletedTutorial = true;			
			
			UnityEngine.Time.timeScale = config.timeScale;
			
			ChangeState(GameBotStates.StartSession);
		}
		
		/// <summary>
		/// Chooses one state per visit, in a fixed order of priority. The stop-cycle check comes
		/// first, then pending crates and drops, then cashing in, spending and power-ups, then
		/// Fight or Tap. Fight is chosen whenever stamina is above zero and Tap while tapCycle has
		/// not passed maxTapCycles, so EndSession, Stalled and Wait are reached only when stamina
		/// is zero and the tap cycles are used up.
		/// </summary>
		private void PickThingToDo_Enter() {
			
			var buyCount = BuyOptionSelect.Options.buy1x;
			// With more than 5 businesses owned, buying switches to ten at a time.
			if (GameDataQuery.BusinessesOwned.Count > 5) {
				buyCount = BuyOptionSelect.Options.buy10x;
			}
			
			GameDataManager.Instance.Data.GameOptions.BuyCount = buyCount;
			
			var randomDrop = UnityEngine.Object.FindObjectOfType<RandomizedDropTruck>();
			var powerCrate = UnityEngine.Object.FindObjectOfType<PowerupCrate>();
			var weaponCrate = UnityEngine.Object.FindObjectOfType<WeaponCrate>();
			var bosskillCrate = UnityEngine.Object.FindObjectOfType<BossKillCrate>();
			var skillCrate = UnityEngine.Object.FindObjectOfType<SkillPointCrate>();
			
			
			// Compared with ==, so the run stops exactly at the configured cycle number.
			if (GameCycleManager.Instance.CycleNumber == config.stopAtCycle) { //bot is complete
				ChangeState(GameBotStates.ExecFinished);
				
			} else if (randomDrop != null) {
				
				ChangeState(GameBotStates.CollectRandomDrop);
				
			} else if (powerCrate != null) {
				
				ChangeState(GameBotStates.CollectDropCrate);
			} else if (weaponCrate != null) {
				
				ChangeState(GameBotStates.CollectWeaponCrate);
			} else if (bosskillCrate != null) {
				
				ChangeState(GameBotStates.CollectBossKillCrate);
			} else if (skillCrate != null) {
				
				ChangeState(GameBotStates.CollectSkillCrate);
			} else if (GameCycleManager.Instance.IsEligibleToCycle) {
				
				ChangeState(GameBotStates.CashIn);
				
			} else if (AchievementManager.Instance.UnclaimedAchievementsCount > 0) {
				
				ChangeState(GameBotStates.CollectAchievement);
				
			} else if (inActiveBusinessBoosts.Count > 0) {
				
				ChangeState(GameBotStates.ActivateBusinessBoost);
				
			} else if (unActivatedPowerUps.Count > 0) {
				
				ChangeState(GameBotStates.ActivatePowerUp);
				
			} else if (BusinessesNotOwnedButCanAfford.Count > 0) {
				
				ChangeState(GameBotStates.BuyBusiness);
				
			} else if (ItemsReadyForCrafting.Count > 0) {
				
				ChangeState(GameBotStates.CraftItem);
				
			} else if (GameDataQuery.CountBusinessesCanLevelUp > 0) {
				
				ChangeState(GameBotStates.LevelUpBusiness);
				
			} else if (PickUpgradeToBuy() != null) {
				
				ChangeState(GameBotStates.BuyUpgrade);
				
			} else if (SkillsCanAfford.Count > 0) {
				
				ChangeState(GameBotStates.BuySkillUpgrade);
				
			} else if (FightDataManager.Instance.fightGameData.StaminaBalance > 0) {
				
				ChangeState(GameBotStates.Fight);
				
			} else if (FightDataManager.Instance.fightGameData.StaminaBalance <= 0
			           && tapCycle <= config.maxTapCycles) {
				
				ChangeState(GameBotStates.Tap);
				
			} else if (ShouldEndSession) {
				
				ChangeState(GameBotStates.EndSession);
				
			} else if (IsSessionStalled && activePowerUps.Count == 0) {
				
				ChangeState(GameBotStates.Stalled);
				
			} else {
				ChangeState(GameBotStates.Wait);	
			}
			
		}
		
		private void StartSession_Enter() {
			
			// The float Range result is rounded to whole seconds, so a min of 60 and a max of 120
			// might give 87.4, which becomes 87. Resetting tapCycle lets Tap be chosen again in
			// the new session.
			maxDurationForCurrentSession = UnityEngine.Mathf.RoundToInt(UnityEngine.Random.Range(config.minSessionLengthSeconds, config.maxSessionLengthSeconds));
			
			tapCycle = 0;
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		/// <summary>
		/// Starts the next session at once, without any waiting interval.
		/// </summary>
		private void EndSession_Enter() {
			
			ChangeState(GameBotStates.StartSession);
		}
		
		private double botSimulatedTimeDelta;
		
		/// <summary>
		/// Clamped at zero once the session has run past its drawn duration.
		/// </summary>
		public double TimeUntilCurrentSessionEnd
		{
			get {
				return Math.Max(0, maxDurationForCurrentSession - GameDataQuery.TimeSinceSessionStart);	
			}
		}
		
		/// <summary>
		/// The real start timestamp plus the time the bot has simulated, which grows every frame in
		/// Update and jumps forward in Stalled_Enter.
		/// </summary>
		public double BotTime
		{
			get {
				return timeBotStarted + botSimulatedTimeDelta;
			}
		}
		
		/// <summary>
		/// Adds the session time still remaining to the simulated clock instead of waiting it out,
		/// then picks again.
		/// </summary>
		private void Stalled_Enter() {
			
			botSimulatedTimeDelta += TimeUntilCurrentSessionEnd;
			
			ChangeState(GameBotStates.PickThingToDo);
			
		}
		
		
		private void Fight_Enter() {
		}
		
		/// <summary>
		/// Holds -1 until the first Wait_Enter sets it.
		/// </summary>
		private double timeWaitEntered = -1;
		
		private void Wait_Enter() {
			timeWaitEntered = TimeHelper.Now;
		}
		
		
		/// <summary>
		/// Returns to PickThingToDo once TimeHelper.Now has moved more than 5 past the moment Wait
		/// was entered.
		/// </summary>
		private void Wait_Update() {
			var timeSpent = TimeHelper.Now - timeWaitEntered;
			
			if (timeSpent > 5) {
				ChangeState(GameBotStates.PickThingToDo);
			}
		}
		
		/// <summary>
		/// Minimum gap between shots, shared by Fight and Tap through timeLastAttack.
		/// </summary>
		double timeBetweenAttacks = 0.01;
		
		/// <summary>
		/// Fires at most one shot per frame, and only while stamina remains and the gap has passed.
		/// After 200 shots in a row, the next frame only resets the counter. Every frame ends by
		/// going back to PickThingToDo.
		/// </summary>
		private void Fight_Update() {
			
			if (FightDataManager.Instance.fightGameData.StaminaBalance > 0 && consecutiveFightCounter < 200) {
				
				if (TimeHelper.Now - timeLastAttack > timeBetweenAttacks) {
					
					BossManager.Instance.FireFromRandomPosition(false);
					timeLastAttack = TimeHelper.Now;
					
					consecutiveFightCounter++;
				}
			} else if (consecutiveFightCounter >= 200){
				consecutiveFightCounter = 0;
			}
			
			ChangeState(GameBotStates.PickThingToDo);
			
		}
		
		/// <summary>
		/// Each tap punches the fixed screen point (200,200). Once tapsPerTapCycle taps are
		/// counted, the next frame resets the count and increments tapCycle. With 10 taps per cycle
		/// and maxTapCycles 2, Tap stays eligible for tapCycle 0, 1 and 2, which makes 30 taps.
		/// </summary>
		private void Tap_Update() {
			
			if (TimeHelper.Now - timeLastAttack > timeBetweenAttacks && consecutiveTapCounter < config.tapsPerTapCycle) {
				
				var pos = new UnityEngine.Vector2(200,200);
				
				TouchFiringManager.Instance.punchFromScreenPos(pos);
				timeLastAttack = TimeHelper.Now;
				
				consecutiveTapCounter++;
			}
			else if (consecutiveTapCounter >= config.tapsPerTapCycle){
				consecutiveTapCounter = 0;
				tapCycle ++;
			}
			
			ChangeState(GameBotStates.PickThingToDo);
			
		}
		
		/// the cycle number before the bot asked to CashIn
		int cycleNumberPreCashIn;
		
		/// <summary>
		/// Queries the upgrade again, since the state may have changed since PickThingToDo, and
		/// opens the upgrades panel before buying.
		/// </summary>
		private void BuyUpgrade_Enter() {
			
			var upgrade = PickUpgradeToBuy();
			if (upgrade != null) {
				PanelManager.Instance.ShowUpgrades();
				upgrade.PurchaseUpgrade();
			}
			
			ChangeState(GameBotStates.PickThingToDo);
			
		}
		
		/// <summary>
		/// Affordability is checked again for each skill, so an earlier upgrade's cost counts
		/// against the skills after it.
		/// </summary>
		private void BuySkillUpgrade_Enter() {
			
			var skills = SkillFactory.AllSkills;
			
			foreach (var skill in skills) {
				
				if (skill.CanAffordUpgrade) {
					skill.Upgrade();
				}
				
			}
			
			ChangeState(GameBotStates.PickThingToDo);
			
		}
		
		/// <summary>
		/// Uses the buy-all button when it exists; otherwise buys only the first affordable
		/// business that is not yet owned.
		/// </summary>
		private void BuyBusiness_Enter() {
			
			var buyAllButton = UnityEngine.GameObject.FindObjectOfType<BuyAllBusinessesButton>();
			if (buyAllButton) {
				
				// don't emulate tap, it doesn't work when the game is sped up
				// because emulated taps are so short duration the button does not register the tap
				
				// just call the button function directly
				
				buyAllButton.OnButtonClick();
				
			} else if (BusinessesNotOwnedButCanAfford.Count > 0) {
				
				var biz = BusinessesNotOwnedButCanAfford[0];
				
				// prepare the UI
				PanelManager.Instance.ShowBusiness();
				
				biz.Purchase();
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		/// <summary>
		/// The build-all button is used only if it is active and enabled. Otherwise the first
		/// craft-ready item is crafted and the weapons inventory is refreshed.
		/// </summary>
		private void CraftItem_Enter() {
			
			var buttonUpgradeAll = UnityEngine.Object.FindObjectOfType<BuildAllWeaponsButton>();
			if (buttonUpgradeAll != null && buttonUpgradeAll.isActiveAndEnabled) {
				
				buttonUpgradeAll.OnButtonClick();
				
			} else if (ItemsReadyForCrafting.Count > 0) {
				
				// get the tab ready
				PanelManager.Instance.ShowWeapons();
				
				var item = ItemsReadyForCrafting[0];
				
				item.Craft();
				
				WeaponsPanel.Instance.RefreshInventory(false);
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		
		
		/// <summary>
		/// Uses the same BuyAllBusinessesButton as BuyBusiness_Enter. The early return keeps a
		/// second ChangeState from running after the button path.
		/// </summary>
		private void LevelUpBusiness_Enter() {
			
			var buttonUpgradeAll = UnityEngine.Object.FindObjectOfType<BuyAllBusinessesButton>();
			if (buttonUpgradeAll) {
				buttonUpgradeAll.OnButtonClick();
				
				ChangeState(GameBotStates.PickThingToDo);
				return;
			}
			
			
			// Picks the first business, in AllBusinesses order, that can afford a level.
			var biz = Core.Model.BusinessFactory.AllBusinesses.Find(b => { return b.canAffordUpgrade; });
			
			if (biz != null) {
				
				PanelManager.Instance.ShowBusiness();
				
				biz.Upgrade();
				
				
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		#region change state and wait for engine to process events
		
		/// <summary>
		/// Does not change state, so the bot stays here; the time scale is set back to normal
		/// before listeners are told the run is done.
		/// </summary>
		private void ExecFinished_Enter() {
			
			UnityEngine.Time.timeScale = 1;
			
			if (OnExecFinished != null) {
				OnExecFinished();
			}
			
		}
		
		/// <summary>
		/// Clicks the drop truck first. Below the ad cap it answers the first ad dialog found,
		/// checking ammo, then gems, then cash, and counts an ad even when none of those dialogs is
		/// open. At the cap it hides any open Dialog instead.
		/// </summary>
		private void CollectRandomDrop_Enter() {
			
			var drop = UnityEngine.Object.FindObjectOfType<RandomizedDropTruck>();
			
			if (drop != null) {
				drop.OnClick();
			}
			
			if (GameDataManager.Instance.Data.AdsWatchedThisSession < config.maxVideosPerSession) {
				
				if (UnityEngine.Object.FindObjectOfType<WatchAdForAmmoDialog>()) {
					var dlg = UnityEngine.Object.FindObjectOfType<WatchAdForAmmoDialog>();
					
					dlg.OnWatchAdButtonClicked();
					
					playFakeAd();
				} else if (UnityEngine.Object.FindObjectOfType<WatchAdForGemsDialog>()) {
					var dlg = UnityEngine.Object.FindObjectOfType<WatchAdForGemsDialog>();
					
					dlg.OnWatchAdButtonClicked();
					
					playFakeAd();
				} else if (UnityEngine.Object.FindObjectOfType<WatchAdForCashDialog>()) {
					var dlg = UnityEngine.Object.FindObjectOfType<WatchAdForCashDialog>();
					
					dlg.OnWatchAdButtonClicked();
					
					playFakeAd();
				}
				
				GameDataManager.Instance.Data.AdsWatchedThisSession++;
				
			}
			else if (UnityEngine.Object.FindObjectOfType<Dialog>() ) {
				var dlg = UnityEngine.Object.FindObjectOfType<Dialog>();
				
				dlg.Hide();
			}
			
			
			ChangeState(GameBotStates.PickThingToDo);
			
		}
		
		/// <summary>
		/// Collects every power-up crate in the scene in one pass; the other crate states collect
		/// only one.
		/// </summary>
		private void CollectDropCrate_Enter() {
			var powerCrate = UnityEngine.Object.FindObjectsOfType<PowerupCrate>();
			
			foreach (var crate in powerCrate) {
				crate.Collect();
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		private void CollectWeaponCrate_Enter() {
			
			var weaponCrate = UnityEngine.Object.FindObjectOfType<WeaponCrate>();
			if (weaponCrate != null) {
				weaponCrate.Collect();
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		private void CollectBossKillCrate_Enter() {
			
			var bossKill = UnityEngine.Object.FindObjectOfType<BossKillCrate>();
			if (bossKill != null) {
				bossKill.Collect();
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		private void CollectSkillCrate_Enter() {
			
			var skill = UnityEngine.Object.FindObjectOfType<SkillPointCrate>();
			if (skill != null) {
				skill.Collect();
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		private void ActivateBusinessBoost_Enter() {
			
			var pows = inActiveBusinessBoosts;
			
			if (pows.Count > 0) {
				pows[0].Activate();
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		private void ActivatePowerUp_Enter() {
			
			var pows = unActivatedPowerUps;
			
			if (pows.Count > 0) {
				pows[0].Activate();
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		private void CollectAchievement_Enter() {
			
			var stuff = AchievementFactory.UnclaimedAchievements;
			
			if (stuff.Count > 0) {
				stuff[0].Claim();
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}
		
		/// <summary>
		/// DoCycle runs only when no cash-in animation is playing and the player is still eligible,
		/// because eligibility may have changed since PickThingToDo chose this state.
		/// </summary>
		private void CashIn_Enter() {
			
			if (Verbose) {
				UnityEngine.Debug.LogWarning("CASH IN #" + GameCycleManager.Instance.CycleNumber);
			}
			
			if (CashInAnimation.IsPlaying == false && GameCycleManager.Instance.IsEligibleToCycle) {
				cycleNumberPreCashIn = GameCycleManager.Instance.CycleNumber;
				GameCycleManager.Instance.DoCycle();
			}
			
			ChangeState(GameBotStates.PickThingToDo);
			
		}
		
		/// <summary>
		/// Returns to PickThingToDo once the cycle number differs from the one recorded and the
		/// animation has stopped.
		/// </summary>
		private void CashIn_Update() {
			
			var doneCashingIn = (cycleNumberPreCashIn != GameCycleManager.Instance.CycleNumber);
			
			if (doneCashingIn && CashInAnimation.IsPlaying == false) {
				ChangeState(GameBotStates.PickThingToDo);
			}
		}
		
		
		private void PurchaseAmmoWithGems_Enter() {
			
			var ammoPacks = GemRewardsConfigPrefab.Instance.Rewards;
			
			foreach (var ammoPack in ammoPacks) {
				if (ammoPack.gemCost == 50) { // the basic ammo pack, for now, until we want more variety
					ammoPack.Purchase();
				}
			}
			
			ChangeState(GameBotStates.PickThingToDo);
		}

		
		/// <summary>
		/// Below the per-session cap, opens the ammo ad dialog, presses its watch button directly
		/// and counts the ad.
		/// </summary>
		private void WatchAd_Enter() {
			// always watch ads for ammo!
			

			if (GameDataManager.Instance.Data.AdsWatchedThisSession < config.maxVideosPerSession) {
				
				var dlg = WatchAdForAmmoDialog.Show();
				
				// skip ad
				dlg.OnWatchAdButtonClicked();
				playFakeAd();
				
				GameDataManager.Instance.Data.AdsWatchedThisSession++;
				
			}
			
		}
		
		void playFakeAd()
		{
		}
		
		#endregion change state and wait for engine to process events
		#endregion state machine
		
		
		#region data query helpers
		
		/// <summary>
		/// Rebuilt on every read, from businesses that can be afforded and are not yet purchased.
		/// </summary>
		List<Business> BusinessesNotOwnedButCanAfford {
			get {
				
				return BusinessFactory.AllBusinesses.FindAll(b => { return b.canAffordPurchase && b.data.isPurchased == false; });
			}
		}
		
		List<Item> ItemsReadyForCrafting {
			get {
				return ItemFactory.AllItems.FindAll(i => { return i.isCraftReady; });
			}
		}
		
		List<Skill> SkillsCanAfford {
			get {
				return SkillFactory.AllSkills.FindAll(s => { return s.CanAffordUpgrade; });
			}
			
		}
		
		/// <summary>
		/// Returns the first upgrade, in AllUpgrades order, that is unpurchased and affordable, or
		/// null; PickThingToDo and BuyUpgrade_Enter both call it.
		/// </summary>
		BusinessUpgrade PickUpgradeToBuy() {
			
			return BusinessUpgradeFactory.AllUpgrades.Find(u => { return u.isPurchased == false && u.canAfford; });
		}
		
		/// <summary>
		/// Never stalled while stamina remains; otherwise stalled when the next affordable purchase
		/// is further off than config.maxWaitTimeForStall.
		/// </summary>
		bool IsSessionStalled {
			get {
				
				if (FightDataManager.Instance.fightGameData.StaminaBalance > 0) {
					return false;
				}
				
				return GameDataQuery.TimeUntilCanAffordPurchase > config.maxWaitTimeForStall;
				
			}
		}
		
		public bool ShouldEndSession {
			get {
				
				// never end session while a power-up is active
				if (PowerUpManager.Instance.IsAnyPowerUpActive) {
					return false;
				}
				
				// True once the time since session start exceeds the duration drawn in
				// StartSession_Enter.
				if (GameDataQuery.TimeSinceSessionStart > this.maxDurationForCurrentSession) {
					
					return true;
				}
				
				return false;
			}
		}
		
		/// <summary>
		/// PickThingToDo uses this list to keep Stalled from being chosen while any power-up is
		/// running.
		/// </summary>
		List<PowerUp> activePowerUps {
			get {
				return PowerUpFactory.PowerUpsInInventory.FindAll(p => p.data.timeLastActivated>= 0 && p.IsActivated);
			}
		}
		
		/// <summary>
		/// Leaves out the business profit booster by name; inActiveBusinessBoosts handles that one,
		/// but only when at least 5 are held, so holding 4 boosters puts them in neither list.
		/// </summary>
		List<PowerUp> unActivatedPowerUps {
			get {
				return PowerUpFactory.PowerUpsInInventory.FindAll(p => { return p.data.timeLastActivated <= 0 && p.data.quantity > 0 && p.IsActivated == false && p.name != "Business Profit Booster"; });
			}
		}	
		
		List<PowerUp> inActiveBusinessBoosts {
			get {
				return PowerUpFactory.PowerUpsInInventory.FindAll(p => { return p.data.timeLastActivated <= 0 && p.data.quantity >= 5 && p.IsActivated == false && p.name == "Business Profit Booster"; });
			}
		}	
		
		#endregion data query helpers
		
		/// <summary>
		/// Time.deltaTime is scaled by Time.timeScale, so at a time scale of 10 the simulated clock
		/// grows ten times faster than real time.
		/// </summary>
		private void Update() {
			botSimulatedTimeDelta += UnityEngine.Time.deltaTime;
			
		}
		
		
	}
}
