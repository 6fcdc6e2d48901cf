using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using MonsterLove.StateMachine;
using Core.Fight.Events;

/// <summary>
/// This drives the tutorial through MonsterLove states. Each state's _Enter, _Update and _Exit
/// methods are found by name from TutorialStates. Other systems read the public Limit and Skip
/// flags to restrict what the player may do during each step.
/// </summary>
public class TutorialManager : StateBehaviour
{

	// -- unity editor props

	// general prefabs
	public BossSpeechBubble BossSpeechBubblePrefab;
	public TutorialMessage TutorialMessagePrefab;
	public GameObject upgradesTabPointPrefab;
	public GameObject businessTabPointPrefab;
	public GameObject storeTabPointPrefab;
	public GameObject cashInButtonPointPrefab;
	public Image attackTapAndHoldPrefab;
	public Image tapAnimPrefab;

	// prefabs that point at UI elements
	public GameObject business1ButtonPointPrefab;
	public GameObject upgrade1ButtonPointPrefab;
	public GameObject powerup1ButtonPointPrefab;
	public GameObject collectCratePointPrefab;
	public GameObject buyIncomePointPrefab;

	// offests for messaging over states
	public Vector3 tapAndHoldMessageOffset;
	public Vector3 firstListItemMessageOffset;
	public Vector3 collectLootMessageOffset;
	public Vector3 collectCrateTapOffset;
	public Vector3 activatePowerupMessageOffset;
	public Vector3 purchaseFirstUpgradeMessageOffset;
	public Vector3 cashInMessageOffset;

	public Vector3 messageDriftUpLeft;
	public Vector3 messageDriftDownLeft;
	public Vector3 messageDriftUpRight;
	public Vector3 messageDriftDownRight;
	public Vector3 messageDriftDown;

	public Transform middleRightAnchor;
	public Transform centerAnchor;
	public Transform topCenterAnchor;

	[System.Serializable]
	public enum TutorialStates
	{
		Init,
		BossAppear,
		HenchmenDrop,

		PromptToAttackFirstBoss,

		PromptToUpgradeTap,
		TapUntilCanUpgradeOrBuyBusiness,

		WaitForBusinessPurchaseAvailable,
		PromptToPurchaseBusiness,

		PromptToAttackBoss2,

		CollectPowerupCrate,
		ActivatePowerup,
		FireRockets,

		PurchaseFirstUpgrade,

		FinishAllAmmo,

		KeepUpgradingBusiness,
		CollectWeaponCrate,

		WaitForCashInEligible,
		PromptToCashIn,
		EndOfTutorialMessage,
		Finished,
	}

	/// <summary>
	/// This is set in Awake. When more than one instance exists, the last one to wake is used.
	/// </summary>
	public static TutorialManager Instance { get; protected set; }

	void Awake()
	{
		TutorialManager.Instance = this;

		// This must run before the first ChangeState. Awake runs before Start, so the call in
		// Start is already bound.
		this.Initialize<TutorialStates>();
	}

	void Start()
	{
		// Init is entered in Start, after Awake has run on the scene objects whose singletons the
		// states use.
		ChangeState(TutorialStates.Init);
	}

	private Core.Model.PowerUp ammoBoost;
	private TutorialMessage activeTutorialMessage;
	private BossSpeechBubble firstTauntBubble;

	private Image tapAndHoldToAttackAnim;


	private enum UpgradeTapPrompts
	{
		None,
		SelectTapUpgradePanel,
		PurchaseTapUpgrade,
	}
	private UpgradeTapPrompts activeTapUpgradePrompt;

	private Core.Model.Business tapBusiness;

	/// <summary>
	/// This goal is passed back and forth with targetUpgradeLevelForTapUntil between
	/// PromptToUpgradeTap and TapUntilCanUpgradeOrBuyBusiness. In practice it is 5 and then 10.
	/// </summary>
	private int targetTapUpgradeLevelForPrompt;
	private int tapUpgradeLevelOnUpgradePromptEnter;

	private int targetUpgradeLevelForTapUntil;

	private enum PurchaseBusinessPrompts
	{
		None,
		SelectBusinessTab,
		PurchaseBusiness,
	}
	private PurchaseBusinessPrompts activePurchaseBusinessPrompt;

	private Core.Model.Business business1;

	private Image promptToAttackBoss2Hand;

	private GameObject collectPowerUpCratePointAnim;

	private PowerupCrate powerupCrate;
	/// <summary>
	/// These next-state fields let the shared crate and power-up states return to whichever state
	/// sent the player there.
	/// </summary>
	private TutorialStates collectCrateNextState;

	private GameObject activatePowerUpTapAnim;
	private TutorialStates activatePowerupNextState;
	private int numberOfActivatedPowerupsOnEnter;

	// -- PurchaseFirstUpgrade
	private enum PurchaseFirstUpgradeMessages
	{
		None,
		PurchaseUpgrade,
		SelectUpgradesTab,
	}
	private PurchaseFirstUpgradeMessages activePurchaseUpgradeMessage;
	private int upgradesPurchasedOnEnter;

	private Image finishAllAmmoTapHoldAnim;

	private enum KeepUpgradingBusinessMessages
	{
		None,
		BuyBusiness,
		SelectBusinessTab,
	}
	private KeepUpgradingBusinessMessages activeKeepUpgradeBusinessMessage;

	private GameObject collectWeaponCratePointAnim;
	private WeaponCrate weaponCrate;

	// game objects for pointers
	private GameObject business1Tap; // gameobject with anim attached to point at the business1 object
	private GameObject tapBusinessPointer; // gameobject with anim attached to point at the actual tap business object

	// there's only one in scope, but i guess you could have more so i allow that here.
	private GameObject upgrade1Tap;
	private Image tapAnimation;

	// cached quick ruess to ui elements
	private BusinessListItem _tapBusinessUiCached;
	private BusinessListItem _business1UiCached;
	private BusinessUpgradeListItem _firstUpgradeInListUiCached;


	//
	// UI ELEMENTS
	// 

	// game objects for pointers
	private GameObject businessPanelPoint; // gameobject with anim pointing to the context menu
	private GameObject upgradesPanelPoint; // gameobject with anim pointing to the context menu
	private GameObject storePanelPoint; // gameobject with anim pointing to the context menu
	private GameObject cashInButtonPoint; // gameobject with anim pointing to cash in

	// these props are set on state machine transitions so that we can define
	// our own behavior

	public bool LimitToOnlyPurchaseBusiness1 { get; protected set; }

	public bool LimitToOnlyPurchaseFirstUpgrade { get; protected set; }

	public bool LimitToOnlyPurchaseTapUpgrade { get; protected set; }

	public bool LimitToOnlyCashIn { get; protected set; }

	public bool SkipPowerupCrateDrops { get; protected set; }

	public bool IsWaitingForLootDrop { get; protected set; }

	public bool LimitToOnlyWeaponCollect { get; protected set; }

	public bool LimitToOnlyCashPurchase { get; protected set; }

	/// <summary>
	/// This forwards to TouchFiringManager, so setting it affects firing everywhere, not only
	/// inside the tutorial.
	/// </summary>
	public bool AreAttacksDisabled
	{
		get { return TouchFiringManager.Instance.AreAttacksDisabled; }
		set { TouchFiringManager.Instance.AreAttacksDisabled = value; }
	}

	public bool IsTutorialOver { get; protected set; }


