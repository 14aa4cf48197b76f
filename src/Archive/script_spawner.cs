/*
 * Debug spawner driven by number keys: each SpawnEnemy call places two instances of the enemy
 * prefab at this object's position and rotation, the first given type and the second type2.
 */
using UnityEngine;

public class script_spawner : MonoBehaviour
{
    public GameObject enemy;

    public EnemyType type;
    public EnemyType type2;

    void SpawnEnemy()
    {
        //Spawn the enemies, give them their enemytype and give it the spawning location rotation
        Vector3 point = transform.position;
        // Height is fixed at 0.25 whatever this object's own height is.
        point.y = 0.25f;
        Instantiate(enemy, point, transform.rotation).GetComponent<script_enemy>().enemyType = type;
        GameObject enemy2 = Instantiate(enemy, point, transform.rotation);
        enemy2.GetComponent<script_enemy>().enemyType = type2;

        Debug.Log(enemy2.transform.position);

    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            SpawnEnemy();
        }
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            for (int i = 0; i < 10; i++)
            {
                SpawnEnemy();
            }
        }
    }

}
