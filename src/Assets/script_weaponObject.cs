/*
 * Marks a pickup object with the weapon it carries.
 */
using UnityEngine;

public class script_weaponObject : MonoBehaviour
{
    public WeaponType weapon;
}