	private void Init_Enter()
	{
		this.ammoBoost = Core.Model.PowerUpFactory.ByType(Core.Model.PowerUpType.AmmoBooster);
		this.business1 = Core.Model.BusinessFactory.ById("business1");

		// only do the tutorial if the player has not completed it and has not completed
		// any cycles
		if (GameData.HasCompletedTutorial || GameData.CycleNumber > 0)
		{
			ChangeState(TutorialStates.Finished);
			return;
		}

		// else let's get this thing going
		BossManager.Instance.SetBossesVisible(false);
		ChangeState(TutorialStates.BossAppear);
	}


	/// 
	/// BossAppear
	/// 
	private IEnumerator BossAppear_Enter()
	{

		PlayerTrackingManager.Instance.LogEvent("Tutorial_BossAppear");

		// The henchman models are hidden so HenchmenDrop can show them one at a time.
		HenchmanCharacter[] henchmen = BossManager.Instance.GetComponentsInChildren<HenchmanCharacter>();
		foreach (HenchmanCharacter h in henchmen)
		{
			Rendering.Hide(h.bossModelTransform);
		}

		// Attacks stay disabled through the intro and are enabled again in
		// PromptToAttackFirstBoss_Enter.
		AreAttacksDisabled = true;

		// wait a sec before the boss creates
		yield return new WaitForSeconds(0.5f);

		// create the boss
		BossManager.Instance.bossCharacterByBossNumberCreateIfMissing(10);

		// wait a smidge so it has time to appear kind of
		yield return new WaitForSeconds(0.2f);

		// add the speech bubble
		firstTauntBubble = PrefabHelper.AddChild<BossSpeechBubble>(
			BossSpeechBubblePrefab, centerAnchor
		);

		// set the label and start typewriting
		UITextTypeWriter.Animate(
			firstTauntBubble.messageLabel,
			GameConstants.Instance.GetString(
				"tutorialBossTaunt", "You'll never defeat me!\nBWAHAHAHAHA!"
			),
			GameConstants.Instance.GetFloat("tutorialTypewriteTextDelay", 0.125f)
		);

		// wait for the speech bubble to type out
		yield return new WaitForSeconds(
			GameConstants.Instance.GetFloat("tutorialBossTauntHenchmenDelay", 0.75f)
		);

		// switch to next state
		ChangeState(TutorialStates.HenchmenDrop);
	}

	private void BossAppear_Exit()
	{

	}

	private void BossAppear_Update()
	{

	}

	///
	/// HenchmenDrop
	/// 
	private IEnumerator HenchmenDrop_Enter()
	{
		float minTimeBetweenHenchmen = 0.1f;
		float maxTimeBetweenHenchmen = 0.15f;

		// Bosses 1 to 9 drop in here. Boss 10 was already created in BossAppear. With 0.1 to 0.15
		// between drops, this takes about 0.9 to 1.35 before the final wait.
		for (int i = 1; i <= 9; i++)
		{
			BossCharacter boss = BossManager.Instance.bossCharacterByBossNumberCreateIfMissing(i);
			if (boss != null)
			{
				// show the henchman
				Rendering.Show(boss.bossModelTransform, false);

				boss.Appear(true);
				AudioHelper.Play("henchman_created");

				// delay until next appearance
				yield return new WaitForSeconds(
					UnityEngine.Random.Range(
						minTimeBetweenHenchmen,
						maxTimeBetweenHenchmen
					)
				);
			}
		}

		// wait for all the henchmen to drop
		yield return new WaitForSeconds(
			GameConstants.Instance.GetFloat("tutorialBossTimeToDisplayTaunt", 0.75f)
		);

		// switch to next state
		ChangeState(TutorialStates.PromptToAttackFirstBoss);
	}

	private void HenchmenDrop_Exit()
	{
		// remove ourselves
		BossManager.Instance.SetBossesVisible(true);
		// This relies on BossAppear having created the bubble before switching to this state.
		GameObject.Destroy(firstTauntBubble.gameObject);
	}

	private void HenchmenDrop_Update()
	{
	}

	/// 
	/// PromptToAttackFirstBoss
	/// 

	private void PromptToAttackFirstBoss_Enter()
	{
		// can now begin the tutorial
		AreAttacksDisabled = false;

		// Crate drops stay off until Finished_Enter turns them back on.
		SkipPowerupCrateDrops = true;

		// show the tap to attack thing
		tapAndHoldToAttackAnim = showTapAndHold();

		// display copy
		showMessage(
			GameConstants.Instance
						 .GetString("tutorialAttackIntro", "Tap and hold to attack"),
			centerAnchor.position + tapAndHoldMessageOffset,
			messageDriftUpRight
		);

	}

	private void PromptToAttackFirstBoss_Exit()
	{
		PlayerTrackingManager.Instance.LogEvent("Tutorial_AttackedFirstBoss");
		if (tapAndHoldToAttackAnim != null)
		{
			GameObject.Destroy(tapAndHoldToAttackAnim.gameObject);
		}

		hideMessage();
		tapAndHoldToAttackAnim = null;
	}

	private void PromptToAttackFirstBoss_Update()
	{
		if (GameData.HasCompletedTutorial)
			ChangeState(TutorialStates.Finished);
		else if (Core.Model.GameDataQuery.IsOutOfAmmo)
		{
			collectCrateNextState = TutorialStates.ActivatePowerup;
			ChangeState(TutorialStates.CollectPowerupCrate);
		}
		else
		{
			// The same 2-wide window both hides and re-shows the hint. At exactly 2, neither
			// branch runs.
			double difference = TimeHelper.Now - GameData.FightSaveData.TimeLastAttack;

			// if User is firing the inital weapon, hide the animation & hince
			if (GameData.FightSaveData.TotalStaminaSpent > 0 && difference < 2)
			{
				this.hideMessage();
				if (tapAndHoldToAttackAnim != null)
				{
					GameObject.Destroy(tapAndHoldToAttackAnim.gameObject);
					tapAndHoldToAttackAnim = null;
				}
			}

			// after 2 seconds without firing, show the animation / hints again
			if (difference > 2 && tapAndHoldToAttackAnim == null)
			{
				// show the tap to attack thing
				tapAndHoldToAttackAnim = showTapAndHold();

				// display copy
				showMessage(
					GameConstants.Instance
						 .GetString("tutorialAttackIntro", "Tap and hold to attack"),
					centerAnchor.position + tapAndHoldMessageOffset,
					messageDriftUpRight
				);
			}
		}
	}


	/// 
	/// PromptToUpgradeTap
	///
	private void PromptToUpgradeTap_Enter()
	{
		// don't let them purchase anything else after this until they've
		// upgraded the tap stat
		this.LimitToOnlyPurchaseTapUpgrade = true;

		// housekeeping
		tapBusiness = Core.Model.BusinessFactory.TapBusiness;
		// This level is the baseline, so the "keep upgrading" text replaces the first prompt only
		// after at least one purchase during this visit.
		tapUpgradeLevelOnUpgradePromptEnter = tapBusiness.upgradeLevel;

		activeTapUpgradePrompt = UpgradeTapPrompts.None;
	}

	private void PromptToUpgradeTap_Exit()
	{
		this.LimitToOnlyPurchaseTapUpgrade = false;
		PlayerTrackingManager.Instance.LogEvent("Tutorial_UpgradedTap");


		hideTapBusinessPointer();
		hideMessage();
	}

