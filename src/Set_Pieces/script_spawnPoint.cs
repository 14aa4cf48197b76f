using UnityEngine;

public class script_spawnPoint : MonoBehaviour
{
    public GameObject enemyObject;

    /// <summary>
    /// Spawns one enemy at this point's x and z, with y fixed at 0.25, and assigns the given type
    /// before it is used.
    /// </summary>
    public void spawnEnemy(EnemyType enemyType)
    {
        //Spawn the enemy, give them the enemytype and give it the spawning location rotation
        Vector3 point = transform.position;
        point.y = 0.25f;
        GameObject enemy = Instantiate(enemyObject, point, transform.rotation); 
        enemy.GetComponent<script_enemy>().enemyType = enemyType;


        Debug.Log(enemy.transform.position);



    }
}
