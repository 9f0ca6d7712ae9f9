/*
 * Regenerates the player's HP in StatsManager one point at a time, only while HP is below MaxHP.
 * The rate is one point every 7 s normally and every 2 s once regenActive is set.
 */
using UnityEngine;

public class Buffs : MonoBehaviour
{
    Movement movement;
    StatsManager stats;
    float timer;
    public bool regenActive;

    void Awake()
    {
        movement = GetComponent<Movement>();
        stats = GetComponent<StatsManager>();
    }

    public void LateUpdate()
    {
        if(regenActive)
        {
            RegenBuff();
        }
        
        else
        {
            Regen();
        }
    }

    public void Regen()
    {
        if(stats.HP < stats.MaxHP)
        {
            timer += Time.deltaTime;
            if(timer >= 7)
            {
                // Both rates share one timer. At full HP it pauses rather than resets.
                timer = 0;
                stats.HP += 1;
            }
        }
    }

    public void RegenBuff()
    {
        if(stats.HP < stats.MaxHP)
        {
            timer += Time.deltaTime;
            if(timer >= 2)
            {
                timer = 0;
                stats.HP += 1;
            }
        }
    }

    public void HPBuff()
    {
        // Sets MaxHP to a fixed 9, whatever the current max is, then heals fully.
        stats.MaxHP = 9;
        stats.HP = stats.MaxHP;
    }
}
