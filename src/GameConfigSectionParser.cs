using System.Collections.Generic;
using System;
using UnityEngine;
using Core.Model;

/**
 * Parses a portion of the game config JSON into a corresponding Data structure
 * 
 * "dataObject" contains the resulting json data.
 * 
 */
public class GameConfigSectionParser {

	/**
	 * Override to make the bulk of the game config available to a parser.
	 */
	public virtual string configDictionaryKey
	{
		get { return string.Empty; }
	}

	/**
	 * Populated when json parsing succeeds, the resulting dictionary for this section.
	 */
	public object dataObject;
	
	public virtual bool Parse()
	{
		return false;
	}

	protected bool Verbose
	{
		get {
			return GameConfigFactory.Verbose;
		}
	}

	protected Dictionary<string, object> dataDict {
		get {
			return (Dictionary<string, object>)dataObject;
		}
	}

	protected List<object> dataList {
		get {
			return (List<object>)dataObject;
		}
	}

	protected static void SetPrefabDirty(UnityEngine.Object prefab)
	{
		#if UNITY_EDITOR
		UnityEditor.EditorUtility.SetDirty(prefab);
		#endif
	}

}
