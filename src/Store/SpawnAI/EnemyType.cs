using UnityEngine;

public class EnemyType : ScriptableObject
{
    public float spawnWeight;
}