	private void PromptToUpgradeTap_Update()
	{

		if (GameData.HasCompletedTutorial)
			ChangeState(TutorialStates.Finished);

		// player has reached at least target, so bounce
		else if (tapBusiness.upgradeLevel >= targetTapUpgradeLevelForPrompt)
		{
			// special case this to skip to end state
			if (targetTapUpgradeLevelForPrompt == 5)
			{
				targetUpgradeLevelForTapUntil = 10;
				ChangeState(TutorialStates.TapUntilCanUpgradeOrBuyBusiness);
			}
			else if (targetTapUpgradeLevelForPrompt >= 10)
			{
				// bounce!
				ChangeState(TutorialStates.WaitForCashInEligible);
			}
			return;
		}

		// can't afford the target upgrade tap, go back to until
		// but first we have to calculate if they can afford the jump
		// to the new target
		int upgradeLevels = targetTapUpgradeLevelForPrompt - tapBusiness.upgradeLevel;
		double costOfUpgrade = tapBusiness.GetCostForNextXUpgrades(upgradeLevels);

		if (!Core.Model.GameDataQuery.CanAfford(costOfUpgrade))
		{
			targetUpgradeLevelForTapUntil = targetTapUpgradeLevelForPrompt;
			ChangeState(TutorialStates.TapUntilCanUpgradeOrBuyBusiness);
			return;
		}

		// determine which prompt message to show
		bool isBusinessPanelInactive = !PanelManager.Instance
									.IsPanelActive("Businesses");

		if (isBusinessPanelInactive)
		{
			// if not showing select upgrades tab
			if (activeTapUpgradePrompt != UpgradeTapPrompts.SelectTapUpgradePanel)
			{
				hideMessage();
				string message = GameConstants.Instance.GetString(
					"tutorialSelectBusinessTab",
					"Select Tab"
				);
				showMessage(message, centerAnchor.position + purchaseFirstUpgradeMessageOffset, messageDriftDownRight);
				activeTapUpgradePrompt = UpgradeTapPrompts.SelectTapUpgradePanel;
			}
			showBusinessPanelPoint();
		}
		else
		{
			hideBusinessPanelPoint();
			if (activeTapUpgradePrompt != UpgradeTapPrompts.PurchaseTapUpgrade)
			{
				hideMessage();
				showMessage(
					GameConstants.Instance.GetString("tutorialUpgradeTap", "Upgrade cash per tap"),
					middleRightAnchor.position + this.firstListItemMessageOffset,
					this.messageDriftDownRight
				);
				activeTapUpgradePrompt = UpgradeTapPrompts.PurchaseTapUpgrade;
			}

			// update the message depending on how many times upgraded
			if (activeTutorialMessage != null && tapBusiness.upgradeLevel > tapUpgradeLevelOnUpgradePromptEnter)
			{
				activeTutorialMessage.messageLabel.text = GameConstants.Instance.GetString(
					"tutorialKeepUpgradingTap",
					"Keep upgrading to earn more"
				);
			}
		}

		if (PanelManager.Instance.IsPanelActive("Businesses"))
		{
			showTapBusinessPointer();
		}
		else
		{
			hideTapBusinessPointer();
		}

		// make UI scroll to the top
		PanelManager.Instance.GetComponentInChildren<BusinessesPanel>().GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
	}

	/// 
	/// TapUntilCanUpgradeOrBuyBusiness
	///

	private void TapUntilCanUpgradeOrBuyBusiness_Enter()
	{

		// show the tap anim - guessed to use tap to attack because the tap target location is unknown
		// to the player
		AreAttacksDisabled = false;
		showTapAnimation();


		showMessage(
			GameConstants.Instance.GetString("tutorialKeepTapping", "Tap to earn cash"),
			centerAnchor.position + this.tapAndHoldMessageOffset,
			this.messageDriftUpRight
		);

	}

	private void TapUntilCanUpgradeOrBuyBusiness_Exit()
	{
		hideMessage();
		hideTapAnimation();
	}

	private void TapUntilCanUpgradeOrBuyBusiness_Update()
	{
		// don't bother proceeding if a cash in available
		if (GameCycleManager.Instance.IsEligibleToCycle)
			ChangeState(TutorialStates.WaitForCashInEligible);

		// only transition to this is if hasn't been purchased but can afford
		else if (!business1.data.isPurchased && business1.canAffordPurchase)
			ChangeState(TutorialStates.PromptToPurchaseBusiness);

		// if haven't bought the free upgrade, and can afford one, head there
		else if (GameDataManager.Instance.Data.UpgradesPurchasedThisCycle < 1 && Core.Model.GameDataQuery.CountUpgradesCanAfford > 0)
			ChangeState(TutorialStates.PurchaseFirstUpgrade);


		// if tap isn't maxed and can afford upgrade, ugprade the tap
		else if (tapBusiness.upgradeLevel < 10 && tapBusiness.upgradeLevel < targetUpgradeLevelForTapUntil)
		{
			int upgradeLevels = targetUpgradeLevelForTapUntil - tapBusiness.upgradeLevel;
			double costOfUpgrade = tapBusiness.GetCostForNextXUpgrades(upgradeLevels);

			// check the price of the upgrade, if they can afford it,
			// then send them to the upgrade bit
			if (Core.Model.GameDataQuery.CanAfford(costOfUpgrade))
			{
				targetTapUpgradeLevelForPrompt = targetUpgradeLevelForTapUntil;
				ChangeState(TutorialStates.PromptToUpgradeTap);
			}
		}

		// otherwise keep prompting them to tap
		else
		{
			// A touch within the last 2 hides the tap hint. Once 2 have passed, it is recreated,
			// but only when no tap animation exists.
			double tapHintHideDuration = 2.0f;

			double timeSinceLastTouch = TouchFiringManager.Instance.TimeSinceTouch;

			// if user tapped stop showing message
			if (timeSinceLastTouch < tapHintHideDuration)
			{
				hideMessage();
				hideTapAnimation();
			}
			else if (this.tapAnimation == null)
			{
				showTapAnimation();

				showMessage(
					GameConstants.Instance.GetString("tutorialKeepTapping", "Tap to earn cash"),
					centerAnchor.position + this.tapAndHoldMessageOffset,
					messageDriftUpRight
				);
			}
		}
	}


	/// 
	/// PromptToPurchaseBusiness
	/// 
	private void PromptToPurchaseBusiness_Enter()
	{

		// don't let them purchase anything else after this until they've
		// bought the first biz
		this.LimitToOnlyPurchaseBusiness1 = true;

		// Attacks are disabled while buying business1 and enabled again in Exit.
		AreAttacksDisabled = true;

		// reset prompt status
		activePurchaseBusinessPrompt = PurchaseBusinessPrompts.None;

		// mandatory for UI reasons / userlessons
		this.showBusiness1Tap();
	}

	private void PromptToPurchaseBusiness_Exit()
	{
		PlayerTrackingManager.Instance.LogEvent("Tutorial_PurchasedFirstBusiness");
		this.LimitToOnlyPurchaseBusiness1 = false;
		AreAttacksDisabled = false;

		this.hideBusiness1Tap();
		this.hideMessage();
	}

