/*
 * Moves a UI bullet in its parent's local space toward a random point on a boss. On arrival it
 * reports the hit to BossManager, clears its per-shot fields and returns itself to its BulletPool.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bullet : MonoBehaviour {

    public float speed;
    public Vector3 targetPosition{ get; protected set; }
    public Vector3 targetPositionWorld { get { return transform.parent.TransformPoint(targetPosition); } }

    public Image bulletImage;
    public Vector3 startPositionWorld;
    public Vector3 targetPositionOffset;
    public Vector3 directionVector;

    public bool isFromAutoAttack;
    public bool isFromPunch;

    public double attackMultiplier;
    public double attackStrength;

    public bool isCritical;

    public Core.Model.Boss.HitWithBulletResult bossHitResult;

    [HideInInspector] public BulletPool pool;

    void Awake(){
        if(bulletImage != null)
            bulletImage.enabled = false;
    }

    /// <summary>
    /// Rotates the bullet so that its x axis points along the path. For example, a target straight
    /// above gives 90 degrees.
    /// </summary>
    public virtual void TargetBoss(BossCharacter boss){
        targetPosition = boss.RandomBulletTarget;

        startPositionWorld = transform.position;
        directionVector = (targetPosition - transform.localPosition).normalized;
        var dir = targetPosition - transform.localPosition;
        var angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

    }

    protected virtual void Update(){

        Vector3 pos = transform.localPosition;

        //Adjust position
        pos = Vector3.MoveTowards(pos, targetPosition, speed * Time.deltaTime);
        transform.localPosition = pos;

        // Anything within one unit counts as a hit. The fields are cleared after OnBulletHit, so
        // the manager can still read them, and before the bullet goes back to the pool for reuse.
        if(Vector3.Distance(pos, targetPosition) <= 1){
            BossManager.Instance.OnBulletHit(this);
            
		    isFromAutoAttack = isCritical = false;
		    attackMultiplier = attackStrength = 0;
            isFromPunch = false;
			targetPosition = Vector3.zero;
			bossHitResult = null;
            pool.Release(this);

        }

       
    }
}
