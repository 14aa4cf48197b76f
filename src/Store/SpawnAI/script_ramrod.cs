/*
 * Lets other code remove the ramrod object by calling destroySelf.
 */
using UnityEngine;

public class script_ramrod : MonoBehaviour
{
    public void destroySelf()
    {
        Destroy(gameObject);
    }
}
