/*
 * Moves a cloud sideways at a random speed from a random height, and destroys it on leaving the
 * view once it has been seen.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{

    public float minMoveSpeed;
    public float maxMoveSpeed;
    public float moveSpeed;
    public float minYPos = 600f;
    public float maxYPos = 730f;
    public bool hasBeenVisible = false;

    // Use this for initialization
    void Start ()
    {
        moveSpeed = Random.Range(minMoveSpeed,maxMoveSpeed);
        Vector3 pos = transform.position;
        pos.y = Random.Range(minYPos,maxYPos);
        transform.position = pos;
    }

    // Update is called once per frame
    void Update ()
    {
        Vector3 pos = transform.position;
        // Speed is in units per second, since it is scaled by frame time.
        pos.x += Time.smoothDeltaTime * moveSpeed;
        transform.position = pos;
    }

    void OnBecameVisible()
    {
        hasBeenVisible = true;
    }

    void OnBecameInvisible()
    {
        // Without the flag, a cloud that never entered the view would not be destroyed here.
        if (hasBeenVisible)
        {
            Destroy(gameObject);
        }
    }

}
