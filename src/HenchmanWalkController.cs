/*
 * Moves a henchman back and forth with a two-state machine whose handlers are found by their Idle_
 * and Walk_ name prefixes after Initialize in Awake. Idle waits a random time between minIdleTime
 * and maxIdleTime, then Walk picks a random target x between the character's henchman bounds and
 * moves there at walkSpeed. While walking, the rig turns to face the target and the y position
 * follows this henchman's boss number relative to the current main boss. Walking ends on arrival,
 * on the boss's death or when the animator leaves its Walk state.
 */
using UnityEngine;
using MonsterLove.StateMachine;

public class HenchmanWalkController : StateBehaviour
{
    public float walkSpeed = 10f;

    private int idleAnimationTrigger = Animator.StringToHash("Idle");
    private int walkAnimationTrigger = Animator.StringToHash("Walk");

    private Vector3 lookLeftRotation = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// A -180 degree turn about Y mirrors the rig, so this faces right while zero faces left.
    /// </summary>
    private Vector3 lookRightRotation = new Vector3(0f, -180f, 0f);

    public float minIdleTime;
    public float maxIdleTime;

    public float walkToPosX;

    /// <summary>
    /// Compared with TimeHelper.Now in Idle_Update, so it uses the same clock.
    /// </summary>
    private double whenToLeaveIdle;

    [System.Serializable]
    public enum AnimStates
    {
        Idle,
        Walk
    }

    private void Awake()
    {
        Initialize<AnimStates>();
    }

    private void Start()
    {
        ChangeState(HenchmanWalkController.AnimStates.Idle);
    }

    private float minXPos
    {
        get { return character.henchmenMinXPos; }
    }
    private float maxXPos
    {
        get { return character.henchmenMaxXPos; }
    }

    private RectTransform characterRectT
    {
        get { return GetComponent<RectTransform>(); }
    }
    private RectTransform bossRigRectT
    {
        get { return character.bossRigRectT; }
    }

    private Animator animatorRig
    {
        get { return character.bossRigRectT.GetComponent<Animator>(); }
    }

    private HenchmanCharacter character
    {
        get { return GetComponent<HenchmanCharacter>(); }
    }

    private void Idle_Enter()
    {
        animatorRig.SetTrigger(idleAnimationTrigger);
        whenToLeaveIdle = TimeHelper.Now + Random.Range(minIdleTime, maxIdleTime);
    }

    private void Idle_Update()
    {
        if (TimeHelper.Now >= whenToLeaveIdle)
        {
            ChangeState(HenchmanWalkController.AnimStates.Walk);
        }
    }

    private void Walk_Enter()
    {
        animatorRig.SetTrigger(walkAnimationTrigger);
        walkToPosX = Random.Range(minXPos, maxXPos);
    }

    private void Walk_Update()
    {
        Vector2 charPos = characterRectT.anchoredPosition;

        // Example: main boss 5 and this henchman's boss 3 give 9 - 2 = 7, so y becomes 7 ninths of
        // maxBossYPosition; a henchman of the main boss itself gets 9, the full height.
        int numBossesAboveMe = 9 - (BossManager.Instance.CurrentMainBossNumber - character.boss.bossNumber);
        float ySpacingPerBoss = BossManager.Instance.maxBossYPosition / 9f;

        bool isCurrentState = character.animationController.GetCurrentAnimatorStateInfo(0).IsName("Walk");

        charPos.y = numBossesAboveMe * ySpacingPerBoss;
        // Returns to Idle when the boss has no hp left, when within 0.1 of the target x, or when
        // layer 0 of the character's animator is not in a state named "Walk".
        if (character.boss.data.hp <= 0 || Mathf.Abs(walkToPosX - charPos.x) <= .1f || !isCurrentState)
        {
            ChangeState(HenchmanWalkController.AnimStates.Idle);
        }
        else
        {
            // Steps at most walkSpeed times the smoothed frame time each frame, and MoveTowards
            // never passes the target.
            charPos.x = Mathf.MoveTowards(charPos.x, walkToPosX, Time.smoothDeltaTime * walkSpeed);
            characterRectT.anchoredPosition = charPos;
            // Compared after the move, so the rig faces the side the target still lies on.
            bossRigRectT.localEulerAngles = walkToPosX > characterRectT.anchoredPosition.x ? lookRightRotation : lookLeftRotation;
        }
    }
}