	private void PromptToPurchaseBusiness_Update()
	{
		// if the business was purchased, we're done here
		if (business1.data.isPurchased)
		{
			ChangeState(TutorialStates.TapUntilCanUpgradeOrBuyBusiness);
			return;
		}

		// highlight the businesses tab when the player has enough money
		// to buy the next level
		bool isDowinstreamState = !business1.data.isPurchased && business1.canAffordPurchase;

		bool showBusinessTabPrompt = isDowinstreamState && !PanelManager.Instance.IsPanelActive("Businesses");

		if (showBusinessTabPrompt)
		{
			if (activePurchaseBusinessPrompt != PurchaseBusinessPrompts.SelectBusinessTab)
			{
				this.hideMessage();
				this.showMessage(
					GameConstants.Instance
						 .GetString("tutorialSelectBusinessTab", "Select Businesses Tab"),
						 centerAnchor.position + purchaseFirstUpgradeMessageOffset,
					this.messageDriftDownLeft
				);
				activePurchaseBusinessPrompt = PurchaseBusinessPrompts.SelectBusinessTab;
			}

			this.showBusinessPanelPoint();
		}
		else
		{
			this.hideBusinessPanelPoint();

			if (activePurchaseBusinessPrompt != PurchaseBusinessPrompts.PurchaseBusiness)
			{

				this.hideMessage();
				this.showMessage(
					GameConstants.Instance.GetString("tutorialBuyBusiness", "Start building your empire"),
					middleRightAnchor.position + this.firstListItemMessageOffset,
					this.messageDriftDownRight
				);

				activePurchaseBusinessPrompt = PurchaseBusinessPrompts.PurchaseBusiness;
			}
		}
	}


	/// 
	/// PromptToAttackBoss2
	/// 

	private void PromptToAttackBoss2_Enter()
	{
		// i guess we can keep showing this until the boss dies?
		this.promptToAttackBoss2Hand = this.showTapAndHold();

		// shown this until they kill the boss or run out of ammo
		this.showMessage(
			GameConstants.Instance
						 .GetString("tutorialAttackHenchman", "Finish skinny vinny!"),
			centerAnchor.position + tapAndHoldMessageOffset,
			messageDriftUpRight
		);
	}

	private void PromptToAttackBoss2_Exit()
	{
		PlayerTrackingManager.Instance.LogEvent("Tutorial_KilledSkinnyVinny");
		if (this.promptToAttackBoss2Hand != null)
		{
			GameObject.DestroyImmediate(this.promptToAttackBoss2Hand.gameObject);
			this.promptToAttackBoss2Hand = null;
		}
		this.hideMessage();
	}

	private void PromptToAttackBoss2_Update()
	{
		if (GameData.FightSaveData.TotalBossesKilled > 0)
		{
			// create if needed (have to do it twice here because the powerup crate logic
			// is dependent on how far the player is in the tutorial)
			bool isDoingAmmoCrateTutorial = ammoBoost.data.totalTimesActivated <= 0
											&& ammoBoost.data.quantity == 0
											&& this.findPowerupCrate(Core.Model.PowerUpType.AmmoBooster) == null;

			if (isDoingAmmoCrateTutorial)
			{
				DropManager.Instance.DropPowerupCrateByType(DropManager.DropType.PowerUpAmmoBoost);
			}

			collectCrateNextState = TutorialStates.ActivatePowerup;
			ChangeState(TutorialStates.CollectPowerupCrate);
		}
		else
		{

			double difference = TimeHelper.Now - GameData.FightSaveData.TimeLastAttack;

			// if user is firing the inital weapon, hide the animation & hince
			if (GameData.FightSaveData.TotalStaminaSpent > 0 && difference < 2)
			{
				this.hideMessage();
				if (this.promptToAttackBoss2Hand != null)
				{
					GameObject.Destroy(this.promptToAttackBoss2Hand.gameObject);
					this.promptToAttackBoss2Hand = null;
				}
			}

			if (difference > 2 && this.promptToAttackBoss2Hand == null)
			{
				this.promptToAttackBoss2Hand = this.showTapAndHold();
				if (activeTutorialMessage == null)
				{
					// shown this until they kill the boss or run out of ammo
					this.showMessage(
						GameConstants.Instance
							 .GetString("tutorialAttackHenchman", "Finish skinny vinny!"),
						centerAnchor.position + this.tapAndHoldMessageOffset,
						messageDriftUpRight
					);
				}
			}
		}
	}


	/// 
	/// CollectPowerupCrate
	/// 

	private void CollectPowerupCrate_Enter()
	{
		// ensure we have our references before we can proceed
		this.ammoBoost = Core.Model.PowerUpFactory.ByType(Core.Model.PowerUpType.AmmoBooster);
		// When no ammo-boost crate is found, no pointer or message is made, and Update leaves on
		// its first frame.
		this.powerupCrate = this.findPowerupCrate(Core.Model.PowerUpType.AmmoBooster);

		if (this.powerupCrate != null)
		{
			collectPowerUpCratePointAnim = PrefabHelper.AddChildGameObject(this.collectCratePointPrefab,
					this.powerupCrate.transform);
			collectPowerUpCratePointAnim.name = "TapAnim " + "CollectPowerupCrate";

			// add copy
			this.showMessage(
				GameConstants.Instance
						 .GetString("tutorialOpenCrate", "Collect your Loot!"),
				centerAnchor.position + this.collectLootMessageOffset,
				Vector3.zero
			);
		}
	}

	private void CollectPowerupCrate_Exit()
	{
		PlayerTrackingManager.Instance.LogEvent("Tutorial_CrateCollected");
		if (collectPowerUpCratePointAnim != null)
		{
			GameObject.Destroy(collectPowerUpCratePointAnim.gameObject);
		}
		this.hideMessage();
		collectPowerUpCratePointAnim = null;
	}

	private void CollectPowerupCrate_Update()
	{
		// Leave once the boost is running or no ammo-boost crate remains on screen. Any path
		// through here then makes ActivatePowerup continue to FireRockets, whatever it was set to
		// before.
		if (ammoBoost.IsActivated || this.findPowerupCrate(Core.Model.PowerUpType.AmmoBooster) == null)
		{
			activatePowerupNextState = TutorialStates.FireRockets;
			ChangeState(collectCrateNextState);
		}
	}

	/// 
	/// ActivatePowerup
	/// 

	private void ActivatePowerup_Enter()
	{
		// This skips straight ahead if the boost is already active, or if the next state is
		// FireRockets and a boost has been activated before. Otherwise it records the activation
		// count, so Update can spot a new activation.
		if (ammoBoost.IsActivated || (activatePowerupNextState == TutorialStates.FireRockets && ammoBoost.data.totalTimesActivated > 0))
		{
			ChangeState(activatePowerupNextState);
		}
		else
		{
			numberOfActivatedPowerupsOnEnter = ammoBoost.data.totalTimesActivated;
		}
	}

	private void ActivatePowerup_Exit()
	{
		PlayerTrackingManager.Instance.LogEvent("Tutorial_PowerupActivated");
		if (activatePowerUpTapAnim != null)
			GameObject.Destroy(activatePowerUpTapAnim);

		hideMessage();
		activatePowerUpTapAnim = null;
	}

