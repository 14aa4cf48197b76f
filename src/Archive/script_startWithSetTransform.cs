/*
 * On Awake, overwrites chosen position components and Euler rotation components of this object
 * with fixed inspector values; each flag controls one axis, and unflagged axes keep the values the
 * object already had.
 */
using UnityEngine;

public class script_startWithSetTransform : MonoBehaviour
{
    public bool force_pX;
    public bool force_pY;
    public bool force_pZ;
    public float pX;
    public float pY;
    public float pZ;

    public bool force_rX;
    public bool force_rY;
    public bool force_rZ;
    public float rX;
    public float rY;
    public float rZ;

    private void Awake()
    {
        //Position
        Vector3 position = transform.position;

        if(force_pX == true)
        {
            position.x = pX;
        }
        if (force_pY == true)
        {
            position.y = pY;
        }
        if (force_pZ == true)
        {
            position.z = pZ;
        }

        //Rotation
        Vector3 rotation = transform.rotation.eulerAngles;

        if (force_rX == true)
        {
            rotation.x = rX;
        }
        if (force_rY == true)
        {
            rotation.y = rY;
        }
        if (force_rZ == true)
        {
            rotation.z = rZ;
        }

        // Both are written only after all flags are checked, so position and rotation are each
        // assigned once.
        transform.position = position;
        transform.rotation = Quaternion.Euler(rotation);
    }

}
