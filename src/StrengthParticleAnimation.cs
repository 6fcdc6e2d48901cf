/*
 * Plays a particle effect at the screen's center anchor. When a message is given, a large outlined
 * text in the prefab's color follows 0.2 seconds later. The instance destroys itself after
 * particleAnimationLength seconds.
 */
using UnityEngine;
using System.Collections;

public class StrengthParticleAnimation : MonoBehaviour
{
	public Color messageColor;
	
	public float particleAnimationLength = 3f;
	
	public static void Play(string message)
	{
		StrengthParticleAnimation particles = PrefabReference
			.GetInstance<StrengthParticleAnimation>(
				"Animation/StrengthParticle",
				SceneRoot.Instance.centerAnchor);
		
		particles.transform.localPosition = Vector3.zero;
		
		// A null or empty message plays the particles only.
		if (!string.IsNullOrEmpty(message))
		{
			CoroutineManager.DoLater( () =>
				{
					var msg = FadingText.Show(message, SceneRoot.Instance.centerAnchor.position, particles.messageColor);
					msg.label.fontSize = 150;
					msg.AddOutline(Color.black, 3f);
				}, 0.2f);
		}
	}
	
	IEnumerator Start()
	{
		yield return new WaitForSeconds(particleAnimationLength);
		
		Destroy(gameObject);
	}
}
