/*
 * Shows whether a store object is usable. Its mesh takes the unlit material during intermission
 * and the lit one otherwise, checked every frame against the shared Globals state. The indicator
 * is switched on once, at Awake.
 */
using UnityEngine;

public class script_lastMinuteAmmo : MonoBehaviour
{
    private Globals global;
    public GameObject storeObject;
    public GameObject indicator;
    public Material lit;
    public Material unlit;

    void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();
        indicator.SetActive(true);
        storeObject.GetComponent<MeshRenderer>().material = lit;
    }

    // Update is called once per frame
    void Update()
    {
        checkForUpdate();
    }

    void checkForUpdate()
    {
        // Comparing first means the material is reassigned only when the intermission state has
        // flipped, not every frame.
        Material current = storeObject.GetComponent<MeshRenderer>().sharedMaterial;
        
        if(global.intermission == true)
        {
            if (current != unlit)
            {
                storeObject.GetComponent<MeshRenderer>().material = unlit;
            }
        }
        else
        {
            if (current != lit)
            {
                storeObject.GetComponent<MeshRenderer>().material = lit;
            }
        }
    }
}