	private void ActivatePowerup_Update()
	{
		// Progress when the boost is active, or when the activation count has risen above the
		// count taken on enter.
		if (ammoBoost.IsActivated || ammoBoost.data.totalTimesActivated > numberOfActivatedPowerupsOnEnter)
		{
			ChangeState(activatePowerupNextState);
		}
		else
		{
			// it's surprising to me this doesn't fire off a single message so we can add this
			// to the animation controllers on intial load, instead we have to just add on
			// each update until the element exists
			PowerUpButton ammoBoosterButtonUi = PowerupsHUD.Instance.findUiForPowerUp(Core.Model.PowerUpType.AmmoBooster);

			// The power-up button may appear after this state starts, so this polls every frame
			// until the button exists and is in position. The pointer is created once, on the
			// button's parent, at the prefab's anchored position.
			if (ammoBoosterButtonUi != null && ammoBoosterButtonUi.isInPosition && activatePowerUpTapAnim == null)
			{
				{
					activatePowerUpTapAnim = PrefabHelper.AddChildGameObject(this.powerup1ButtonPointPrefab,
					ammoBoosterButtonUi.transform.parent);

					activatePowerUpTapAnim.GetComponent<RectTransform>().anchoredPosition = this.powerup1ButtonPointPrefab.GetComponent<RectTransform>().anchoredPosition;

					activatePowerUpTapAnim.gameObject.name = "TapAnim " + "ActivatePowerup";
				}
			}

			if (ammoBoosterButtonUi != null && ammoBoosterButtonUi.isInPosition && (activeTutorialMessage == null))
			{

				// i want this to drift a little higher up
				showMessage(
					GameConstants.Instance.
								 GetString("tutorialActivateRockets", "Activate power-up!"),
					ammoBoosterButtonUi.transform.position + this.activatePowerupMessageOffset,
					this.messageDriftUpLeft
				);
			}
		}
	}


	/// 
	/// FireRockets
	/// 

	private void FireRockets_Enter()
	{

	}

	private void FireRockets_Exit()
	{
		PlayerTrackingManager.Instance.LogEvent("Tutorial_RocketsFired");

		if (tapAndHoldToAttackAnim != null)
		{
			GameObject.Destroy(tapAndHoldToAttackAnim.gameObject);
		}
		this.hideMessage();
		activatePowerUpTapAnim = null;
	}

	private void FireRockets_Update()
	{
		// The boost has been used at least once and has run out, so the tap upgrade lesson starts
		// with a first target of level 5.
		if (ammoBoost.data.totalTimesActivated > 0 && !ammoBoost.IsActivated)
		{
			targetTapUpgradeLevelForPrompt = 5;
			ChangeState(TutorialStates.PromptToUpgradeTap);
		}
		else
		{
			double difference = TimeHelper.Now - GameData.FightSaveData.TimeLastAttack;

			// if User is firing the inital weapon, hide the animation & hince
			if (GameData.FightSaveData.TotalStaminaSpent > 0 && difference < 2)
			{
				this.hideMessage();
				if (tapAndHoldToAttackAnim != null)
				{
					GameObject.Destroy(tapAndHoldToAttackAnim.gameObject);
					tapAndHoldToAttackAnim = null;
				}
			}

			// after 2 seconds without firing, show the animation / hints again
			if (difference > 2 && tapAndHoldToAttackAnim == null)
			{
				// show the tap to attack thing
				tapAndHoldToAttackAnim = showTapAndHold();

				// display copy
				showMessage(
					GameConstants.Instance
						 .GetString("tutorialFireRockets", "Fire the rockets!"),
					centerAnchor.position + tapAndHoldMessageOffset,
					messageDriftUpRight
				);
			}
		}
	}

	/// 
	/// PurchaseFirstUpgrade
	/// 

	private void PurchaseFirstUpgrade_Enter()
	{
		// don't let them purchase anything else after this until they've
		// bought first upgrade
		this.LimitToOnlyPurchaseFirstUpgrade = true;
		// This is the baseline for Update. Any purchase that raises the count past it ends this
		// state.
		upgradesPurchasedOnEnter = Core.Model.GameDataQuery.Data.UpgradesPurchasedThisCycle;

		activePurchaseUpgradeMessage = PurchaseFirstUpgradeMessages.None;

		// mandatory for UI reasons / userlessons
		this.showUpgrade1Tap();

		// if they don't have enough cash for the first upgrade for some reason,
		// give them enough cash
		if (!Core.Model.GameDataQuery.CanAfford(Core.Model.GameDataQuery.LowestUpgradeCost))
			Core.Model.GameDataQuery.Data.IncrementCash(Core.Model.GameDataQuery.LowestUpgradeCost - Core.Model.GameDataQuery.CashBalance);

	}

	private void PurchaseFirstUpgrade_Exit()
	{
		PlayerTrackingManager.Instance.LogEvent("Tutorial_FirstUpgrade");
		this.LimitToOnlyPurchaseFirstUpgrade = false;

		this.hideUpgrade1Tap();
		this.hideMessage();
		this.hideUpgradesPanelPoint();
	}

	private void PurchaseFirstUpgrade_Update()
	{
		Core.Model.GameData data = GameDataManager.Instance.Data;

		// must be purchases
		if (data.UpgradesPurchasedThisCycle > upgradesPurchasedOnEnter)
		{
			ChangeState(TutorialStates.FinishAllAmmo);
		}

		// force them to the upgrades panel
		else if (!PanelManager.Instance.IsPanelActive("Upgrades"))
		{
			if (activePurchaseUpgradeMessage != PurchaseFirstUpgradeMessages.SelectUpgradesTab)
			{
				// showMessage removes the previous message itself, so switching between the two
				// prompts needs no separate hide.
				this.showMessage(
					GameConstants.Instance.GetString("tutorialSelectUpgradesTab", "Select Upgrade Tab"),
					centerAnchor.position + this.purchaseFirstUpgradeMessageOffset,
					this.messageDriftDownLeft
				);
				activePurchaseUpgradeMessage = PurchaseFirstUpgradeMessages.SelectUpgradesTab;
			}

			this.showUpgradesPanelPoint();
		}
		else
		{
			if (activePurchaseUpgradeMessage != PurchaseFirstUpgradeMessages.PurchaseUpgrade)
			{
				this.showMessage(
					GameConstants.Instance
						 .GetString("tutorialBuyFirstUpgrade", "Purchase more ammo!"),
					middleRightAnchor.position + this.firstListItemMessageOffset,
					this.messageDriftDownRight
				);

				activePurchaseUpgradeMessage = PurchaseFirstUpgradeMessages.PurchaseUpgrade;
			}

			this.hideUpgradesPanelPoint();
		}
	}



	/// 
	/// FinishAllAmmo
	/// 

	private void FinishAllAmmo_Enter()
	{
		// i guess we can keep showing this until the boss dies?
		this.finishAllAmmoTapHoldAnim = this.showTapAndHold();

		// shown this until they kill the boss or run out of ammo
		this.showMessage(
			GameConstants.Instance.GetString("tutorialFinishAmmo", "Keep attacking!"),
			centerAnchor.position + this.tapAndHoldMessageOffset,
			messageDriftUpRight
		);
	}

	private void FinishAllAmmo_Exit()
	{
		if (finishAllAmmoTapHoldAnim != null)
		{
			GameObject.DestroyImmediate(finishAllAmmoTapHoldAnim.gameObject);
			finishAllAmmoTapHoldAnim = null;
		}
		this.hideMessage();
	}

	private void FinishAllAmmo_Update()
	{
		// Cash-in eligibility is checked before ammo, so a player who can level up is sent there
		// even with ammo left.
		if (GameCycleManager.Instance.IsEligibleToCycle)
		{
			ChangeState(TutorialStates.PromptToCashIn);
		}
		else if (GameDataManager.Instance.Data.FightSaveData.StaminaBalance <= 0)
		{
			ChangeState(TutorialStates.WaitForCashInEligible);
		}
		else
		{
			double difference = TimeHelper.Now - GameData.FightSaveData.TimeLastAttack;

			// if User is firing the inital weapon, hide the animation & hince
			if (GameData.FightSaveData.TotalStaminaSpent > 0 && difference < 2)
			{
				this.hideMessage();
				if (finishAllAmmoTapHoldAnim != null)
				{
					GameObject.Destroy(finishAllAmmoTapHoldAnim.gameObject);
					finishAllAmmoTapHoldAnim = null;
				}
			}

			if (difference > 2 && finishAllAmmoTapHoldAnim == null)
			{
				finishAllAmmoTapHoldAnim = this.showTapAndHold();
				if (activeTutorialMessage == null)
				{
					showMessage(
						GameConstants.Instance
							 .GetString("tutorialFinishAmmo", "Keep attacking!"),
						centerAnchor.position + this.tapAndHoldMessageOffset,
						messageDriftUpRight
					);
				}
			}
		}
	}

