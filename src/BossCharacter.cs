/*
 * Presents one boss or henchman on screen: its health bar and HP label, damage text on hits, a hit
 * squash from hitScaleCurve, and a physics knockback and death scale before the object is
 * destroyed. Start builds the main boss model from its config and calls Appear to drop the model
 * lower, and Update then moves it back up at bossAppearSpeed. OnBossHit records the hit time that
 * Update uses to choose a scale curve. Once didKill is reported, PlayDeathAnimation turns on
 * physics and Update destroys the object after the death curve ends.
 */
using UnityEngine;
using UnityEngine.UI;
using ExtensionMethods;
using Core.Model;

public class BossCharacter : MonoBehaviour {

    public Boss boss;
    public GameObject healthBarRoot;
    public Image healthBar;
    public Rigidbody2D bossRigidBody;
    public RectTransform bossRigRectT;

    public Transform bulletTargetTransform;
    public Vector3 BulletTargetCenter{
        get{
            return new Vector3(transform.localPosition.x, bulletTargetTransform.localPosition.y);
        }
    }
    /// <summary>
    /// Main bosses get a jitter box of ±45 by ±60 around BulletTargetCenter (15% of 300 and 400).
    /// Henchmen get ±22.5 by ±26.25, so their shots spread over a smaller body.
    /// </summary>
    public Vector3 RandomBulletTarget
    {
        get
        {
            float startOffsetX = isHenchmen ? 150f : 300;
            float startOffsetY = isHenchmen ? 175f : 400;

            float startOffsetXRand = startOffsetX * 0.15f;
            float startOffsetYRand = startOffsetY * 0.15f;

            Vector3 randomOffset = new Vector3(
                Random.Range(-1 * startOffsetXRand, startOffsetXRand),
                Random.Range(-1 * startOffsetYRand, startOffsetYRand),
                0
            );

            return BulletTargetCenter + randomOffset;
        }
    }
    public Animator animationController;
    public Transform bossModelRoot;
    public BossModel bossModel;
    public Transform bossModelTransform;
    public Text hpLabel;
    public int dmgBaseFontSize;
    public int dmgMinFontSize;
    public int dmgMaxFontSize;

    public AnimationCurve hitScaleCurve;
    public AnimationCurve knockbackCurve;
    public AnimationCurve deathScaleCurve;

    public float knockbackMagnitude;

    public Vector2 killedExplosiveForce;
    public float killedTorque;

    public float killedForceRandomMax;


    public float currentHeight;
    public float currentWidth;
    public float mainBossHeight = 350f;


    public float mainBossDamageTextYArcMult = 1.5f;
    public float mainBossDamageTextXArcMult = 1.5f;

    protected Vector3 henchmanPositionOffset = new Vector3 (0, 225, 0);

    public GameObject bossUiRoot;
    public ParticleSystem appearParticles;
    public ParticleSystem[] deathParticles;

    public float bossPaddingFromTopOfScreen;

    public float bossAppearSpeed;


    /// <summary>
    /// The rigidbody starts kinematic, so the boss holds still until death turns physics on.
    /// </summary>
    void Awake(){
        setPhysicsEnabled(false);
    }
    protected float hitAnimLength;
    protected float knockbackAnimLength;
    protected double timeLastHit;

    public Vector2 bossRigBasePosition;
    protected Vector2 lastHitDirection;

    protected float baseBossScale;

    //Henchmen

    private Vector3 lookLeftRotation = new Vector3(0f, 0f, 0f);
    private Vector3 lookRightRotation = new Vector3(0f, -180f, 0f);

    void Start(){
        bossRigBasePosition = bossRigRectT.anchoredPosition;

        hitAnimLength = hitScaleCurve.TimeAtLastFrame();
        knockbackAnimLength = knockbackCurve.TimeAtLastFrame();

        baseBossScale = bossRigRectT.localScale.x;

        // Henchmen keep the model from their prefab. Only main bosses clear bossModelRoot and add
        // the model named in their config.
        if(!boss.isHenchman){
            Rendering.DestroyChildrenImmediate(bossModelRoot);

            bossModel = PrefabHelper.AddChild<BossModel>(boss.config.bossModel, bossModelRoot);
            bossModelTransform = bossModel.transform;
            if(bossModel == null)
            {
                Debug.LogError("UNABLE TO FIND MODEL FOR BOSS: " + boss.config.bossNumber + ": Boss/" + boss.config.imageName);
            }
            else
            {
                bossModel.transform.localPosition = bossModel.offset;
            }
        }

        // Looked up after the model is added, so a main boss finds its new Animator. It may be
        // null, and hasAnimationController guards that case.
        animationController = bossModelRoot.GetComponentInChildren<Animator>();

        Appear(true);

        Refresh();
    }

