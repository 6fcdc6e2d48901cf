/*
 * Runs the fight screen's attacks and its boss roster as a single shared component. Taps come in
 * through FireFromRandomPosition, FireBulletFrom or PunchFromPosition. These spend ammo, roll
 * damage, take bullets from pools, aim them at the current boss and pay cash straight into the
 * save data, and OnBulletHit later applies a landed bullet to the boss. Boss characters are
 * created on demand from the saved boss number, from the current boss up to the next multiple of
 * ten. Update re-runs that creation every frame, so destroying them in OnPlayerCycled leads to a
 * fresh roster. Cash paid out is also summed into a one-second window exposed as IncomeLastSecond.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Data.Event;
using Core.Event;
using Core.Model;
using Core.Integration.GooglePlayServices;
using Core.Unity;
using AssemblyCSharp.Core.Unity.UI;

public class BossManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; other scripts reach the manager through this static
	/// reference.
	/// </summary>
	public static BossManager Instance;
	
	public BossCharacter BossCharacterPrefab;
	public HenchmanCharacter HenchmanCharacterPrefab;
	
	public float maxBossYPosition;
	
	public int baseFontSize, minTextFontSize, maxTextFontSize;
	public Vector3 lastHitStartPositionWorld;
	/// <summary>
	/// Pools by kind of attack: bulletPool for normal shots, superBullet1Pool for shots that use up
	/// an ammo booster round, and punchPool for punches.
	/// </summary>
	public BulletPool bulletPool, superBullet1Pool, punchPool;
	RectTransform rectT;
	/// <summary>
	/// Seconds elapsed in the current income window; once it reaches one, Update moves
	/// incomeThisSecond into IncomeLastSecond.
	/// </summary>
	double incomePerSecondT;
	double incomeThisSecond;
	public Transform MainBossRoot;
	public Transform HenchmenRoot;

	public double IncomeLastSecond {
		get;
		protected set;
	}

	// Use this for initialization
	void Awake () {
		Instance = this;
		rectT = GetComponent<RectTransform>();
	}
	
	void Start () {
		EventDispatcher.PlayerCycled += OnPlayerCycled;
		createBossCharactersIfMissing();
	}
	
	void OnDestroy() {
		EventDispatcher.PlayerCycled -= OnPlayerCycled;
		// Clears the shared reference only if it still points here, so a newer instance that has
		// already registered is not wiped.
		if (Instance == this) {
			Instance = null;
		}
	}

	/// <summary>
	/// Picks a point in this rect's local space, with x in -300..300 and y in 100..300. Passing a
	/// Vector2 selects the local-space overload, not the world-space one.
	/// </summary>
	public Bullet FireFromRandomPosition(bool isFromAutoAttack = false) {
		Vector2 pos = new Vector2(Random.Range(-300f, 300f), Random.Range(100f, 300f));
		return FireBulletFrom(pos, isFromAutoAttack);
	}

	/// <summary>
	/// Converts a world point into this rect's local space and forwards it as a Vector2 to the
	/// local-space overload.
	/// </summary>
	public Bullet FireBulletFrom(Vector3 worldPos, bool isFromAutoAttack = false) {
		Vector3 localPos = rectT.InverseTransformPoint(worldPos);
		Vector2 localPos2d = new Vector2(localPos.x, localPos.y);
		return FireBulletFrom(localPos2d, isFromAutoAttack);
	}

	/// <summary>
	/// Returns null when a manual shot has no ammo, otherwise the launched bullet. Manual shots
	/// cost one stamina and may use the ammo booster, crit, drop a casing and pay cash. Auto-attack
	/// shots are free, skip all of that and only deal damage.
	/// </summary>
	public Bullet FireBulletFrom(Vector2 localPos2d, bool isFromAutoAttack = false) {
		Vector3 localPos = new Vector3(localPos2d.x, localPos2d.y);
		Vector3 startPosWorld = GetComponent<RectTransform>().TransformPoint(localPos);

		// Auto-attacks need zero stamina, so the balance check below can only block manual shots,
		// and does so once the balance is below one.
		int staminaRequired = isFromAutoAttack ? 0 : 1;
		if (GameDataManager.Instance.Data.FightSaveData.StaminaBalance < staminaRequired) {
			AudioHelper.Play("out_of_ammo");
			FadingText ft1 = FadingText.Show("Need more ammo", startPosWorld, UIColors.Instance.ErrorMessageColor);
			ft1.AddOutline(new Color(0f, 0f, 0f, 0.6f), 1f);
			return null;
		}

		GameDataManager.Instance.Data.FightSaveData.DecrementStamina(staminaRequired);

		// if using a booster, don't play normal attack audio
		PowerUp ammoBoost = PowerUpFactory.ByType(PowerUpType.AmmoBooster);
		bool shouldBoostAmmoThisAttack = false;

		// Each manual shot while the booster is active uses up one boosted round; auto-attacks
		// never draw on it.
		if (!isFromAutoAttack && ammoBoost.IsActivated && ammoBoost.data.boostedAmmoCount > 0) {
			shouldBoostAmmoThisAttack = true;
			ammoBoost.data.boostedAmmoCount--;
		}

		if (!isFromAutoAttack) {
			DropManager.Instance.ChanceAtCrateFromAttack();
			if (shouldBoostAmmoThisAttack) {
				AudioHelper.Play("attack_boosted");
			} else {
				AudioHelper.Play("attack");
				AudioHelper.Play("casing_drop", 0.8f);
				ShellCasing casing = ShellCasingPool.Instance.GetCasing();
				if (Random.Range(0f, 1f) > .5f) {
					casing.transform.localEulerAngles = new Vector3(0f, -180f, 0f);
				}
				casing.transform.position = startPosWorld;
				casing.PlayDrop();
			}
		}

		float critChance = GameConstants.Instance.baseCriticalHitChance;
		float attackMin = GameConstants.Instance.minAttackStrengthMultiplier;
		float attackMax = GameConstants.Instance.maxAttackStrengthMultiplier;

		// The multiplier is a random roll between the two constants. Manual shots multiply it by
		// the strength power-up, auto shots with auto-attack active by the auto-attack power-up,
		// and a crit multiplies again. For example, a roll of 1.0 with strength multiplier 2 and
		// crit multiplier 3 gives 6.
		double attackMultiplier = Random.Range(attackMin, attackMax);
		if (!isFromAutoAttack) {
			attackMultiplier *= PowerUpManager.Instance.CurrentStrengthMultiplier;
		}
		if (isFromAutoAttack && PowerUpManager.Instance.IsAutoAttackActive) {
			attackMultiplier *= PowerUpManager.Instance.CurrentAutoAttackStrengthMultiplier;
		}

		// Only manual shots can crit.
		bool shouldHitCritical = !isFromAutoAttack && Random.value <= critChance;

		if (shouldHitCritical) {
			attackMultiplier *= GameConstants.Instance.criticalDamageMultiplier;
		}

		Bullet newBullet = null;
		if (shouldBoostAmmoThisAttack) {
			newBullet = superBullet1Pool.GetBullet();
		} else {
			newBullet = bulletPool.GetBullet();
		}
		newBullet.GetComponent<RectTransform>().SetParent(transform);
		newBullet.transform.position = startPosWorld;
		newBullet.isCritical = shouldHitCritical;
		newBullet.attackMultiplier = attackMultiplier;
		// Damage is the rolled multiplier times the player's strength, so a multiplier of 1.5 on a
		// strength of 200 deals 300.
		newBullet.attackStrength = attackMultiplier * (float)FightDataManager.Instance.PlayerStrength;
		newBullet.TargetBoss(CurrentBossCharacter);

		if (!isFromAutoAttack) {
			// Manual shots pay the tap business revenue scaled by the same multiplier. That amount
			// is then scaled by one plus the bonus of the matching skill: punch, rocket for
			// boosted shots, or bullet. A bonus of 0.25 turns 100 into 125.
			double revenueFromBullet = BusinessFactory.TapBusiness.revenue * attackMultiplier;

			if (newBullet.isFromPunch) {
				Skill skillCashFromPunch = SkillFactory.BySkillType(SkillTypes.CashFromPunch);
				revenueFromBullet *= (1d + skillCashFromPunch.CurrentValueIncrease);
			} else if (shouldBoostAmmoThisAttack) {
				Skill skillCashFromRockets = SkillFactory.BySkillType(SkillTypes.CashFromRockets);
				revenueFromBullet *= (1d + skillCashFromRockets.CurrentValueIncrease);
			} else {
				Skill skillCashFromBullets = SkillFactory.BySkillType(SkillTypes.CashFromBullets);
				revenueFromBullet *= (1d + skillCashFromBullets.CurrentValueIncrease);
			}

			// Text size grows with the multiplier but is clamped to
			// minTextFontSize..maxTextFontSize. With a base of 20 and a multiplier of 1.5 it is
			// 30, unless the maximum is lower. Zero revenue falls back to the base size.
			int fontSize = Mathf.RoundToInt(Mathf.Max(minTextFontSize, Mathf.Min(maxTextFontSize, baseFontSize * (float)attackMultiplier)));
			FadingText ft = FadingText.Show("+ $" + NumberFormat.LetterSuffix(revenueFromBullet, 2), startPosWorld);
			ft.color = shouldHitCritical ? Color.yellow : UIColors.Instance.CashMessageColor;
			ft.label.fontSize = revenueFromBullet > 0d ? fontSize : baseFontSize;
			ft.AddOutline(new Color(0f, 0f, 0f, 0.6f), 1f);
			ft.Refresh();
			// Adds to the one-second income window that Update publishes.
			incomeThisSecond += revenueFromBullet;

			GameDataManager.Instance.Data.IncrementCash(revenueFromBullet);
			GameDataManager.Instance.Data.FightSaveData.FightIncomeThisCycle += revenueFromBullet;
			GameDataManager.Instance.Data.FightSaveData.FightIncomeThisSession += revenueFromBullet;
		}

		// When ammo hits zero after the first cycle, a player who has used the ammo booster before
		// but is not running it now gets the push notification prompt, guarded by HasBeenShown.
		if (!PushNotificationPromptDialog.HasBeenShown &&
			GameDataManager.Instance.Data.FightSaveData.StaminaBalance == 0 &&
			GameDataQuery.Data.CycleNumber > 0
		) {
			PowerUp powerUp = PowerUpFactory.ByType(PowerUpType.AmmoBooster);
			if (powerUp.data.totalTimesActivated > 0 && !ammoBoost.IsActivated) {
				PushNotificationPromptDialog.ShowIfNotYetPrompted();
			}
		}

		return newBullet;
	}

	public void PunchFromPosition(Vector3 worldPos) {
		Vector3 localPos = rectT.InverseTransformPoint(worldPos);
		Vector2 localPos2d = new Vector2(localPos.x, localPos.y);
		PunchFromPosition(localPos2d);
	}

	/// <summary>
	/// Punches cost no stamina and start at a multiplier of 1, which only a crit raises, and crits
	/// are possible only after the first cycle. Cash is the tap business revenue times that
	/// multiplier with no skill bonus, shown at the minimum font size. Each punch also bumps the
	/// cycle, session and total punch counters.
	/// </summary>
	public void PunchFromPosition(Vector2 localPos2d) {
		Vector3 localPos = new Vector3(localPos2d.x, localPos2d.y);
		Vector3 startPosWorld = GetComponent<RectTransform>().TransformPoint(localPos);

		AudioHelper.Play("cash_drop");

		float critChance = GameConstants.Instance.baseCriticalHitChance;

		double attackMultiplier = 1f;

		bool shouldHitCritical = GameDataQuery.Data.CycleNumber > 0 && Random.value <= critChance;
		if (shouldHitCritical) {
			attackMultiplier *= GameConstants.Instance.criticalDamageMultiplier;
		}
		Bullet newBullet = punchPool.GetBullet();
		newBullet.GetComponent<RectTransform>().SetParent(transform);
		newBullet.transform.position = startPosWorld;
		newBullet.isCritical = shouldHitCritical;
		newBullet.attackMultiplier = attackMultiplier;
		newBullet.attackStrength = attackMultiplier * (float)FightDataManager.Instance.PlayerPunchStrength;
		newBullet.TargetBoss(CurrentBossCharacter);

		double revenueFromPunch = BusinessFactory.TapBusiness.revenue * attackMultiplier;

		FadingText ft = FadingText.Show("+ $" + NumberFormat.LetterSuffix(revenueFromPunch, 2), startPosWorld);
		ft.color = UIColors.Instance.CashMessageColor;
		ft.label.fontSize = minTextFontSize;
		ft.AddOutline(new Color(0f, 0f, 0f, 0.6f), 1f);
		ft.Refresh();
		incomeThisSecond += revenueFromPunch;

		GameDataManager.Instance.Data.IncrementCash(revenueFromPunch);
		GameDataManager.Instance.Data.FightSaveData.FightIncomeThisCycle += revenueFromPunch;
		GameDataManager.Instance.Data.FightSaveData.FightIncomeThisSession += revenueFromPunch;
		GameDataManager.Instance.Data.FightSaveData.PunchCountThisCycle++;
		GameDataManager.Instance.Data.FightSaveData.PunchCountThisSession++;
		GameDataManager.Instance.Data.FightSaveData.PunchCountTotal++;
	}
		
	/// <summary>
	/// The boss's hit result is stored on the bullet and the hit's start position recorded before
	/// the character is told of the hit.
	/// </summary>
	public void OnBulletHit(Bullet bullet) {
		BossCharacter hit = currentBossCharacterCreateIfMissing();
		var boss = hit.boss;
		bullet.bossHitResult = boss.HitWithBullet(bullet);
		lastHitStartPositionWorld = bullet.startPositionWorld;
		hit.OnBossHit(bullet);
	}

    /// <summary>
    /// Returns the child character for this boss number, searching inactive children too so a
    /// hidden one is reused rather than duplicated; otherwise it creates one. Multiples of ten are
    /// main bosses under MainBossRoot, and every other number is a henchman under HenchmenRoot.
    /// </summary>
    public BossCharacter bossCharacterByBossNumberCreateIfMissing(int bossNumber) {
        var bossCharacters = GetComponentsInChildren<BossCharacter>(true);
        foreach (var bossCharacter in bossCharacters) {
            if (bossCharacter.boss != null && bossCharacter.boss.bossNumber == bossNumber) {
                return bossCharacter;
            }
        }

		BossCharacter ret = null;
		bool bossIsHenchman = (bossNumber % 10) != 0;

		if (bossIsHenchman) {
			// Depth slot among the henchmen before the next main boss. With main boss 20, henchman
			// 13 gets 9 - 7 = 2 and henchman 19 gets 8, and the z offset below is that slot times
			// henchmenZDepthPerCharacter.
			int difference = 9 - (CurrentMainBossNumber - bossNumber);

			// Henchman
			var henchman = PrefabHelper.AddChild<HenchmanCharacter>(HenchmanCharacterPrefab, HenchmenRoot);
			henchman.boss = BossFactory.ByBossNumber(bossNumber);
			var henchmanAnchoredPos = henchman.GetComponent<RectTransform>().anchoredPosition;
			henchmanAnchoredPos.x = Random.Range(henchman.henchmenMinXPos, henchman.henchmenMaxXPos);

			// I want the preceding henchman to not be exactly in front of the main boss
			if (bossNumber == 1) {
				henchmanAnchoredPos.x = -200f;
			} else if (bossNumber == 2) {
				henchmanAnchoredPos.x = -150f;
			}

			// Since henchman doesn't have Sprites in inspector, must apply its randomly
			// selected skin here
			HenchmanSkinFactory.RandomSkin().ApplyTo(henchman);

			henchman.GetComponent<RectTransform>().anchoredPosition = henchmanAnchoredPos;
			Vector3 localPos = henchman.transform.localPosition;
			localPos.z = henchman.henchmenZDepthPerCharacter * difference;
			henchman.transform.localPosition = localPos;

			// New characters follow the current visibility flag, so ones created while bosses are
			// set invisible match the roots.
			Rendering.SetActiveWidgets(henchman.transform, shouldBossesBeVisible);
			
			ret = henchman;
		} else {
			var bossCharacter = PrefabHelper.AddChild<BossCharacter>(BossCharacterPrefab, MainBossRoot);
			bossCharacter.boss = BossFactory.ByBossNumber(bossNumber);

			Rendering.SetActiveWidgets(bossCharacter.transform, shouldBossesBeVisible);

			ret = bossCharacter;
		}

		return ret;
    }

	public BossCharacter CurrentBossCharacter {
		get {
			return currentBossCharacterCreateIfMissing();
		}
	}

	BossCharacter currentBossCharacterCreateIfMissing() {
		return bossCharacterByBossNumberCreateIfMissing(CurrentBoss.bossNumber);
	}

	/// <summary>
	/// Ensures a character for each boss from the current one up to the next main boss. At boss 13
	/// the next main boss is 20, so eight characters, 13 to 20, are ensured; at boss 20 only the
	/// main boss itself is.
	/// </summary>
	void createBossCharactersIfMissing() {
		int currentBossNumber = CurrentBossNumber;

		int nextMainBossNumber = Mathf.CeilToInt(currentBossNumber / 10f) * 10;
		int numBosses = nextMainBossNumber - currentBossNumber;

		for (int c = numBosses + 1, i = 0; i < c; i++) {
			bossCharacterByBossNumberCreateIfMissing(currentBossNumber + i);
		}
	}

	void OnPlayerCycled() {
		// Removing every boss character is enough to rebuild the roster, because Update calls
		// createBossCharactersIfMissing each frame.
		Rendering.DestroyChildren<BossCharacter>(transform, true); 
	}

    public Boss CurrentBoss {
        get {
			return BossFactory.ByBossNumber(CurrentBossNumber);
        }
    }

    public int CurrentBossNumber {
        get {
			return GameDataManager.Instance.Data.CurrentBossNumber;
        }
    }
	
	/// <summary>
	/// Rounds the current boss number up to a multiple of ten: 13 gives 20 and 20 stays 20.
	/// </summary>
	public int CurrentMainBossNumber {
		get {
			return Mathf.CeilToInt(CurrentBossNumber / 10f) * 10;
		}
	}
	
	/// <summary>
	/// Remembered so that characters created later get the same visibility that SetBossesVisible
	/// gave the roots.
	/// </summary>
	bool shouldBossesBeVisible = true;
	public void SetBossesVisible(bool shouldBeVisible) {
		shouldBossesBeVisible = shouldBeVisible;
		Rendering.SetActiveWidgets(HenchmenRoot, shouldBeVisible);
		Rendering.SetActiveWidgets(MainBossRoot, shouldBeVisible);
	}
	
	// Update is called once per frame
	void Update () {
		createBossCharactersIfMissing();

		// Once a second has passed, publishes the income summed over it and resets both values;
		// any time past one second is dropped, not carried over.
		incomePerSecondT += Time.deltaTime;
		if (incomePerSecondT >= 1d) {
			IncomeLastSecond = incomeThisSecond;
			incomePerSecondT = incomeThisSecond = 0;
		}
	}
}
