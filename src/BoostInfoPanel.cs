/*
 * Dialog describing one boost; Show assigns the boost after DialogManager opens the panel, and
 * Start then fills the name, description and icon from it.
 */
using UnityEngine;
using UnityEngine.UI;

using Core.Model;

public class BoostInfoPanel : Dialog {

	public PowerUp boost;
	public Text boostName;
	public Text boostDescription;
	public Image boostIcon;

	public void Start() {
		Refresh();
	}

	public void Refresh() {
		boostName.text = boost.name;
		boostDescription.text = boost.description;
		boostIcon.sprite = boost.Icon;
	}

	static public BoostInfoPanel Show(PowerUp boost) {
		BoostInfoPanel dlgInst = (BoostInfoPanel)DialogManager.Instance.Show (DialogManager.Dialogs.BoostInfo);
		dlgInst.boost = boost;
		return dlgInst; 
	}
}
