/*
 * Flies forward until its time alive runs out. Enemies it touches take damage and knockback,
 * credited to the shooter in Globals, until the weapon's hit count is spent. Walls reflect it off
 * their nearest face until its ricochets are spent.
 */
using UnityEngine;

public class script_bullet : MonoBehaviour
{
    private Globals global;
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
    int enemiesHit;
    int ricochetCount;

    void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * bulletSpeed * Time.deltaTime);

        timeAlive -= Time.deltaTime;
        if (timeAlive <= 0)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The count check stops further hits in the same frame, since Destroy only takes effect at
        // the end of the frame.
        if (other.tag == "Enemy" && enemiesHit < weaponType.enemyHitCount)
        {
            other.GetComponent<script_enemy>().takeDamage(damage);
            other.GetComponent<script_enemy>().addKnockback(knockbackAmount, knockbackDirection);
            global.track_damageDealt[idOfPlayerWhoShotMe] += damage;
            enemiesHit++;
            if (enemiesHit >= weaponType.enemyHitCount)
            {
                Destroy(gameObject);
            }
        }
        else if (other.tag == "Wall")
        {
            // The bounces allowed are the weapon's plus the upgrades: with 1 and 2, the fourth
            // wall contact destroys the bullet.
            if (ricochetCount < weaponType.ricochetTimesBeforeDestroy + weaponUpgrades_ricochet)
            {
                ricochetCount++;
                //the face we hit is the one we are the least deep behind
                Bounds wall = other.bounds;
                // Example: wall centre (0, 0.5, 10.5), extents (11, 0.5, 0.5), bullet at (3, 0.5,
                // 10.1). Then depthX is 8 and depthZ is 0.1, so the normal is (0, 0, −1) and
                // flight along +z turns to −z.
                Vector3 offset = transform.position - wall.center;
                float depthX = wall.extents.x - Mathf.Abs(offset.x);
                float depthZ = wall.extents.z - Mathf.Abs(offset.z);
                Vector3 normal = depthX < depthZ ? new Vector3(Mathf.Sign(offset.x), 0, 0) : new Vector3(0, 0, Mathf.Sign(offset.z));
                transform.rotation = Quaternion.LookRotation(Vector3.Reflect(transform.forward, normal));
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
