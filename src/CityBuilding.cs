/*
 * Builds a city building's look from prefabs chosen by its business's upgrade level: a base,
 * stacked floors, a roof and decorations, then sizes its own RectTransform to their summed height.
 * Look entries apply cumulatively from level 0 upward, so floors and decorations add up while base
 * and roof come from the latest matching entry. Start subscribes to business level-up events and
 * rebuilds without animation. A later level-up for the same business drops only the new floors
 * through a drop animation and adds a level-increase effect, while Purchased rebuilds and plays
 * the drop animation.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CityBuilding : MonoBehaviour
{
    /// <summary>
    /// One entry of the level table: once the upgrade level reaches level, its base and roof
    /// replace earlier ones and its floors and decorations are appended to those of lower levels.
    /// </summary>
    [System.Serializable]
    public struct UpgradeLevelLook
    {
        public int level;
        public CityBuildingBase basePrefab;
        public CityBuildingRoof roofPrefab;
        public CityBuildingFloor[] floorsToAdd;
        public CityBuildingDecoration[] decorationsToAdd;
    }

    /// <summary>
    /// Compared with Business.id in level-up events and used to look up the business, so every
    /// level-dependent lookup goes through this id.
    /// </summary>
    public string businessId;

    public RectTransform floorsRectT;
    public RectTransform decorationsRectT;

    [HideInInspector] public RectTransform baseRectT;
    [HideInInspector] public RectTransform roofRectT;

    /// <summary>
    /// Entries may be in any order and may share a level; each lookup scans levels 0 up to the
    /// target and visits every entry per level, so entries with the same level apply in array
    /// order.
    /// </summary>
    public CityBuilding.UpgradeLevelLook[] looksByUpgradeLevel;

    private RectTransform rectTransform;
    private Transform buildingOffsetTransform;

    private Animation animComponent;

    private void Awake()
    {
        this.rectTransform = GetComponent<RectTransform>();
        this.animComponent = GetComponent<Animation>();

        // The first child is the offset container that holds the base; rebuildNoAnimation resets
        // its anchored position to zero.
        this.buildingOffsetTransform = transform.GetChild(0).GetComponent<RectTransform>();

        // The class also runs in edit mode, where deferred Destroy cannot be used, so old smoke
        // children are removed immediately before one inactive smoke object is added, keeping
        // repeated Awakes from piling them up.
        Rendering.DestroyChildren<BuildingDropSmoke>(this.transform, destroyImmediately: true);
        BuildingDropSmoke.AddAsChild(this.transform, false);
    }

    private void Start()
    {
        Core.Event.EventDispatcher.BusinessLevelIncreased += OnBusinessLevelIncreased;
        rebuildNoAnimation();
    }

    private void OnDestroy()
    {
        Core.Event.EventDispatcher.BusinessLevelIncreased -= OnBusinessLevelIncreased;
    }

    private void OnBusinessLevelIncreased(Core.Model.Business b, int numberOfLevelUps)
    {
        if (b.id != this.businessId)
            return;
        // Example: upgrade level 3 after 2 level-ups gives 1, so the drop animates; level 1 after
        // 1 level-up gives 0 and returns before any animation or effect.
        int prevUpgradeLevel = this.upgradeLevel - numberOfLevelUps;
        if (prevUpgradeLevel <= 0)
            return; // Do not animate for initial upgrade purchase

        List<CityBuildingFloor> floorsForUpgradeLevel = floorsByUpgradeLevel(this.upgradeLevel);
        // Counts existing floors including inactive ones, so only floors past that count are
        // dropped. Example: 5 floors for the new level and 3 already built gives GetRange(3, 2),
        // the last two; the level-increase effect below is added even when no floors are new.
        CityBuildingFloor[] floors = this.GetComponentsInChildren<CityBuildingFloor>(includeInactive: true);
        if (floorsForUpgradeLevel.Count > floors.Length) {
            List<CityBuildingFloor> floorsToDrop = floorsForUpgradeLevel.GetRange(floors.Length, floorsForUpgradeLevel.Count - floors.Length);
            CityBuildingRoof finalRoof = roofByUpgradeLevel(this.upgradeLevel);
            var anim = CityBuildingFloorDropAnimation.DropFloorsForBuilding(this, floorsToDrop, finalRoof);
            // Resized only when the drop finishes, so the rect then includes the dropped floors.
            anim.animationFinished += () => this.refreshBuildingSize();
        }

        // explode
        PrefabHelper.AddChildGameObject(PrefabReference.GetReferenceGameObject("Animation/BuildingLevelIncreased"), this.transform);
    }

    private void Update()
    {
    }

    public void Purchased()
    {
        // Rebuilding first means the drop animation plays on the building already at its full
        // current look.
        rebuildNoAnimation();

        animComponent.Play("BuildingDrop", PlayMode.StopAll);
    }

    public float baseHeight
    {
        get
        {
	        return baseRectT != null ? baseRectT.rect.height : 0;
        }
    }

    public float floorsHeight
    {
        get
        {
            float height = 0.0f;
            // Only active floors are summed here, unlike the level-up handler, which also counts
            // inactive ones.
            CityBuildingFloor[] floors = GetComponentsInChildren<CityBuildingFloor>();
	        foreach (CityBuildingFloor floor in floors)
	        {
	            height += floor.GetComponent<RectTransform>().rect.height;
	        }

	        return height;
        }
    }

    public float roofHeight
    {
        get
        {
            return roofRectT != null ? roofRectT.rect.height : 0;
        }
    }

    public Core.Model.Business business
    {
        get
        {
            return Core.Model.BusinessFactory.ById(this.businessId);
        }
    }

    /// <summary>
    /// Each read goes through business, which looks the business up by id again every time.
    /// </summary>
    private int upgradeLevel
    {
        get
        {
            return business.upgradeLevel;
        }
    }

    /// <summary>
    /// Tears down every part and rebuilds it from the level table, resizing the rect after the
    /// base, after the floors and once more at the end.
    /// </summary>
    private void rebuildNoAnimation()
    {
        // reset building offset (in case animation left it mid-air)
        this.buildingOffsetTransform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        // remove current base and roof
        if(this.baseRectT != null)
            DestroyImmediate(baseRectT.gameObject);
        if(this.roofRectT != null)
            DestroyImmediate(roofRectT.gameObject);
        this.baseRectT = null;
        this.roofRectT = null;

        // Floors and decorations are destroyed immediately rather than at frame end, so the height
        // sums and child counts later in this rebuild no longer see them.
        removeAllFloors();
        removeAllDecorations();

	    // All four lookups use the current upgrade level of the business.
	    List<CityBuildingFloor> floorsForUpgradeLevel = floorsByUpgradeLevel(this.upgradeLevel);
        List<CityBuildingDecoration> decorationsForUpgradeLevel = decorationsByUpgradeLevel(this.upgradeLevel);
	    CityBuildingBase newBase = baseByUpgradeLevel(upgradeLevel);
        CityBuildingRoof roofPrefab = roofByUpgradeLevel(upgradeLevel);

	    if (newBase != null)
	    {
	        if (baseRectT == null || newBase.name != baseRectT.name)
	        {
                CityBuildingBase baseObj = PrefabHelper.AddChild(newBase, buildingOffsetTransform);
                baseObj.name = newBase.name;
                if (baseRectT != null)
			        DestroyImmediate(baseRectT.gameObject) ;
			    baseRectT = baseObj.GetComponent<RectTransform>();
			    baseRectT.SetSiblingIndex(0);
			    // New pieces take the building's current show state, so a hidden building does not
			    // gain visible parts.
			    Rendering.SetActiveWidgets(baseRectT.transform, Rendering.IsShowing(transform));
	        }
	    }

	    refreshBuildingSize ();

        for (int i = 0; i < floorsForUpgradeLevel.Count; i++)
        {
            CityBuildingFloor floorPrefab = floorsForUpgradeLevel[i];
            if(floorPrefab != null)
            {
                CityBuildingFloor floorObj = PrefabHelper.AddChild(floorPrefab, floorsRectT.transform);
                floorObj.name = floorPrefab.name;
                Rendering.SetActiveWidgets(floorObj.transform, Rendering.IsShowing(transform));
            }
        }

        refreshBuildingSize();

        if (roofPrefab != null)
        {
            if(roofRectT != null)
                DestroyImmediate(roofRectT.gameObject);
		    // The roof goes into the floors container after every floor, so it becomes that
		    // container's last child; roofHeight measures it on its own because floorsHeight only
		    // sums CityBuildingFloor components.
		    CityBuildingRoof roofObj = PrefabHelper.AddChild(roofPrefab, floorsRectT.transform);
		    roofObj.name = roofPrefab.name;
		    roofRectT = roofObj.GetComponent<RectTransform>();
            Rendering.SetActiveWidgets(roofRectT.transform, Rendering.IsShowing(transform));
		}

        for (int i = 0; i < decorationsForUpgradeLevel.Count; i++)
	    {
		    CityBuildingDecoration decorationPrefab = decorationsForUpgradeLevel[i];
		    CityBuildingDecoration decorationObj = PrefabHelper.AddChild<CityBuildingDecoration>(decorationPrefab, decorationsRectT.transform);
		    decorationObj.name = decorationPrefab.name;
		    Rendering.SetActiveWidgets(decorationObj.transform, Rendering.IsShowing(transform));
	    }

        // Final resize once the roof is in place; decorations sit in their own container and add
        // nothing to the height.
        refreshBuildingSize();
    }

    private List<CityBuildingFloor> floorsByUpgradeLevel(int upLevel)
    {
        List<CityBuildingFloor> floorList = new List<CityBuildingFloor>();
        // Example: looks at level 0 with two floors and level 2 with one floor give three floors
        // for level 2 or higher, in that order, and two for levels 0 and 1.
        for (int i = 0; i <= upLevel; i++) {
            foreach(CityBuilding.UpgradeLevelLook look in looksByUpgradeLevel) {
                if (i == look.level)
                {
                    int insertIdx = Mathf.Max(0, floorList.Count);
                    floorList.InsertRange(insertIdx, look.floorsToAdd);
                }
            }
        }
        return floorList;
    }

    private List<CityBuildingDecoration> decorationsByUpgradeLevel(int upLevel)
    {
        List<CityBuildingDecoration> decorationList = new List<CityBuildingDecoration>();
        for (int i = 0; i <= upLevel; i++) {
            foreach(CityBuilding.UpgradeLevelLook look in looksByUpgradeLevel) {
                if (i == look.level)
                {
                    decorationList.AddRange(look.decorationsToAdd);
                }
            }
        }
        return decorationList;
    }

    /// <summary>
    /// The last matching entry wins, even one with a null base. Example: bases A at level 0 and B
    /// at level 3 give A for level 2 and B for level 5.
    /// </summary>
    private CityBuildingBase baseByUpgradeLevel(int upLevel)
    {
        CityBuildingBase myBase = null;
        for (var i = 0; i <= upLevel; i++) {
            foreach(CityBuilding.UpgradeLevelLook look in looksByUpgradeLevel) {
                if (i == look.level) {
                    myBase = look.basePrefab; 
                }
            }
        }
        return myBase;
    }

    private CityBuildingRoof roofByUpgradeLevel (int upLevel)
    {
        CityBuildingRoof roof = null;
        // Scans up to the business's current upgradeLevel and keeps the roof of the last matching
        // entry.
        for (int i = 0; i <= upgradeLevel; i++)
        {
            foreach(CityBuilding.UpgradeLevelLook look in looksByUpgradeLevel) {
                if (i == look.level) {
                    roof = look.roofPrefab;
                }
            }
        }
        return roof;
    }

    private void removeAllFloors()
    {
        Rendering.DestroyChildrenImmediate(floorsRectT.transform);
    }

    private void removeAllDecorations()
    {
        Rendering.DestroyChildrenImmediate(decorationsRectT.transform);
    }

    private void refreshBuildingSize()
    {   
        // The floor layout is refreshed first so each floor rect has its final height before the
        // heights are summed.
        floorsRectT.GetComponent<VerticalLayoutGroupVariableRowHeight>().Refresh();
        // Example: a base of 100, three floors of 80 and a roof of 40 set the building's height to
        // 380.
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, baseHeight + floorsHeight + roofHeight);

    }

    public void BuildingHitGround()
    {
		AudioHelper.Play("building_drop");
		// Uses the same values as Shake's defaults; Shake does nothing while a PerlinShake is
		// already on the city area.
		CityArea.Shake(0.4f, 30f, 20f);
    }

    public void BuildingShake()
    {
        animComponent.Play("BuildingShake", PlayMode.StopAll);
    }
}
