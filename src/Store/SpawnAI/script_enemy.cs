using UnityEngine;

public class script_enemy : MonoBehaviour
{
    public EnemyType enemyType;
    [HideInInspector] public float healthBonus;
}