	/// 
	/// WaitForCashInEligible
	/// 
	/// this state is used to just hold the player while they're killing boss 10
	/// - mostly because other parts of the game are hung up on killing the first boss
	/// and this allows us to just sit and watch until they've killed 10 and are ready
	/// to cash in - other states should always bounce here on failure
	/// 

	private void WaitForCashInEligible_Update()
	{
		if (GameData.CycleNumber > 0)
			ChangeState(TutorialStates.Finished);
		else if (GameCycleManager.Instance.IsEligibleToCycle)
		{
			ChangeState(TutorialStates.PromptToCashIn);
		}
		// wait a bit in this state and for the player to stop firing before
		// sending them anywhere else
		else if (timeInCurrentState >= 1.5f && TouchFiringManager.Instance.TimeSinceLastFired > 2)
		{
			PowerUpButton ammoBoosterButtonUi = PowerupsHUD.Instance.findUiForPowerUp(Core.Model.PowerUpType.AmmoBooster);

			if (!PowerUpManager.Instance.IsAnyPowerUpActive && ammoBoosterButtonUi != null && ammoBoosterButtonUi.isInPosition)
			{
				// With WaitForCashInEligible as the next state, ActivatePowerup skips ahead only
				// when the boost is already active.
				activatePowerupNextState = TutorialStates.WaitForCashInEligible;
				this.ChangeState(TutorialStates.ActivatePowerup);
			}

			// if the first business hasn't yet been purchased and can be purchased, do
			// the purchase tutorial
			else if (!business1.data.isPurchased && business1.canAffordPurchase)
				ChangeState(TutorialStates.PromptToPurchaseBusiness);

			// if the first business has been purchased and can be upgraded, upgrade it
			else if (business1.data.isPurchased && business1.canAffordUpgrade)
				ChangeState(TutorialStates.KeepUpgradingBusiness);

			// if they have more ammo, keep firing that off
			else if (Core.Model.GameDataQuery.HasAmmo)
				ChangeState(TutorialStates.FinishAllAmmo);

			// if they've already spent their free purchase, and can afford a single upgrade
			// buy one
			else if (Core.Model.GameDataQuery.Data.UpgradesPurchasedThisCycle < 2 && Core.Model.GameDataQuery.CanAfford(Core.Model.GameDataQuery.LowestUpgradeCost))
				ChangeState(TutorialStates.PurchaseFirstUpgrade);

			// yikes - they could be on this state for a while, but what else to do?
			else if (this.findPowerupCrate(Core.Model.PowerUpType.AmmoBooster) != null)
			{
				// The crate state returns here after collection instead of going to
				// ActivatePowerup.
				collectCrateNextState = TutorialStates.WaitForCashInEligible;
				ChangeState(TutorialStates.CollectPowerupCrate);
			}
			else
			{
				ChangeState(TutorialStates.TapUntilCanUpgradeOrBuyBusiness);
			}
		}
	}

	/// 
	/// PromptToCashIn
	/// 

	private void PromptToCashIn_Enter()
	{
		LimitToOnlyCashIn = true;

		// if there is a crate on screen for us to collect, send them to that instead
		// much more fun tbh
		WeaponCrate foundWeaponCrate = GameObjectUtil.GetLastComponentInChildren<WeaponCrate>(TaggedObjects.DropCrateRoot.gameObject);

		// awkward - maybe a better way?
		if (foundWeaponCrate != null)
		{
			this.ChangeState(TutorialStates.CollectWeaponCrate);
		}

	}

	private void PromptToCashIn_Exit()
	{
		PlayerTrackingManager.Instance.LogEvent("Tutorial_LevelUp");
		this.LimitToOnlyCashIn = false;
		this.hideCashInPoint();
		this.hideMessage();
	}


	private void PromptToCashIn_Update()
	{
		// typically used when a popup if on the way etc
		bool isDuckingLevelUp = DialogManager.Instance.LastActiveDialog != null;

		// skip the rest of the tutorial if they did a cash in by accident,
		// or already finished
		if (CashInAnimation.IsPlaying || GameData.CycleNumber > 0)
		{
			ChangeState(TutorialStates.EndOfTutorialMessage);
		}

		// if not eligible for cycling send them back
		else if (!GameCycleManager.Instance.IsEligibleToCycle)
		{
			this.ChangeState(TutorialStates.WaitForCashInEligible);
		}
		else if (isDuckingLevelUp)
		{
			// hide if popup occured
			this.hideMessage();
			this.hideCashInPoint();
		}
		else
		{
			// mkae sure this is visiblie
			this.showCashInPoint();

			// The message is created only when none exists, because it is hidden while a dialog is
			// up.
			if (activeTutorialMessage == null)
				showMessage(
					GameConstants.Instance.GetString("tutorialCashIn", "Level Up to collect your weapons and get stronger!"),
					centerAnchor.position + this.cashInMessageOffset,
					this.messageDriftDownRight
				);
		}
	}

	/// 
	/// KeepUpgradingBusiness
	/// 

	private void KeepUpgradingBusiness_Enter()
	{
		if (GameCycleManager.Instance.IsEligibleToCycle)
		{
			ChangeState(TutorialStates.PromptToCashIn);
		}

		// this can happen if someone has buggy state, might cause looped state change
		// errors under different circumstances
		else if (!business1.canAffordUpgrade)
		{
			ChangeState(TutorialStates.WaitForCashInEligible);
		}
		else
		{
			activeKeepUpgradeBusinessMessage = KeepUpgradingBusinessMessages.None;

			// add the the button pointer
			this.showBusiness1Tap();
		}
	}

	private void KeepUpgradingBusiness_Exit()
	{

		activeKeepUpgradeBusinessMessage = KeepUpgradingBusinessMessages.None;

		this.hideBusiness1Tap();

		this.hideBusinessPanelPoint();

		this.hideMessage();
	}

	private void KeepUpgradingBusiness_Update()
	{
		if (GameCycleManager.Instance.IsEligibleToCycle)
		{
			ChangeState(TutorialStates.PromptToCashIn);
		}
		// typically - this can happen if someone has buggy state / time things weird
		// might cause looped state change errors under different circumstances
		else if (!business1.canAffordUpgrade)
		{
			ChangeState(TutorialStates.WaitForCashInEligible);
		}
		else if (PanelManager.Instance.IsPanelActive("Businesses") == false)
		{
			if (activeKeepUpgradeBusinessMessage != KeepUpgradingBusinessMessages.SelectBusinessTab)
			{
				this.showMessage(
					GameConstants.Instance.GetString("tutorialSelectBusinessTab", "Select Businesses Tab"),
					centerAnchor.position + this.purchaseFirstUpgradeMessageOffset,
					this.messageDriftDownLeft
				);

				activeKeepUpgradeBusinessMessage = KeepUpgradingBusinessMessages.SelectBusinessTab;
			}

			this.showBusinessPanelPoint();
		}
		else
		{
			if (activeKeepUpgradeBusinessMessage != KeepUpgradingBusinessMessages.BuyBusiness)
			{

				this.showMessage(
					GameConstants.Instance.GetString("tutorialKeepUpgradingBusiness1", "Keep upgrading {name} to earn faster").Replace("{name}", business1.config.name),
					middleRightAnchor.position + this.firstListItemMessageOffset,
					this.messageDriftDownRight
				);

				activeKeepUpgradeBusinessMessage = KeepUpgradingBusinessMessages.BuyBusiness;
			}

			this.hideBusinessPanelPoint();
		}
	}

