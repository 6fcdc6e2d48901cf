/*
 * Drives a helper character that slides on screen while the AutoAttack power-up is active and
 * fires bullets at the current boss. Its state machine runs Idle, then Activated (slide in along
 * appearAnimCurve), then Attack (aim the arm), FireBullet and AttackOrExit, looping back to Attack
 * until the power-up ends. Exit then slides it back out to Idle. Each state's Enter, Update and
 * Exit methods are bound through the state machine's State_Enter and State_Update naming
 * convention, so renaming a state means renaming its methods too.
 */
using UnityEngine;
using ExtensionMethods;
using MonsterLove.StateMachine;

public class AutoAttackCharacter : StateBehaviour {

    [System.Serializable]
    public enum AutoAttackStates{
        Idle,
        Activated,
        Attack,
        RotateArm,
        FireBullet,
        AttackOrExit,
        Exit
    };

    public Transform bulletStartTransform;
    public Transform forwardPoint;
    public PointTowards armToRotate;

    RectTransform rectT;

    public Vector2 offscreenPos;
    public Vector2 onScreenPos;
    public AnimationCurve appearAnimCurve;

    public Animator animatorRig;

    public float timeBetweenAttacks = 0.2f;
    public float timeToRotateArm = 0.05f;

    int idleAnimationTrigger = Animator.StringToHash("Idle");
    int walkAnimationTrigger = Animator.StringToHash("Walk");
    int walkBackwardsAnimationTrigger = Animator.StringToHash("WalkBackwards");
    int fireAnimationTrigger = Animator.StringToHash("Fire");

    Bullet bullet;


    Core.Model.PowerUp powerup;

	void Awake () {

        // Initialize must run before any ChangeState call, and the character starts parked off
        // screen.
        Initialize<AutoAttackStates>();
        rectT = GetComponent<RectTransform>();
        rectT.anchoredPosition = offscreenPos;
	}

    void Start(){
        powerup = Core.Model.PowerUpFactory.ByType(Core.Model.PowerUpType.AutoAttack);

        animatorRig.SetTrigger(walkAnimationTrigger);

        ChangeState(AutoAttackStates.Idle);
    }

    void Idle_Enter(){
        animatorRig.SetTrigger(idleAnimationTrigger);
        rectT.anchoredPosition = offscreenPos;
        armToRotate.PointAtPosition(forwardPoint.position, timeToRotateArm);
    }

    void Idle_Update(){
        if(powerup.IsActivated){
            ChangeState(AutoAttackStates.Activated);
        }
    }

    void Activated_Enter(){
        animatorRig.SetTrigger(walkAnimationTrigger);
    }

    void Activated_Exit(){
        animatorRig.SetTrigger(idleAnimationTrigger);
        armToRotate.PointAtPosition(forwardPoint.position, timeToRotateArm);
    }

    void Activated_Update(){
        // timeInCurrentState restarts on each state change, so the slide-in plays the curve from
        // its start. Once time passes the curve's last key, the position snaps exactly to
        // onScreenPos.
        if(timeInCurrentState <= appearAnimCurve.TimeAtLastFrame()){
            float t = appearAnimCurve.Evaluate(timeInCurrentState);

            rectT.anchoredPosition = Vector3.Lerp(offscreenPos, onScreenPos, t);

        } else {
            rectT.anchoredPosition = onScreenPos;

            ChangeState(AutoAttackStates.Attack);
        }
    }

    void Attack_Enter(){
        animatorRig.SetTrigger(idleAnimationTrigger);
        armToRotate.PointAtPosition(BossManager.Instance.CurrentBossCharacter.bulletTargetTransform.position, timeToRotateArm);
    }

    void Attack_Update(){
        // Fires only after the arm has finished turning toward the boss target.
        if(armToRotate.isPointingAtTarget){
            ChangeState(AutoAttackStates.FireBullet);
        }
    }

    void FireBullet_Enter(){

        animatorRig.SetTrigger(fireAnimationTrigger);
        bullet = BossManager.Instance.FireBulletFrom(bulletStartTransform.position, true);
        bullet.transform.position = bulletStartTransform.position;

        AudioHelper.Play("helper_attack");

        // The reference is dropped at once, because the bullet is not tracked after launch.
        bullet = null;
        ChangeState(AutoAttackStates.AttackOrExit);
    }

    void AttackOrExit_Update(){
        if(!powerup.IsActivated){
            ChangeState(AutoAttackStates.Exit);
        } else if(timeInCurrentState >= timeBetweenAttacks - timeToRotateArm){
            ChangeState(AutoAttackStates.Attack);
        }
    }

    void Exit_Enter(){
        animatorRig.SetTrigger(walkBackwardsAnimationTrigger);
    }

    void Exit_Update(){
        if(timeInCurrentState <= appearAnimCurve.TimeAtLastFrame()){
            float t = appearAnimCurve.Evaluate(timeInCurrentState);

            // Uses the same curve as the slide-in with the endpoints swapped, so the exit mirrors
            // the entry.
            rectT.anchoredPosition = Vector3.Lerp(onScreenPos, offscreenPos, t);

        } else {
            rectT.anchoredPosition = offscreenPos;

            ChangeState(AutoAttackStates.Idle);
        }
    }
}
