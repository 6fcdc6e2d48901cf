using UnityEngine;

namespace Core.Model
{
	// a config representation of type Business from the database
	[System.Serializable]
	public class BusinessConfig
	{
		public string id;

		public string name;

		/// base cost from database
		public double baseCost;

		/// coefficient for an exponential cost construct
		public double coefficient;

		// base time the business has to run in database
		public double baseTime;

		/// base revenue in the database
		public double baseRevenue;


		public string imageName;

		/// some businesses get set values at certain levels..
		public double[] manualRevenueIncrease;

		#region convenience properties
		public bool isTapping {
			// The tapping business is recognised only by the exact id "tapping".
			get { return id == "tapping"; }
		}
		#endregion
	}
}
