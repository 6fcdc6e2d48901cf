/*
 * A truck that plays a looping noise and an animation and can be tapped. A tap pushes nearby 2D
 * rigidbodies, collects a random drop, shows feedback, spawns an explosion and destroys the truck.
 * If the animation ends before any tap, Update removes the truck.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class RandomizedDropTruck : MonoBehaviour, IPointerDownHandler
{
    public GameObject explosionPrefab;
    public Vector3 explosionOffset;
    public Vector2 explosionForce = new Vector2(40, 100);
    public float explosionRadius = 300f; // pixels
    AudioObject truckNoise;

    public void Start()
    {
        truckNoise = AudioHelper.Play("truck_noise");
    }

    void OnDestroy()
    {
        if (truckNoise != null)
        {
            truckNoise.Stop();
        }
    }

    void Update()
    {
        // The noise is stopped as soon as sound effects are turned off, even mid-drive.
        if (truckNoise != null && !GameDataManager.Instance.Data.GameOptions.SoundFxEnabled)
        {
            truckNoise.Stop();
        }
        if (!isAnimating)
        {
            // The truck is removed once its Animation stops playing.
            DestroyImmediate(gameObject);
        }
    }

    public bool isAnimating
    {
        get { return GetComponent<Animation>().isPlaying; }
    }

    public void OnClick()
    {
        // OnPointerDown never reads its event data, so passing null works.
        OnPointerDown(null);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Vector3 truckPosition = transform.position;
        var pos = new Vector2(truckPosition.x, truckPosition.y);

        // Cast non-zero distance Ray to process  all 2D Colliders
        RaycastHit2D[] hits = Physics2D.CircleCastAll(pos, explosionRadius, Vector2.zero);
        
        // for every hit
        foreach (var hit in hits)
        {
            // if hit body is not null
            if (hit.rigidbody != null)
            {
                // add explosion force
                hit.rigidbody.AddForceAtPosition(explosionForce, pos, ForceMode2D.Impulse);
            }
        }
        
        var randomType = GetRandomDropType();
        var result = DropManager.Instance.CollectDrop(randomType);
        // This counter also controls ad drops: GetRandomDropType offers none until it is at least
        // 1.
        GameDataManager.Instance.Data.RandomDropsCollected++;

        if (result.cashDropped > 0)
        {
            var msg = "+ $" + NumberFormat.LetterSuffix(result.cashDropped, 2);
            TopMessageManager.ShowMessage(msg);
            // The position is captured now because the truck is destroyed below, before the
            // delayed text appears 0.2 s later.
            Vector3 pos2 = transform.position;
            CoroutineManager.DoLater(() =>
            {
                var fade = FadingText.Show(msg, pos2, UIColors.Instance.CashMessageColor);
                fade.label.fontSize = 75;
                fade.AddOutline(Color.black, 3f);
                fade.Refresh();
            }, 0.2f);
        } 
        else if (result.staminaDropped > 0)
        {
            AmmoCollectAnimation.ShowAnimation(transform.position, result.staminaDropped, -1);
        }

        // The explosion is parented to the truck's parent so that it survives the truck's
        // destruction.
        GameObject explosionInstance = PrefabHelper.AddChildGameObject(explosionPrefab, transform.parent);
        explosionInstance.transform.position = transform.position + explosionOffset; 

        AudioHelper.Play("truck_explosion");
        Destroy(gameObject);
    }

    DropManager.DropType GetRandomDropType()
    {
        var potentialDrops = new List<DropManager.DropType>() { DropManager.DropType.StaminaDrop, DropManager.DropType.CashDrop };

        // Only add Videos if...
        // - Business booster is not active or user has no ammo
        // - and they have collected a random drop before..
        bool skipAdDrops = PowerUpManager.Instance.IsPowerupActive(Core.Model.PowerUpType.BusinessBooster) && (GameDataManager.Instance.Data.FightSaveData.StaminaBalance > 0);
        // Ad drops are skipped when the booster is active and stamina remains, or when no drop has
        // been collected yet.
        skipAdDrops = skipAdDrops || GameDataManager.Instance.Data.RandomDropsCollected < 1;
        if (!skipAdDrops)
        {
            // Make sure the ad is looking good
            if (WatchAdForAmmoDialog.IsAvailable && GameConstants.Instance.GetBool("adForAmmoTruckEnabled", true))
            {
                potentialDrops.Add(DropManager.DropType.AdForAmmo);
            }
            if (WatchAdForGemsDialog.IsAvailable && GameConstants.Instance.GetBool("adForGemsTruckEnabled", true))
            {
                potentialDrops.Add(DropManager.DropType.AdForGems);
            }
            if (WatchAdForCashDialog.IsAvailable && GameConstants.Instance.GetBool("adForCashTruckEnabled", true))
            {
                potentialDrops.Add(DropManager.DropType.AdForMoney);
            }
        }

        var potentialDropsArray = potentialDrops.ToArray();
        // The pick is uniform, so with stamina, cash and two available ads each has a one-in-four
        // chance.
        var randomDrop = ArrayHelper.RandomElement(ref potentialDropsArray);

        if (!TutorialManager.Instance.IsTutorialOver)
        {
            // During the tutorial, the random pick is overridden with stamina.
            randomDrop = DropManager.DropType.StaminaDrop;
        }

        return randomDrop;
    }
}
