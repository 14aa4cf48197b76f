/*
 * Pays its worth to the ID of the first player that touches it. collected stops a second trigger
 * from paying again before the deferred Destroy.
 */
using UnityEngine;

public class script_cash : MonoBehaviour
{
    private Globals global;
    public float worth = 7; //the wave reward is dropped in pieces of 7
    bool collected;

    void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && !collected)
        {
            collected = true;
            global.giveMoneyToPlayer(worth, other.GetComponent<script_playerController>().playerID);
            Destroy(gameObject);
        }
    }
}
