/*
 * On Awake, replaces each flagged Euler axis of this object's rotation with a random angle from 0
 * to 360 degrees, keeping the unflagged axes as they were.
 */
using UnityEngine;

public class script_startWithRandomRotation : MonoBehaviour
{
    public bool x;
    public bool y;
    public bool z;

    private float xAngle;
    private float yAngle;
    private float zAngle;

    private void Awake()
    {
        Quaternion currentRotation = transform.rotation;
        Vector3 currentAngle = currentRotation.eulerAngles;

        // With no axis flagged, the rotation is rebuilt from its own Euler angles, leaving the
        // orientation unchanged.
        if(x == true)
        {
            xAngle = UnityEngine.Random.Range(0f,360f);
            currentAngle.x = xAngle;
        }
        if(y == true)
        {
            yAngle = UnityEngine.Random.Range(0f, 360f);
            currentAngle.y = yAngle;
        }
        if (z == true)
        {
            zAngle = UnityEngine.Random.Range(0f, 360f);
            currentAngle.z = zAngle;
        }

        transform.rotation = Quaternion.Euler(currentAngle);
    }

}
