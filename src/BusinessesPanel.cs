/*
 * Businesses panel that shows the buy-all button only from a given game cycle on and narrows the
 * buy option selector when it does. The threshold starts at 5 and is re-read from
 * "minResetLevelForBuyAll" when OnPanelShow runs; Update applies it every frame. Awake points the
 * canvas at the UI camera and caches the selector's RectTransform.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BusinessesPanel : MonoBehaviour, IBeginDragHandler {
	public GameObject buyAllButton;

	int levelToShowBuyAllButton = 5;
	
	void OnPanelShow() {
		levelToShowBuyAllButton = GameConstants.Instance.GetInt("minResetLevelForBuyAll",5);
	}
	
	RectTransform buyOptionSelectRectT;

	
	void Awake() {
		GetComponent<Canvas>().worldCamera = TaggedObjects.UICamera;

		buyOptionSelectRectT = GetComponentInChildren<BuyOptionSelect>().GetComponent<RectTransform>();
	}
	
	void Update() {

		int cycleNum = GameCycleManager.Instance.CycleNumber;
		bool levelReached =  cycleNum >= levelToShowBuyAllButton;
		
		if(!levelReached) {
			buyAllButton.SetActive(false);
		} else {
			buyAllButton.SetActive(true);
		}
		
		if(!levelReached) {
			// The selector is 795 wide when the buy-all button is hidden and 610 when it is shown.
			buyOptionSelectRectT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 795f);
		} else {
			buyOptionSelectRectT.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,610f);
		}


	}
	// Use this for initialization
	void Start () {

	}
	
	public void OnBeginDrag(PointerEventData data) {
	}


}
