/*
 * Passes the "constants" section to GameConstants.Instance.SetValues when it is a string-keyed
 * dictionary. Any other shape returns false and leaves the constants as they were.
 */
using System.Collections.Generic;

public class GameConstantsConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "constants"; }
	}

	public override bool Parse()
	{
		var constants = dataObject as Dictionary<string, object>;
		if (constants == null) {
			return false;
		}

		GameConstants.Instance.SetValues(constants);

		return true;
	}
}
