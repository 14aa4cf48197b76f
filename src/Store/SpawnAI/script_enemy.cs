using UnityEngine;

public class script_enemy : MonoBehaviour
{
    private Globals global;
    public EnemyType enemyType;
    [HideInInspector] public float healthBonus;
    public float reach = 0.6f; //how close a player has to be to get hurt
    float health;
    float knockback;
    Vector3 knockbackDirection;

    void Awake()
    {
        global = GameObject.Find("Globals").GetComponent<Globals>();
    }

    // Start is called before the first frame update, after the spawner has set the type and health bonus
    void Start()
    {
        health = enemyType.health + healthBonus;
    }

    // Update is called once per frame
    void Update()
    {
        //pushed back by the bullets that hit it
        decayKnockback();
        transform.position += knockbackDirection * knockback * Time.deltaTime;

        //chase the nearest living player
        int target = -1;
        float targetDistance = 0;
        for (int p = 0; p < global.playerCount; p++)
        {
            if (global.playerAlive[p] && global.player[p] != null)
            {
                float distance = Vector3.Distance(transform.position, global.player[p].transform.position);
                if (target == -1 || distance < targetDistance)
                {
                    target = p;
                    targetDistance = distance;
                }
            }
        }
        if (target == -1)
        {
            return;
        }

        Vector3 toPlayer = global.player[target].transform.position - transform.position;
        toPlayer.y = 0;
        if (toPlayer.magnitude > reach)
        {
            transform.position += toPlayer.normalized * enemyType.speed * Time.deltaTime;
            return;
        }

        script_playerController player = global.player[target].GetComponent<script_playerController>();
        if (player.hitTime <= 0)
        {
            global.player_health[target] -= enemyType.damage;
            player.hitTime = global.player_hitTimeMax;
            global.flawlessRound = false;
        }
    }

    public void takeDamage(float damage)
    {
        health -= damage;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void addKnockback(float amount, Vector3 direction)
    {
        knockback += amount;
        knockbackDirection = direction;
    }

    void decayKnockback()
    {
        knockback -= knockback * global.world_knockbackDecay * Time.deltaTime;
        if (knockback <= 0.075f)
        {
            knockback = 0;
            knockbackDirection = Vector3.zero;
        }
    }
}
