namespace Core.Model
{
	// a config representation of a boss (or henchman) from the database
	[System.Serializable]
	public class BossConfig
	{
		public string id;

		public string name;

		public int bossNumber;

		public double baseHealth;

		public double cashDropPerAttack;

		public string imageName;

		public string itemDeckId;

		/// <summary>
		/// The model prefab a main boss shows, at "Boss/" + imageName.
		/// </summary>
		public BossModel bossModel {
			get { return PrefabReference.GetReference<BossModel>("Boss/" + imageName); }
		}
	}
}
