/*
 * Each frame, aims a spinning number label at the current gems balance and shows values rounded to
 * whole gems.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using Core.Model;

public class GemsBalanceLabel : SpinValueLabel {

	void Update() {
		TargetValue = GameDataManager.Instance.Data.GemsBalance;
	}

	public override void DisplayValue( double v ) {
		label.text = Mathf.RoundToInt( (float)v ).ToString();
	}
}
