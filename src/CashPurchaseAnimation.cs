using UnityEngine;

/// <summary>
/// Coins burst at the screen centre with a cash message. Visual only: the cash is granted by the
/// caller.
/// </summary>
public class CashPurchaseAnimation : MonoBehaviour
{
	public float animationLength = 3f;

	public static void Play(double cash)
	{
		Play("+ $" + NumberFormat.LetterSuffix(cash, 2).Trim());
	}

	public static void Play(string message)
	{
		CashPurchaseAnimation anim = PrefabReference.GetInstance<CashPurchaseAnimation>("Animation/CashPurchase", SceneRoot.Instance.centerAnchor);
		anim.transform.localPosition = Vector3.zero;

		var msg = FadingText.Show(message, SceneRoot.Instance.centerAnchor.position, UIColors.Instance.CashMessageColor);
		msg.label.fontSize = 150;
		msg.AddOutline(Color.black, 3f);
	}

	void Start()
	{
		Destroy(gameObject, animationLength);
	}
}
