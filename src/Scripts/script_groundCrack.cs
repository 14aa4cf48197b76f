/*
 * Places a ground crack when it spawns. It sits just above y = 0, faces a random direction, takes
 * a random uniform size, and can remove itself after a set delay.
 */
using UnityEngine;

public class script_groundCrack : MonoBehaviour
{
    public float minScale;
    public float maxScale;
    public bool selfDestruct;
    public float timeBeforeDestroy;
    // Start is called before the first frame update
    void Start()
    {
        Vector3 pos = transform.position;
        pos.y = 0.001f;
        transform.position = pos;

        // 90 degrees on X tips the object flat; the random Y angle spins it about the vertical.
        Quaternion rot = Quaternion.Euler(90, Random.Range(0f, 360f), 0);
        transform.rotation = rot;

        float randomScale = Random.Range(minScale, maxScale);
        // Z stays 1, since only the flat X and Y axes set the visible size.
        Vector3 scale = new Vector3(randomScale, randomScale, 1);
        transform.localScale = scale;

        if(selfDestruct)
        {
            // Calls destroySelf by name after timeBeforeDestroy seconds.
            Invoke("destroySelf", timeBeforeDestroy);
        }
    }

    private void destroySelf()
    {
        Destroy(gameObject);
    }
}
