/*
 * Flying reputation icon. ShowAnimation spawns it at a position and schedules a "+1 reputation"
 * text after the prefab's messageDelayTime. Each frame the icon scales by scaleAnimCurve and moves
 * toward the skill points button along moveAnimCurve. Once hudHitTime has passed it fires that
 * button's hit effect a single time, and it destroys itself once t passes moveAnimLen.
 */
using UnityEngine;
using ExtensionMethods;

public class SkillPointCollectAnimation : MonoBehaviour
{
	public AnimationCurve moveAnimCurve;
	public AnimationCurve scaleAnimCurve;
	
	public float messageDelayTime;

	public float hudHitTime;

	private float t;
	private Vector3 moveTargetPos;
	private Vector3 appearTargetPos;
	private Transform trans;
	private float moveAnimLen;
	private float totalAnimLen;
	private bool hasHitHud;
	private Vector3 scale;

	public void AnimationFinished()
	{
		CashInButtonUI.Instance.PlayHitAnimation();
		Destroy(gameObject);
	}

	// Use this for initialization
	void Start ()
	{
		trans = GetComponent<Transform>();
		moveTargetPos = SkillPointsButton.Instance.transform.position;
		moveAnimLen = moveAnimCurve.TimeAtLastFrame();
		hasHitHud = false;
	}

	// Update is called once per frame
	void Update ()
	{
		t += Time.deltaTime;

		scale.x = scale.y = scale.z = scaleAnimCurve.Evaluate(t);
		trans.localScale = scale;
		
		if (t >= hudHitTime && !hasHitHud)
		{
			hasHitHud = true;
			SkillPointsButton.Instance.Hit();
		}

		if (t <= moveAnimLen)
		{
			Show();
			
			float vY = moveAnimCurve.Evaluate(t);
			// This lerps from the current position, not the start, so the curve value is the share
			// of the remaining gap covered this frame; at 0.5 the gap halves every frame.
			trans.position = Vector3.Lerp(transform.position, moveTargetPos, vY);
		}
		else
		{
			Destroy(gameObject);
		}

	}

	public void Show()
	{
		GetComponent<UnityEngine.UI.Image>().enabled = true;
	}

	public void Hide()
	{
		GetComponent<UnityEngine.UI.Image>().enabled = false;
	}

	public static void ShowAnimation(Vector3 pos)
	{
		var anim = PrefabReference.GetReference<SkillPointCollectAnimation>("Animation/SkillPointCollect");
		var animInstance = PrefabHelper.AddChild(anim, TaggedObjects.WeaponCollectRoot);

		animInstance.transform.position = pos;
		
		CoroutineManager.DoLater( () =>
			{
				var msg = FadingText.Show("+1 reputation", pos + new Vector3(0, 10, 0), Color.yellow);
				msg.AddOutline(Color.black, 3f);
				msg.label.fontSize = 75;
			},
			anim.messageDelayTime);
	}
}
