/*
 * Reuses bullet instances, with at most maxPoolSize created. Start preloads numToPreload bullets,
 * GetBullet pops the last pooled bullet and enables it, and Release, called by a bullet when it
 * lands, reparents it under the pool and disables it. When the cap is reached and the pool is
 * empty, the oldest active bullet is taken back and handed out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletPool : MonoBehaviour {

    public Bullet objectPrefab;
    public int numToPreload = 10;
    public int maxPoolSize = 50;

    int totalInstanceCount = 0;
    List<Bullet> bulletObjPool, activeBulletObjs;

	// Use this for initialization
	void Start () {

        activeBulletObjs = new List<Bullet>();
        bulletObjPool = new List<Bullet>(numToPreload);

        for(int i = 0; i < numToPreload; ++i ){
            addObjectToPool();
        }
	
	}

    public void Release(Bullet bullet){
        // A bullet taken back at the cap is released again by its own shot later: only an active
        // one goes back, so none is listed twice.
        if(!activeBulletObjs.Remove(bullet)){
            return;
        }
        bullet.GetComponent<RectTransform>().SetParent(transform, false);
        bullet.enabled = false;

        if(bullet.bulletImage != null)
            bullet.bulletImage.enabled = false;

        bulletObjPool.Add(bullet);

        // Destroys pooled bullets above maxPoolSize and lowers the instance count to match.
        while(bulletObjPool.Count > maxPoolSize){
            var go = bulletObjPool[bulletObjPool.Count - 1];
            bulletObjPool.RemoveAt(bulletObjPool.Count - 1);
            DestroyImmediate(go.gameObject);
            totalInstanceCount--;
        }
    } 

    public Bullet GetBullet(){
        if(bulletObjPool.Count <= 0){
            addObjectToPool();
        }

        Bullet bullet = bulletObjPool[bulletObjPool.Count-1];
        bulletObjPool.RemoveAt(bulletObjPool.Count-1);
        bullet.enabled = true;
        if(bullet.bulletImage != null){
            bullet.bulletImage.enabled = true;
        }

        activeBulletObjs.Add(bullet);
        return bullet;
    }

    Bullet addObjectToPool(){
        Bullet bullet = null;

        if(totalInstanceCount < maxPoolSize){
            totalInstanceCount++;
            bullet = PrefabHelper.AddChild<Bullet>(objectPrefab, transform);
            bullet.pool = this;
            bullet.gameObject.name="Bullet #" + totalInstanceCount;
            bullet.enabled = false;
            bulletObjPool.Add(bullet);
        } else {
            // Reclaims the oldest active bullet. When this is called from GetBullet the pool was
            // empty, so after Release appends that bullet, index 0 is it.
            Release(activeBulletObjs[0]);
            bullet = bulletObjPool[0];
        }

        return bullet;        
    }
}
