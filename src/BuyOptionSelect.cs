/*
 * Selector for the buy quantity option, stored in GameOptions.BuyCount of the saved game data so
 * other components read the same value; BusinessListItem, for example, throttles its buy-button
 * refresh by it. Each frame only the selected option's highlight image is enabled and its label
 * gets the selected color. Click handlers only write the option and play a click sound, and the
 * visuals follow on the next Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyOptionSelect : MonoBehaviour {
	
	public Image button1xImage;
	public Text button1xLabel;
	
	public Image button10xImage;
	public Text button10xLabel;

	public Image button100xImage;
	public Text button100xLabel;

	public Image buttonMaxImage;
	public Text buttonMaxLabel;
	
	public Color buttonLabelColor;
	public Color buttonLabelColorSelected;

	/// <summary>
	/// BusinessListItem refreshes its buy button every frame only for buy1x and on every tenth
	/// frame for the others.
	/// </summary>
	public enum Options {buy1x, buy10x, buy100x, buyMax};
	
	void Update () {
		Options opt = GameDataManager.Instance.Data.GameOptions.BuyCount;
		
		button1xImage.enabled = opt == Options.buy1x;
		button1xLabel.color = opt == Options.buy1x ? buttonLabelColorSelected : buttonLabelColor;
		
		button10xImage.enabled = opt == Options.buy10x;
		button10xLabel.color = opt == Options.buy10x ? buttonLabelColorSelected : buttonLabelColor;

		button100xImage.enabled = opt == Options.buy100x;
		button100xLabel.color = opt == Options.buy100x ? buttonLabelColorSelected : buttonLabelColor;

		buttonMaxImage.enabled = opt == Options.buyMax;
		buttonMaxLabel.color = opt == Options.buyMax ? buttonLabelColorSelected : buttonLabelColor;
	}
	
	public void On1xClicked() {
		GameDataManager.Instance.Data.GameOptions.BuyCount = Options.buy1x;
		AudioHelper.Play("ui_click");
	}

	public void On10xClicked() {
		GameDataManager.Instance.Data.GameOptions.BuyCount = Options.buy10x;
		AudioHelper.Play("ui_click");
	}
	
	public void On100xClicked() {
		GameDataManager.Instance.Data.GameOptions.BuyCount = Options.buy100x;
		AudioHelper.Play("ui_click");
	}
	
	public void OnMaxClicked() {
		GameDataManager.Instance.Data.GameOptions.BuyCount = Options.buyMax;
		AudioHelper.Play("ui_click");
	}
}