    protected double _bossHpLastTimeLabelUpdated = -1;
    public virtual void Refresh()
    {
        bool isCurrentBoss = BossManager.Instance.CurrentBossNumber == boss.bossNumber;

        // A current boss at zero or less HP that has not attacked gets RefreshData before its bar
        // is drawn.
        if (isCurrentBoss && !boss.data.hasAttacked && boss.data.hp <= 0)
        {
            boss.RefreshData();
        }

        if (!isHenchmen)
        {
            // Height is the smaller of mainBossHeight and the content area minus the top padding.
            // For example, a 600 area with 300 padding gives 300.
            currentHeight = Mathf.Min(mainBossHeight, CityArea.Instance.ContentAreaScreenHeight - bossPaddingFromTopOfScreen);
            healthBarRoot.gameObject.SetActive(isCurrentBoss);
        }

        if (isCurrentBoss)
        {


            // Fraction of max HP. For example, 250 of 1000 fills a quarter of the bar.
            float hpPercent = (float)(boss.data.hp / boss.maxHp);
            healthBar.fillAmount = hpPercent;

            // Refresh runs every frame, so the label text is rebuilt only when hp has changed. The
            // starting value of -1 forces the first write.
            if (boss.data.hp != _bossHpLastTimeLabelUpdated)
            {
                hpLabel.text = NumberFormat.LetterSuffix(boss.data.hp, 1);
                _bossHpLastTimeLabelUpdated = boss.data.hp;
            }
        }
    }

    public void OnBossHit(Bullet bullet){

        if(bullet == null){
            Debug.LogError("OnBossHit bullet was Null");
            return;
        }

        float outlineWidth = 1;
        Color critColor = Color.yellow;
        Color dmgColor = Color.red;
        Color outlineColor = new Color(0, 0, 0, 0.6f);

        bool shouldFlip = bullet.startPositionWorld.x > bullet.targetPositionWorld.x;
        // The base size is scaled by attackMultiplier and clamped to the min and max. For example,
        // base 30 × 1.5 = 45 with max 40 gives 40. Punches then override this with min/1.5 and
        // criticals with max, and criticals win when both apply.
        int fontSize = Mathf.RoundToInt( Mathf.Max(dmgMinFontSize, Mathf.Min(dmgMaxFontSize, dmgBaseFontSize * (float)bullet.attackMultiplier)));

        if(bullet.isFromPunch)
            fontSize = Mathf.RoundToInt(dmgMinFontSize / 1.5f);
        
        if(bullet.isCritical)
            fontSize = dmgMaxFontSize;

        // Restarts the clock that Update reads for the hit scale curve.
        timeLastHit = TimeHelper.Now;
        lastHitDirection = bullet.directionVector;

        if(hasAnimationController)
        {
            animationController.SetTrigger("Hit");
        }

        if(isHenchmen)
        {
            //Make henchmen face dir they were hit from
            bossRigRectT.localEulerAngles = BossManager.Instance.lastHitStartPositionWorld.x > transform.position.x ? lookRightRotation : lookLeftRotation;
        }
        
        // Criticals send their damage text the opposite way from a normal hit.
        if(bullet.isCritical)
            shouldFlip = !shouldFlip;
        
        DamageText dmgTxt = DamageText.Show(NumberFormat.LetterSuffix(bullet.attackStrength, 0), bullet.targetPositionWorld, shouldFlip);        
        dmgTxt.label.fontSize = fontSize;
        dmgTxt.color = (bullet.isCritical) ? critColor : dmgColor;
        dmgTxt.AddOutline(outlineColor, outlineWidth);
        dmgTxt.UpdateColor();

        if(!isHenchmen)
            dmgTxt.MultiplyArc(mainBossDamageTextXArcMult, mainBossDamageTextYArcMult);

        dmgTxt.transform.SetAsLastSibling();

        if(bullet.isCritical){
            DamageText dmgTxt2 = DamageText.Show("CRITICAL!", bullet.targetPositionWorld + new Vector3(0, 50), shouldFlip);            
            dmgTxt2.color = critColor;
            CityArea.Shake(0.4f, 30, 20);
            dmgTxt2.label.fontSize = dmgMaxFontSize;
            dmgTxt2.AddOutline(outlineColor, outlineWidth + 1);
            dmgTxt2.transform.SetAsLastSibling();
            AudioHelper.Play("attack_critical");
        }

        // Setting the flag stops hit scaling in Update and switches it to the death curve.
        if(bullet.bossHitResult.didKill){
            isBossDead = true;
            PlayDeathAnimation();
        }
    }

