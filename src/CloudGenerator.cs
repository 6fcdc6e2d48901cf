/*
 * Spawns random cloud prefabs as children at this object's position, up to a cap, at random
 * intervals. At start it spreads several clouds across the screen. Start and Update both use
 * generateCloud, which sets the next spawn time on success.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour
{
    public GameObject[] clouds;
    public float minSeconds = 5;
    public float maxSeconds = 30;
    public int numStartingClouds = 5;
    public int maxClouds = 6;

    private float nextCloudGenerateTime;

    // Use this for initialization
    void Start ()
    {
        // Orthographic size is half the view height, so size 5 at 1920x1080 gives 10 high and
        // about 17.8 wide.
        float screenHeight = TaggedObjects.UICamera.orthographicSize * 2f;
        float screenWidth = screenHeight * Screen.width / Screen.height;
        float slice = screenWidth / numStartingClouds;
        float slicesTotal = slice;
        float minSpaceBetween = screenWidth * .1f;
        float maxSpaceBetween = screenWidth * .25f;
        for (int i = 0; i < numStartingClouds; i++)
        {
            GameObject cloudOb = generateCloud();
            if (cloudOb != null)
            {
                // Starting clouds count as already seen, so leaving view destroys them.
                cloudOb.GetComponent<Cloud>().hasBeenVisible = true;

                slicesTotal += slice + Random.Range(minSpaceBetween,maxSpaceBetween);
                cloudOb.transform.position += new Vector3(slicesTotal,0,0);
            }
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Time.time > nextCloudGenerateTime)
        {
            generateCloud();
        }

    }

    GameObject generateCloud()
    {
        // At the cap the timer is not reset, so Update retries every frame.
        if (GetComponentsInChildren<Cloud>().Length >= maxClouds)
        {
            return null;
        }

        float delay = Random.Range(minSeconds,maxSeconds);
        int randomCloudIndex = Random.Range(0,clouds.Length);
        GameObject cloudObject = PrefabHelper.AddChildGameObject(clouds[randomCloudIndex],transform);
        cloudObject.transform.localScale = Vector3.one;
        cloudObject.transform.position = transform.position;
        nextCloudGenerateTime = Time.time + delay;
        return cloudObject;
    }
}
