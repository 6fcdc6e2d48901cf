/*
 * Keeps one shared GameConstants, created the first time Instance is read. It holds the config's
 * "constants" dictionary plus typed fields copied out of it. SetValues replaces the whole
 * dictionary, then re-reads each typed field using that field's current value as the fallback. The
 * Get methods read the stored dictionary on every call, which lets callers ask for keys that have
 * no field, such as the ad cooldowns used by the dialogs.
 */
using System.Collections.Generic;

/**
 * Values of the game config's "constants" section. The typed fields keep their defaults until a
 * config sets them; the Get methods read any other key, falling back to the default given.
 */
public class GameConstants {

	protected static GameConstants _instance = null;

	public static GameConstants Instance {
		get {
			if (_instance == null) {
				_instance = new GameConstants();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Starts empty, so every Get call before SetValues returns the default it was given.
	/// </summary>
	protected Dictionary<string, object> values = new Dictionary<string, object>();

	public string androidStoreUrl = string.Empty;
	public string configVersion = string.Empty;
	public float minAppVersionNumberAndroid = 0f;

	public int baseStamina = 60;
	public int baseStaminaRechargeTime = 45;
	public float staminaPctPerRecharge = 10f;
	public double baseStrength = 10;

	public float baseCriticalHitChance = 0.05f;
	public double criticalDamageMultiplier = 2;
	public float minAttackStrengthMultiplier = 0.8f;
	public float maxAttackStrengthMultiplier = 1.2f;

	public double minTimeForBusinessProgressBar = 0.25;

	public double powerUpAutoAttackDuration = 30;
	public double powerUpAutoAttackBaseStrengthMultiplier = 1;
	public double powerUpAutoAttackMultiplierIncreasePerQty = 0.5;
	public double powerUpBusinessBoostBaseMultiplier = 2;
	public double powerUpBusinessBoostIncreasePerQty = 0.5;
	public double powerUpBusinessBoostDuration = 30;

	public void SetValues(Dictionary<string, object> constants)
	{
		// Stores the caller's dictionary by reference. Later changes to it show through the Get
		// methods, but not through the typed fields, which are read only here.
		values = constants;

		androidStoreUrl = GetString("androidStoreUrl", androidStoreUrl);
		configVersion = GetString("configVersion", configVersion);
		minAppVersionNumberAndroid = GetFloat("minAppVersionNumberAndroid", minAppVersionNumberAndroid);

		// The fallback is the field's current value, not its initial one. If one config sets
		// baseStamina to 80 and a later config omits it, the field stays 80 rather than returning
		// to 60.
		baseStamina = GetInt("baseStamina", baseStamina);
		baseStaminaRechargeTime = GetInt("baseStaminaRechargeTime", baseStaminaRechargeTime);
		staminaPctPerRecharge = GetFloat("staminaPctPerRecharge", staminaPctPerRecharge);
		baseStrength = GetDouble("baseStrength", baseStrength);

		baseCriticalHitChance = GetFloat("baseCriticalHitChance", baseCriticalHitChance);
		criticalDamageMultiplier = GetDouble("criticalDamageMultiplier", criticalDamageMultiplier);
		minAttackStrengthMultiplier = GetFloat("minAttackStrengthMultiplier", minAttackStrengthMultiplier);
		maxAttackStrengthMultiplier = GetFloat("maxAttackStrengthMultiplier", maxAttackStrengthMultiplier);

		minTimeForBusinessProgressBar = GetDouble("minTimeForBusinessProgressBar", minTimeForBusinessProgressBar);

		powerUpAutoAttackDuration = GetDouble("powerUpAutoAttackDuration", powerUpAutoAttackDuration);
		powerUpAutoAttackBaseStrengthMultiplier = GetDouble("powerUpAutoAttackBaseStrengthMultiplier", powerUpAutoAttackBaseStrengthMultiplier);
		powerUpAutoAttackMultiplierIncreasePerQty = GetDouble("powerUpAutoAttackMultiplierIncreasePerQty", powerUpAutoAttackMultiplierIncreasePerQty);
		powerUpBusinessBoostBaseMultiplier = GetDouble("powerUpBusinessBoostBaseMultiplier", powerUpBusinessBoostBaseMultiplier);
		powerUpBusinessBoostIncreasePerQty = GetDouble("powerUpBusinessBoostIncreasePerQty", powerUpBusinessBoostIncreasePerQty);
		powerUpBusinessBoostDuration = GetDouble("powerUpBusinessBoostDuration", powerUpBusinessBoostDuration);
	}

	public int GetInt(string key, int defaultValue)
	{
		return values.GetDictionaryInt(key, defaultValue);
	}

	public float GetFloat(string key, float defaultValue)
	{
		// Reads the value as a double and narrows it to float. A value beyond float's range
		// becomes infinity.
		return (float)values.GetDictionaryDouble(key, defaultValue);
	}

	public double GetDouble(string key, double defaultValue)
	{
		return values.GetDictionaryDouble(key, defaultValue);
	}

	public bool GetBool(string key, bool defaultValue = false)
	{
		return values.GetDictonaryBool(key, defaultValue);
	}

	public string GetString(string key, string defaultValue)
	{
		return values.GetDictionaryValue(key, defaultValue);
	}
}
