/*
 * Keeps the most recently awakened city area as a static Instance and offers static helpers that
 * push nearby 2D rigidbodies with an impulse and shake the area's game object. Shake reads
 * Instance, so it needs an area to have run Awake first.
 */
using UnityEngine;

public class CityArea : MonoBehaviour
{
    public static CityArea Instance { get; protected set; }

    void Awake()
    {
        Instance = this;
    }

    public float ContentAreaScreenHeight
    {
        get
        {
            return GetComponent<RectTransform>().rect.height;
        }
    }

    public static void AddExplosiveForce(Vector3 position, Vector2 explosionForce, float explosionRadius)
    {
        Vector2 pos2d = new Vector2(position.x, position.y);

        // A circle cast with a zero direction does not travel, so it only returns colliders that
        // overlap the circle at the given position.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(pos2d, explosionRadius, Vector2.zero);

        foreach (RaycastHit2D hit in hits)
        {
            if (hit.rigidbody != null)
            {
                hit.rigidbody.AddForceAtPosition(explosionForce, pos2d, ForceMode2D.Impulse);
            }
        }
    }

	public static void Shake(float duration = 0.4f, float magnitude = 30f, float speed = 20f)
	{
		if (Instance.GetComponent<PerlinShake>() != null) //Prevent double shaking
		{
			return;
		}
		
		PerlinShake shaker = PerlinShake.AddTo(Instance.gameObject);
		// Magnitude and speed are divided by three before the shaker gets them, so the defaults 30
		// and 20 become 10 and about 6.67.
		shaker.magnitude = magnitude/3f;
		shaker.duration = duration;
		shaker.speed = speed/3f;
		shaker.removeAfterShake = true;
		shaker.PlayShake();
	}
}