	/// 
	/// CollectWeaponCrate
	/// 

	private void CollectWeaponCrate_Enter()
	{

		this.LimitToOnlyWeaponCollect = true;

		// ensure we have our references before we can proceed
		weaponCrate = GameObjectUtil.GetLastComponentInChildren<WeaponCrate>(TaggedObjects.DropCrateRoot.gameObject);


		if (weaponCrate != null)
		{
			this.collectWeaponCratePointAnim = PrefabHelper.AddChildGameObject(this.collectCratePointPrefab,
					weaponCrate.transform);
			this.collectWeaponCratePointAnim.name = "TapAnim " + "CollectWeaponCrate";

			// add copy
			this.showMessage(
				GameConstants.Instance
						 .GetString("tutorialCollectWeaponCrate", "Collect your Loot!"),
						 centerAnchor.position + collectLootMessageOffset,
				Vector3.zero
			);
		}
	}


	private void CollectWeaponCrate_Exit()
	{
		if (collectWeaponCratePointAnim != null)
		{
			GameObject.Destroy(collectWeaponCratePointAnim.gameObject);
		}
		this.hideMessage();
		collectWeaponCratePointAnim = null;
		this.LimitToOnlyWeaponCollect = false;
	}

	private void CollectWeaponCrate_Update()
	{
		// check to see if it's still there in case of mistimings
		weaponCrate = GameObjectUtil.GetLastComponentInChildren<WeaponCrate>(TaggedObjects.DropCrateRoot.gameObject);

		if (weaponCrate == null)
		{
			this.ChangeState(TutorialStates.WaitForCashInEligible);
		}
		else if (weaponCrate.transform.childCount == 0)
		{
			collectWeaponCratePointAnim = PrefabHelper.AddChildGameObject(this.collectCratePointPrefab,
					weaponCrate.transform);
			collectWeaponCratePointAnim.gameObject.name = "TapAnim " + "CollectWeaponCrate";
		}
	}

	/// 
	/// EndOfTutorialMessage
	/// 

	private IEnumerator EndOfTutorialMessage_Enter()
	{
		// freeze the gameplay
		this.AreAttacksDisabled = true;

		// wait until cash in has completed
		CashInAnimation cashInAnim = PrefabReference.GetReference<CashInAnimation>("Animation/CashInAnimation");
		// The wait is the cash-in animation's full length, taken from the prefab reference's
		// before-fade and after-fade times.
		yield return new WaitForSeconds(cashInAnim.TimeBeforeFade + cashInAnim.TimeAfterFade);

		// show third boss and make them say a thing
		BossSpeechBubble bubble = PrefabHelper.AddChild<BossSpeechBubble>(
			BossSpeechBubblePrefab, centerAnchor
		);

		// set the label and start typewriting
		var effect = UITextTypeWriter.Animate(
			bubble.messageLabel,
			GameConstants.Instance.GetString(
				"tutorialFinalBossTaunt", "BRING IT ON!"
			),
			GameConstants.Instance.GetFloat("tutorialTypewriteTextDelay", 0.125f)
		);
		// The bubble removes itself 1.5 after typing finishes. Nothing else keeps a reference to
		// it.
		effect.OnTypewriteFinished =
		delegate
		{
			bubble.gameObject.AddComponent<DestroyAfterDelay>().delay = 1.5f;
		};

		yield return new WaitForSeconds(
			GameConstants.Instance.GetFloat("tutorialFinalBossTauntNextMessageDelay", 2f)
		);

		// unfreeze the gameplay
		this.AreAttacksDisabled = false;

		this.showMessage(
			GameConstants.Instance
						 .GetString("tutorialStartedOverMessage", "Started over but stronger!  Kill Skinny Vinny."),
			centerAnchor.position,
			messageDriftDown
		);

		// hide the message after a delay, which will send us to finished
		CoroutineManager.DoLater(delegate
		{
			hideMessage();

			ChangeState(TutorialStates.Finished);
		}, GameConstants.Instance.GetFloat("tutorialFinalMessageDisplayTime", 4.5f));
	}

	/// 
	/// Finished
	/// 

	private void Finished_Enter()
	{
		// only track the finish once
		if (Persistence.GetBool("Tutorial_Finished_Tracked", false) != true)
		{
			PlayerTrackingManager.Instance.LogEvent("Tutorial_Finished");
			Persistence.SetBool("Tutorial_Finished_Tracked", true);
		}

		// turn off popup limitations
		this.IsTutorialOver = true;

		// allow powerup crate drops again
		SkipPowerupCrateDrops = false;

		LimitToOnlyCashIn = false;
		LimitToOnlyWeaponCollect = false;
		LimitToOnlyPurchaseBusiness1 = false;
		LimitToOnlyPurchaseFirstUpgrade = false;
		LimitToOnlyCashPurchase = false;

		// flip this so it doesn't happen again
		GameData.HasCompletedTutorial = true;

		// all done?
		BossManager.Instance.SetBossesVisible(true);

		// make sure this is set
		AreAttacksDisabled = false;
	}

	/// <summary>
	/// Only one tutorial message exists at a time, and each call replaces the previous one. A null
	/// drift falls back to the prefab's driftDelta. Vector3.zero is not null, so passing it skips
	/// that default.
	/// </summary>
	private TutorialMessage showMessage(string message, Vector3 position, Vector3? drift = null)
	{
		hideMessage();

		// default to drift down
		if (drift == null)
			drift = this.TutorialMessagePrefab.driftDelta;

		TutorialMessage tutorialMessage =
			PrefabHelper.AddChild<TutorialMessage>(TutorialMessagePrefab, this.transform);

		tutorialMessage.ShowAtPosition(position, drift.Value);

		tutorialMessage.messageLabel.text = message;

		activeTutorialMessage = tutorialMessage;

		// return the component
		return tutorialMessage;
	}

	private void hideMessage()
	{
		// The message is destroyed and the field cleared only when both the component and its game
		// object are still present.
		if (activeTutorialMessage != null && activeTutorialMessage.gameObject != null)
		{
			GameObject.Destroy(activeTutorialMessage.gameObject);
			activeTutorialMessage = null;
		}
	}

	private GameObject showBusiness1Tap()
	{
		if (business1Tap == null)
		{
			// business1Ui is always the row at child index 1 of the BusinessesList, so the first
			// business row must come right after the tap business row.
			business1Tap = PrefabHelper.AddChildGameObject(this.business1ButtonPointPrefab,
					business1Ui.transform);

			// The pointer is placed at the prefab's authored anchored position relative to its new
			// parent.
			business1Tap.GetComponent<RectTransform>().anchoredPosition = this.business1ButtonPointPrefab.GetComponent<RectTransform>().anchoredPosition;


			business1Tap.gameObject.name = "Business1ButtonPoint";
		}

		return business1Tap;
	}



	private void hideBusiness1Tap()
	{
		if (business1Tap != null)
			GameObject.DestroyImmediate(business1Tap);

		business1Tap = null;
	}

