/*
 * Data asset naming the object that bullets of this kind use.
 */
using UnityEngine;

public class BulletType : ScriptableObject
{
    public GameObject bulletObject;
}
