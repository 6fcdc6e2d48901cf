/*
 * Loads the game config from JSON text. It parses the JSON, requires the top level to be a
 * dictionary, then hands each named section to its parser in a fixed order. A missing section or a
 * failed parse returns false at once, and the parsers after it do not run. After every parser
 * succeeds, a SHA-1 of the raw text is compared with the last one accepted, and GameConfigUpdated
 * is raised only when it differs.
 */
using System;
using System.Collections.Generic;
using Core.IAP;
using Core.Model;

public class GameConfigFactory {
	
	/**
	 * Should log game config loading events to the console?
	 */
	public static bool Verbose = false;
	
	/// <summary>
	/// Holds the checksum of the last config accepted in full.
	/// </summary>
	public static string VersionLoaded = string.Empty;
	
	public static bool LoadConfigJson(string json)
	{
		if (Verbose) {
			UnityEngine.Debug.Log("Loading new game config JSON: " + json);
		}

		var parsedJson = JsonHelper.Deserialize(json);

		if (parsedJson == null)
		{
			UnityEngine.Debug.LogError("Attempt to load invalid config file, not valid JSON");
			
			return false;
		}
		
		if (!(parsedJson is Dictionary<string, object>)) {
			UnityEngine.Debug.LogError("Attempt to load invalid config file, not parsed as a dictionary");
			
			return false;
		}
			
		var jsonDict = parsedJson as Dictionary<string, object>;
		
		// Every one of these sections is required; a config missing any of them is rejected.
		var parsers = new GameConfigSectionParser[] {
			
			new GameConstantsConfigParser(),
			
			new BusinessConfigParser(),
			
			new BusinessUpgradeConfigParser(),
			
			new BossConfigParser(),
			
			new ItemConfigParser(),
			
			new CycleNetWorthParser(),
			
			new CycleProfitMultiplierParser(),
			
			new ItemDeckConfigParser(),
						
			new IAPConfigParser(),
			
			new GemRewardConfigParser(),
			
			new AchievementConfigParser(),
			
			new TerritoryConfigParser(),

			new SkillConfigParser()																				
		};

		// The key names are collected only for the warning logged when a section is missing.
		var sectionNames = new List<string>();
		
		foreach (var kvp in jsonDict) {
			
			sectionNames.Add(kvp.Key);
		}
		
		foreach (var p in parsers)
		{		
			var key = p.configDictionaryKey;
			
			if (!jsonDict.ContainsKey(key)) {
				UnityEngine.Debug.LogError("Failed to parse game config.  missing section: " + key + ", required by: " + p);
				
				UnityEngine.Debug.LogWarning("Sections are: " + String.Join(", ", sectionNames.ToArray()));
				
				return false;
			}
							
			// Each parser reads its section from dataObject, so it must be set before Parse.
			p.dataObject = jsonDict[key];
			
			if (p.Parse() == false) {
				UnityEngine.Debug.LogError("Failed parsing game config, error in parser: " + p);
				
				return false;
			}
		}


		// The hash covers the raw string, so the same data with different spacing or key order
		// counts as a new version.
		var checksum = CryptoHelper.Sha1(json);
		
		var isSameAsBefore = VersionLoaded == checksum;
				
		if (isSameAsBefore == false) {
			VersionLoaded = checksum;
			
			if (Verbose) {
				UnityEngine.Debug.Log("New version of game config loaded!");
			}
			
			Core.Event.EventDispatcher.TriggerGameConfigUpdated();
		} 
		else 
		{
			if (Verbose) {
				UnityEngine.Debug.Log("new game config is same as one already loaded");
			}
		}

		
		return true;
	}
}