	private GameObject showTapBusinessPointer()
	{
		if (tapBusinessPointer == null)
		{
			tapBusinessPointer = PrefabHelper.AddChildGameObject(this.business1ButtonPointPrefab,
					tapBusinessUi.transform);

			tapBusinessPointer.GetComponent<RectTransform>().anchoredPosition = this.business1ButtonPointPrefab.GetComponent<RectTransform>().anchoredPosition;


			tapBusinessPointer.gameObject.name = "TapBusinessButtonPoint";
		}

		return tapBusinessPointer;
	}

	private void hideTapBusinessPointer()
	{
		if (tapBusinessPointer != null)
			GameObject.DestroyImmediate(tapBusinessPointer);

		tapBusinessPointer = null;
	}

	private GameObject showUpgrade1Tap()
	{
		if (upgrade1Tap == null)
		{
			upgrade1Tap = PrefabHelper.AddChildGameObject(this.upgrade1ButtonPointPrefab,
					firstUpgradeInListUi.transform);

			upgrade1Tap.GetComponent<RectTransform>().anchoredPosition = this.upgrade1ButtonPointPrefab.GetComponent<RectTransform>().anchoredPosition;

			upgrade1Tap.gameObject.name = "Upgrade1ButtonPoint";
		}

		return upgrade1Tap;
	}



	private void hideUpgrade1Tap()
	{
		if (upgrade1Tap != null)
			GameObject.DestroyImmediate(upgrade1Tap);

		upgrade1Tap = null;
	}

	/// 
	/// Animation Helpers
	/// 
	private Image showTapAndHold()
	{
		// show the tap to attack thing
		return PrefabHelper.AddChild<Image>(
			attackTapAndHoldPrefab, this.transform
		);
	}

	private Image showTapAnimation()
	{
		// show the tap animation
		tapAnimation = PrefabHelper.AddChild<Image>(
			tapAnimPrefab, centerAnchor
		);

		return tapAnimation;
	}

	private void hideTapAnimation()
	{
		if (tapAnimation != null)
		{
			GameObject.Destroy(tapAnimation.gameObject);
		}
	}

	// cached properties
	private Core.Model.GameData GameData { get { return GameDataManager.Instance.Data; } }

	// gotta know what list item we're using, but for whatever reason can't just
	// use a tag
	private BusinessListItem tapBusinessUi
	{
		get
		{
			if (_tapBusinessUiCached == null)
				_tapBusinessUiCached = PanelManager.Instance.GetComponentInChildren<BusinessesList>().GetComponentInChildren<BusinessListItem>();

			return _tapBusinessUiCached;
		}
	}

	private BusinessListItem business1Ui
	{
		get
		{
			if (_business1UiCached == null)
				_business1UiCached = PanelManager.Instance.GetComponentInChildren<BusinessesList>().transform.GetChild(1).GetComponent<BusinessListItem>();

			return _business1UiCached;
		}
	}

	private BusinessUpgradeListItem firstUpgradeInListUi
	{
		get
		{
			if (_firstUpgradeInListUiCached == null)
				_firstUpgradeInListUiCached = PanelManager.Instance.GetComponentInChildren<UpgradesPanel>().GetComponentInChildren<BusinessUpgradeListItem>();

			return _firstUpgradeInListUiCached;
		}
	}


	// couldn't find an easy way to do this in the gameobject hierarchy context so
	// did it in straight up c#
	private PowerupCrate findPowerupCrate(Core.Model.PowerUpType powerUpType)
	{
		// always returns, but could contain an empty array
		PowerupCrate[] cratesInTree = TaggedObjects.DropCrateRoot.GetComponentsInChildren<PowerupCrate>();
		PowerupCrate foundPowerupCrate = null;

		foreach (PowerupCrate crate in cratesInTree)
		{
			if (crate.DropType == DropManager.DropType.PowerUpAmmoBoost)
				foundPowerupCrate = crate;
		}

		// returns either
		return foundPowerupCrate;
	}

	private void showBusinessPanelPoint()
	{
		if (businessPanelPoint == null)
		{
			businessPanelPoint = PrefabHelper.AddChildGameObject(
				this.businessTabPointPrefab, NavButtons.Instance.transform
			);

			businessPanelPoint.GetComponent<RectTransform>().anchoredPosition = this.businessTabPointPrefab.GetComponent<RectTransform>().anchoredPosition;
		}
	}

	private void hideBusinessPanelPoint()
	{
		if (businessPanelPoint != null)
		{
			GameObject.DestroyImmediate(businessPanelPoint);
			businessPanelPoint = null;
		}
	}

	private void showUpgradesPanelPoint()
	{
		if (upgradesPanelPoint == null)
		{
			upgradesPanelPoint = PrefabHelper.AddChildGameObject(
				this.upgradesTabPointPrefab, NavButtons.Instance.transform
			);

			upgradesPanelPoint.GetComponent<RectTransform>().anchoredPosition = this.upgradesTabPointPrefab.GetComponent<RectTransform>().anchoredPosition;
		}
	}

	private void hideUpgradesPanelPoint()
	{
		if (upgradesPanelPoint != null)
		{
			GameObject.DestroyImmediate(upgradesPanelPoint);
			upgradesPanelPoint = null;
		}
	}

	private void showStorePanelPoint()
	{
		if (storePanelPoint == null)
		{
			storePanelPoint = PrefabHelper.AddChildGameObject(
				this.storeTabPointPrefab, NavButtons.Instance.transform
			);

			storePanelPoint.GetComponent<RectTransform>().anchoredPosition = this.storeTabPointPrefab.GetComponent<RectTransform>().anchoredPosition;
		}
	}

	private void hideStorePanelPoint()
	{
		if (storePanelPoint != null)
		{
			GameObject.DestroyImmediate(storePanelPoint);
			storePanelPoint = null;
		}
	}

	/// 
	/// Cash In
	/// 

	private void showCashInPoint()
	{
		if (cashInButtonPoint == null)
		{
			cashInButtonPoint = PrefabHelper.AddChildGameObject(
				this.cashInButtonPointPrefab, CashInButtonUI.Instance.transform
			);
		}
	}

	private void hideCashInPoint()
	{
		if (cashInButtonPoint != null)
		{
			GameObject.DestroyImmediate(cashInButtonPoint);
			cashInButtonPoint = null;
		}
	}


	private bool isDestroying;
	void OnDestroy()
	{
		isDestroying = true;
	}

	void OnDisable()
	{
		if (isDestroying) return;

		// The cached rows are cleared so they are looked up again when the component is enabled.
		this._business1UiCached = null;
		this._tapBusinessUiCached = null;
		this._firstUpgradeInListUiCached = null;

		hideBusiness1Tap();

		this.hideBusinessPanelPoint();
		this.hideUpgradesPanelPoint();
		this.hideCashInPoint();
		this.hideMessage();
		this.hideTapBusinessPointer();
		this.hideStorePanelPoint();

		this.AreAttacksDisabled = false;
		this.LimitToOnlyCashIn = false;
		this.LimitToOnlyPurchaseBusiness1 = false;
		this.LimitToOnlyPurchaseFirstUpgrade = false;
		this.LimitToOnlyCashPurchase = false;


		if (tapAndHoldToAttackAnim != null)
		{
			GameObject.Destroy(tapAndHoldToAttackAnim.gameObject);
			tapAndHoldToAttackAnim = null;
		}


		// just in case this is on
		if (BossManager.Instance != null)
			BossManager.Instance.SetBossesVisible(true);
	}
}
