using UnityEngine;

public class script_storeBook : MonoBehaviour
{
    // Components
    Globals global;
    public Animator animator;

    void Awake()
    {
        // Only caches Globals, which needs a scene object named "Globals" carrying that component.
        global = GameObject.Find("Globals").GetComponent<Globals>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
