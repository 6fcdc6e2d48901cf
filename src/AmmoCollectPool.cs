/*
 * Keeps a reusable set of ammo-collect animations so that showing one does not instantiate a
 * prefab each time. Start preloads numToPreload hidden instances. GetAmmo pops the last pooled
 * instance, shows it and tracks it as active, and Release reverses those steps and returns it to
 * the pool. Instance is set in Awake but the lists are created in Start, so GetAmmo and Release
 * must not be called before Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmmoCollectPool : MonoBehaviour {

    public AmmoCollectAnimation objectPrefab;
    List<AmmoCollectAnimation> ammoPool;
    List<AmmoCollectAnimation> activeAmmo;

    public static AmmoCollectPool Instance{ get; protected set;} 
    public int totalInstanceCount{ get; protected set;}
    public int numToPreload = 50;

    public int activeInstanceCount{
        get{ return activeAmmo == null ? 0 : activeAmmo.Count; }
    }

    /// <summary>
    /// Sums ammoAmountAnimating over the active animations, and gives zero before Start or when
    /// none are active.
    /// </summary>
    public int totalAmmoCollecting {
        get{
            if(activeAmmo == null || activeAmmo.Count == 0){
                return 0;
            } else {

                int total = 0;
                foreach(var ammo in activeAmmo){
                    total += ammo.ammoAmountAnimating;
                }
                return total;
            }
        }
    }

    void Awake(){
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        activeAmmo = new List<AmmoCollectAnimation>();
        ammoPool = new List<AmmoCollectAnimation>(numToPreload);

        for(int i = 0; i < numToPreload; ++i ){
            addObjectToPool();
        }
	}

    public void Release(AmmoCollectAnimation ammo){
        activeAmmo.Remove(ammo);        
        ammo.enabled = false;
        ammo.ammoAmountAnimating = 0;
        ammo.Hide();

        ammoPool.Add(ammo);
    }

    public AmmoCollectAnimation GetAmmo(){
        // An empty pool grows by one instance, and nothing caps it, so totalInstanceCount only
        // ever rises.
        if(ammoPool.Count <= 0){
            addObjectToPool();
        }

        AmmoCollectAnimation ammo = ammoPool[ammoPool.Count-1];
        ammoPool.RemoveAt(ammoPool.Count-1);
        ammo.enabled = true;
        ammo.Show();

        activeAmmo.Add(ammo);
        return ammo;
    }

    AmmoCollectAnimation addObjectToPool(){
        AmmoCollectAnimation ammo = null;
        totalInstanceCount++;
        ammo = PrefabHelper.AddChild<AmmoCollectAnimation>(objectPrefab, transform);
        ammo.gameObject.name="AmmoCollect#" + totalInstanceCount;
        ammo.enabled = false;
        ammo.ammoAmountAnimating = 0;
        ammo.Hide();
        ammoPool.Add(ammo);

        return ammo;
    }

}
