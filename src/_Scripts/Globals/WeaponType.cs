/*
 * Data asset describing one weapon: its store listing, looks, firing and bullets.
 */
using UnityEngine;
using HeroSpace;

public class WeaponType : ScriptableObject
{
    [Header("Store")]
    public float price;
    public int catagory; //0 pistol, 1 shotgun, 2 machine gun, 3 hi-tech
    public string storeDescription;
    public WeaponCatagory primaryCatagory;
    public WeaponCatagory secondaryCatagory;
    public Sprite storeSprite;

    [Header("Visuals")]
    public Material[] matFrames;
    public Material spriteMat;
    public bool animationStopsWhenReleased;
    public AudioClip sound_shoot;

    [Header("Shooting")]
    public int clipSize;
    public int ammoCostPerShot;
    public bool automatic;
    public float timeBetweenShots;
    public float reloadTime;
    public float knockbackAmount;

    [Header("Bullets")]
    public BulletType bulletType;
    public int bulletsPerShot;
    public float accuracyOffset;
    public float bulletTimeAlive;
    public float damage;
    public bool damageInDPS;
    public float bulletSpeed;
    public float bulletKnockback;
    /// <summary>
    /// script_bullet removes a bullet after this many enemy hits; at zero or below, the bullet
    /// damages no enemy.
    /// </summary>
    public int enemyHitCount;
    /// <summary>
    /// Wall bounces before removal, to which script_bullet adds the ricochet upgrades.
    /// </summary>
    public int ricochetTimesBeforeDestroy;
}
