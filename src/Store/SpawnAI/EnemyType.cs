/*
 * Per-kind enemy numbers; script_enemy reads health, speed and damage from them.
 */
using UnityEngine;

public class EnemyType : ScriptableObject
{
    public float spawnWeight;
    public float health;
    public float speed;
    public float damage;
}