    void setPhysicsEnabled(bool enabled){
        bossRigidBody.isKinematic = !enabled;
    }

    protected bool isBossDead;

    protected Vector3 _scale;
    protected Vector2 _shadowAnchorPos;

    protected virtual void Update(){

        // Eases the model back to its rest offset after Appear placed it lower, which makes it
        // rise into view. Henchmen without a BossModel rise to henchmanPositionOffset instead.
        if(bossModel != null){
            bossModelTransform.localPosition = Vector3.MoveTowards(bossModelTransform.localPosition, bossModel.offset, bossAppearSpeed * Time.deltaTime);
        } else if(isHenchmen){
            bossModelTransform.localPosition = Vector3.MoveTowards(bossModelTransform.localPosition, henchmanPositionOffset, bossAppearSpeed * Time.deltaTime);
        }

        float timeSinceLastHit = (float)(TimeHelper.Now - timeLastHit);

        // PlayDeathAnimation resets timeLastHit, so a dead boss is destroyed once the death curve
        // has played from the kill. While CashInAnimation plays, a living boss also follows the
        // death curve.
        if(isBossDead && timeSinceLastHit >= deathScaleCurve.TimeAtLastFrame()){
            Destroy(gameObject);
            return;
        } else if(!isBossDead && !CashInAnimation.IsPlaying){

            // After the hit curve ends, the scale returns to baseBossScale.
            if(timeSinceLastHit < hitAnimLength){
                _scale.x = _scale.y = _scale.z = hitScaleCurve.Evaluate(timeSinceLastHit) * baseBossScale;
            } else {
                _scale.x = _scale.y = _scale.z = baseBossScale;
            }
        } else {
            _scale.x = _scale.y = _scale.z = deathScaleCurve.Evaluate(timeSinceLastHit) * baseBossScale;
        }

        bossRigRectT.localScale = _scale;

        Refresh();
    }

    /// <summary>
    /// Boss numbers that are multiples of 10 are main bosses and all others are henchmen. For
    /// example, 30 is a main boss and 27 is a henchman.
    /// </summary>
    bool isHenchmen{ get{ return !((boss.bossNumber % 10 == 0 )); } }

    public void Appear(bool playParticles = true)
    {

        Rendering.SetActiveWidgets(transform, true);

        bool isCurrentBoss = BossManager.Instance.CurrentBossNumber == boss.bossNumber;
        healthBarRoot.gameObject.SetActive(isCurrentBoss);

        if (bossModel != null)
        {
            // Sets an absolute y of -350, from which Update moves the model up to its offset.
            bossModel.transform.localPosition = new Vector3(bossModel.offset.x, -350, 0);
        }
        else if(isHenchmen)
        {
            bossModelTransform.localPosition = new Vector3(0, -200, 0);
        }

        if (playParticles)
        {
            appearParticles.Play();
        }
    }

    public void PlayDeathAnimation()
    {
        timeLastHit = TimeHelper.Now;
        foreach (ParticleSystem p in deathParticles)
        {
            p.Play();
        }
        bossUiRoot.SetActive(false);

        //Delay physics a slight bit so animations could start before knockback starts,
        //and also to "even out" all henchmen that are knocked back at the "same" time
        CoroutineManager.DoLater(() =>{

            setPhysicsEnabled(true);
            // One random sign sets both the horizontal direction of the impulse and the spin, so
            // the body flies and turns the same way.
            float randNeg = Random.Range(0, 1f) > 0.5f ? 1 : -1;
            // Scales the impulse by a random factor between 1 and killedForceRandomMax.
            float forceRandom = Random.Range(1f, killedForceRandomMax);

            var rndForce = killedExplosiveForce * forceRandom;
            rndForce.x *= randNeg;

            bossRigidBody.AddForceAtPosition(
                rndForce,
                new Vector2(transform.position.x, transform.position.y),
                ForceMode2D.Impulse
            );
            bossRigidBody.AddTorque(killedTorque * randNeg);

        }, 0.1f);
    }
    bool hasAnimationController { get{ return animationController != null; }}
}
