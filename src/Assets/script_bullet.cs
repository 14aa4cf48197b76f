using UnityEngine;

public class script_bullet : MonoBehaviour
{
    [HideInInspector] public float damage;
    [HideInInspector] public float timeAlive;
    [HideInInspector] public float bulletSpeed;
    [HideInInspector] public float knockbackAmount;
    [HideInInspector] public Vector3 knockbackDirection;
    [HideInInspector] public WeaponType weaponType;
    [HideInInspector] public BulletType bulletType;
    [HideInInspector] public Vector3 positionOfPlayerWhoShotMe;
    [HideInInspector] public int idOfPlayerWhoShotMe;
    [HideInInspector] public int weaponUpgrades_ricochet;
}
