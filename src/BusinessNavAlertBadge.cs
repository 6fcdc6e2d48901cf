/*
 * Badge counting businesses the player can act on now: unpurchased ones affordable to buy plus
 * purchased ones affordable to upgrade. It is recomputed on every tenth frame, and label and
 * background are hidden when the count is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;

public class BusinessNavAlertBadge : MonoBehaviour {
	
	public Text valueLabel;
	public Image badgeBackground;
	
	void Start() {
		Refresh();
	}
	
	void Update() {
		if(Time.frameCount % 10 != 0) return; //10fps tick
		Refresh();
	}

	void Refresh() {

		int qty = 0;
		foreach(Core.Model.Business bizz in Core.Model.BusinessFactory.AllBusinesses) {
			if(!bizz.data.isPurchased && bizz.canAffordPurchase) {
				qty ++;
			} else if(bizz.data.isPurchased && bizz.canAffordUpgrade) {
				qty++;
			}
		}

		if(qty > 0) {
			valueLabel.text = qty.ToString();
		} 

		valueLabel.enabled = qty > 0;
		badgeBackground.enabled = qty > 0;
		
	}
	
}
