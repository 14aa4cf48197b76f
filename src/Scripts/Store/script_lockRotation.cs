using UnityEngine;

public class script_lockRotation : MonoBehaviour
{
    public GameObject spriteRenderer;
    // Update is called once per frame
    void Update()
    {
        // This runs every frame, so the object keeps zero local rotation however its parent turns.
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
}
