/*
 * A BossCharacter variant for henchmen. Start places each one vertically and layers its sprites by
 * how far its number sits below the current main boss. Refresh keeps the current henchman drawn
 * last and at henchmanScale before running the base refresh, and RandomizeLook applies a randomly
 * built skin.
 */
using UnityEngine;
using UnityEngine.UI;

public class HenchmanCharacter : BossCharacter {

    public float henchmenMaxYPos = 25;
    public float henchmenShadowYOffset = -22;
    public float henchmenZDepthPerCharacter = 5;

    public Transform hpBarContainer;
    public float henchmanScale;
    public float henchmenMinXPos;
    public float henchmenMaxXPos;

    public SpriteRenderer HeadImage;
    public SpriteRenderer ShadesImage;
    public SpriteRenderer GunImage;
    public SpriteRenderer BodyImage;
    public SpriteRenderer LeftArmImage;
    public SpriteRenderer LeftHandImage;
    public SpriteRenderer RightArmImage;
    public SpriteRenderer RightHandImage;
    public SpriteRenderer LeftLegImage;
    public SpriteRenderer LeftCalfImage;
    public SpriteRenderer RightLegImage;
    public SpriteRenderer RightCalfImage;

	// Use this for initialization
	void Start () {

        Refresh_Ypos();
        Refresh_SpriteOrder();
	}

    public override void Refresh(){

        bool isCurrentBoss = BossManager.Instance.CurrentBossNumber == boss.bossNumber;

        if (isCurrentBoss && !boss.data.hasAttacked && boss.data.hp <= 0)
        {
            boss.RefreshData();
        }

        // Being the last sibling draws the current henchman over the others in the UI.
        if (isCurrentBoss && transform.GetSiblingIndex() != transform.parent.childCount - 1)
        {
            // Move last as it's the current henchman
            transform.SetAsLastSibling();
        }

        // Set on every refresh, so the base Update scales by henchmanScale rather than the
        // prefab's scale.
        baseBossScale = henchmanScale;

        healthBarRoot.gameObject.SetActive(BossManager.Instance.CurrentBossNumber == boss.bossNumber);
        base.Refresh();

        currentHeight = bossRigRectT.rect.height;
    }

    public void RandomizeLook()
    {
        Debug.Log("RANDOMIZING LOOK");
        HenchmanSkin skin = HenchmanSkinFactory.RandomSkin();

        skin.ApplyTo(this);
    }

    void Refresh_Ypos(){
        var pos2d = GetComponent<RectTransform>().anchoredPosition;
        // With main boss 40, henchman 39 gets offset 8 and henchman 31 gets 0. With the default
        // max of 25 the spacing is 25/9 ≈ 2.78, so 39 sits at about 22.2 and 31 at 0.
        int bossNumberOffset = 9 - (BossManager.Instance.CurrentMainBossNumber - boss.bossNumber);
        var ySpacingPerBoss = henchmenMaxYPos / 9f;

        pos2d.y = bossNumberOffset * ySpacingPerBoss;
        GetComponent<RectTransform>().anchoredPosition = pos2d;
    }

    void Refresh_SpriteOrder(){
        int baseSortingOrder = 100;

        int bossNumberOffset = 9 - (BossManager.Instance.CurrentMainBossNumber - boss.bossNumber);
        int sortingOrderPerCharacter = 3;
        // Henchman 39 (offset 8) adds 100 − 24 = 76 to each sprite's order, while henchman 31 adds
        // 100, so lower-numbered henchmen draw on top.
        int totalSortingOffset = (baseSortingOrder - (bossNumberOffset * sortingOrderPerCharacter));
        var spr = GetComponentsInChildren<SpriteRenderer>();
        foreach(var s in spr){
            s.sortingOrder = totalSortingOffset + s.sortingOrder;
        }
    }

}
