using UnityEngine;

/// <summary>
/// Drives rounds: spawns ZombieLimit zombies on a cooldown, advances the round once enough are
/// killed and adds a special on even rounds.
/// </summary>
public class Spawning : MonoBehaviour
{
    StopZombies stopZombies; //Refrence to the script that controls pause
    public GameObject ZombiePrefab; //Zombie Game object
    public GameObject[] Specials; //Special zombies
    public GameObject[] Spawners; //Spawnpoints

    public float SpawnCDTimer = 1; //Spawns cooldown for zommbies
    public int ZombieLimit = 1; //How many zombies in a round
    public int zombiesInRound = 10; //Stores the max zombies
    public int roundNum = 1; //What round the game is on

    public bool isSpawning; //determines if zombies are spawning or not
    public bool specialSpawned; //Determines if a special has been spawned
    public int zombieHPScale; //Health increase for zombies when new round is started
    float StartTimeCD; 
    public int zombiesKilled; //How many zombies have been killed

    private void Awake()
    {
        StartTimeCD = SpawnCDTimer; //Sets the inital cooldown
        isSpawning = false; //Stops spawning at start
        stopZombies = GetComponent<StopZombies>(); //Gets refrence
    }
    private void Update()
    {
        // The countdown pauses while inMachine is set, so no zombies spawn then.
        if (ZombieLimit > 0 & !stopZombies.inMachine) //Checks to see if zombies are spawing and if pause is off
        {
            SpawnCDTimer -= Time.deltaTime; //counts down the cooldown
        }
    }
    void LateUpdate()
    {
        // Spawners are looked up again every frame, so spawn points added or removed at runtime
        // are picked up; with none present the indexing below fails.
        Spawners = GameObject.FindGameObjectsWithTag("Spawner"); //Sets the spawnpoints 
        if (ZombieLimit > 0 && SpawnCDTimer <= 0) //Checks if cooldown is reached and if you can spawn more zombies
        {
            SpawnCDTimer = StartTimeCD;//resets cooldown
            isSpawning = true; //Sets spawning to true
            // The int overload of Random.Range excludes the upper bound, so the index is always a
            // valid spawner.
            var index = Random.Range(0, Spawners.Length); //Picks spawnpoint points
            Instantiate(ZombiePrefab, Spawners[index].transform.position, transform.rotation); //spawn Zombie
            ZombieLimit--;//Subtracts the limit by 1
        }
        // Kills reset before the special check, so a round change this frame skips the special
        // until a third of the next round has been killed.
        if(zombiesKilled >= zombiesInRound) //Checks if zombie kills has passed the limit
        {
            zombiesKilled = 0;
            NextRound(); //Goes to next rounda
        }
        // Only one special per even round, after a third of that round's kills, e.g. 12 zombies
        // need 4 kills.
        if (roundNum % 2 == 0 & !specialSpawned && zombiesKilled >= (zombiesInRound / 3)) //Checks if n 2 round and if spawn a special
        {
            specialSpawned = true; //marks special as spawned
            var index = Random.Range(0, Spawners.Length);
            Instantiate(Specials[Random.Range(0, Specials.Length)], Spawners[index].transform.position, transform.rotation); //spawns a random special
        }
    }
    public void NextRound()
    {
        //Sets stats for new round
        roundNum++;
        // Each round adds two zombies and 10 HP to every new zombie.
        zombiesInRound += 2;
        zombieHPScale += 10;
        ZombieLimit = zombiesInRound;
        specialSpawned = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<StatsManager>().HP = GameObject.FindGameObjectWithTag("Player").GetComponent<StatsManager>().MaxHP;//Heals the player
    }
}
