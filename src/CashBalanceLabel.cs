/*
 * Spinning cash display: each frame the target becomes the current cash balance. DisplayValue
 * writes the number with 2 as its NumberFormat.PrefixValue argument to the main label and the
 * separate suffix to suffixLabel.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;

public class CashBalanceLabel : SpinValueLabel {
	public Text suffixLabel;
	
	void Update () {
		TargetValue = GameDataManager.Instance.Data.CashBalance;	
	}
	
	public override void DisplayValue (double v)
	{
		label.text = NumberFormat.PrefixValue(v, 2);
		
		suffixLabel.text = NumberFormat.SuffixOnly(v);
	}
}
