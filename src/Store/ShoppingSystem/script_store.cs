/*
 * Each frame, shows the store object and its indicator while the shared Globals object reports
 * intermission, and hides both otherwise.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using HeroSpace;

public class script_store : MonoBehaviour
{
    //Components
    Globals global;
    public GameObject storeObject;
    public GameObject indicator;

    void Awake()
    {
       global = GameObject.Find("Globals").GetComponent<Globals>();

    }

    // Update is called once per frame
    void Update()
    {
        storeObject.SetActive(global.intermission);
        indicator.SetActive(global.intermission);
    }
}
