/*
 * Publishes the bomb to Globals. Awake marks a bomb as existing at its spot; each frame the bomb
 * follows the holding player while bombHeld is set, then records its position.
 */
using UnityEngine;

public class script_bomb : MonoBehaviour
{
    private Globals global;

    void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();
        global.bombExists = true;
        global.bombLocation = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (global.bombHeld)
        {
            transform.position = global.playerHoldingBomb.transform.position;
        }
        global.bombLocation = transform.position;
    }
}
