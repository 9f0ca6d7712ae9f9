// The rules the jobs rest on: their branches and thresholds, related cases grouped.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests that load the first scene and drive it through the inherited Do, Get, Find and Prefab
/// helpers, then assert the game's branches and thresholds. Each test sets component fields or
/// sends input strings to Do, waits simulated time with "wait" steps so the components' updates
/// run, and then reads fields, animator flags or Do's output. Each test starts from its own
/// Load(1).
/// </summary>
public class Rules : Play
{
    [Fact]
    public void SpecialsComeOnEvenRoundsOnceAThirdIsKilled()
    {
        Load(1);
        var spawning = Get<Spawning>("Zombie Manager");
        // Each tuple is advance-round, kills and expected special. The first round with 4 kills
        // spawns nothing. The next round with 3 kills spawns nothing, and raising that round to 4
        // kills spawns one. A further round with 13 kills spawns nothing.
        foreach (var (nextRound, killed, special) in new[] { (false, 4, false), (true, 3, false), (false, 4, true), (true, 13, false) })
        {
            if (nextRound) spawning.NextRound();
            spawning.zombiesKilled = killed;
            Do("wait 0.02");
            Assert.Equal(special, spawning.specialSpawned);
        }
    }

    [Fact]
    public void ZombiesGoBerserkAtTheRoundsBonusHP()
    {
        Load(1);
        // Spawns a zombie 15 units ahead and waits once before setting HP so the spawn settles
        // first, then once after so an update sees the new value.
        GameObject Zombie(float hp)
        {
            var z = GameObject.Instantiate(Prefab("Zombie"), new Vector3(0, 1, 15), Quaternion.identity);
            Do("wait 0.02");
            z.GetComponent<ZombieHP>().HP = hp;
            Do("wait 0.02");
            return z;
        }
        Assert.False(Zombie(1).GetComponent<Animator>().GetBool("Beserk"));
        var spawning = Get<Spawning>("Zombie Manager");
        // After two round advances, 21 HP stays calm but 20 HP turns berserk, which puts the
        // threshold at 20 for that round.
        spawning.NextRound();
        spawning.NextRound();
        Assert.False(Zombie(21).GetComponent<Animator>().GetBool("Beserk"));
        var berserk = Zombie(20);
        Assert.True(berserk.GetComponent<Animator>().GetBool("Beserk"));
        Assert.Equal(3.75f, berserk.GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
    }

    [Fact]
    public void BurstSpendsARoundAShotShotgunOneAVolleyAndFullMagazinesDoNotReload()
    {
        Load(1);
        // Pressing reload with a full magazine must log no "Reload".
        Assert.DoesNotContain("Reload", Do("<Keyboard>/r 1", "wait 0.1", "<Keyboard>/r 0"));
        var weapon = Get<WeaponModifiers>("Player");
        (weapon.weaponType, weapon.bulletNum) = (2, 3);
        // Splitting on "Gunshot" gives one more piece than there are matches, so 4 pieces mean
        // three shots from a single click.
        Assert.Equal(3, Do("<Mouse>/leftButton 1", "wait 0.02", "<Mouse>/leftButton 0", "wait 0.7").Split("Gunshot").Length - 1);
        Assert.Equal(5, weapon.ammoInMag);
        weapon.weaponType = 3;
        Do("<Mouse>/leftButton 1", "wait 0.02", "<Mouse>/leftButton 0");
        // The shotgun spends one round per volley, taking the magazine from 5 to 4, yet three
        // bullets appear near the player.
        Assert.Equal(4, weapon.ammoInMag);
        Assert.Equal(3, Engine.objects.Count(o => o.name == "Bullet(Clone)" && o.transform.position.z < 1));
    }

    [Fact]
    public void CursorIsClampedAndTheStickMovesIt()
    {
        Load(1);
        EnterArcade();
        var cursor = Find("Cursor").transform;
        Do("<Mouse>/position 1920 1080", "wait 0.1");
        // Moving the mouse to the screen corner pins the cursor at 0.4 on both local axes.
        Assert.Equal((0.4f, 0.4f), (cursor.localPosition.x, cursor.localPosition.y));
        Do("<Mouse>/position 960 540", "wait 0.02");
        float x = cursor.localPosition.x;
        Do("<Gamepad>/rightStick 1 0", "wait 0.1", "<Gamepad>/rightStick 0 0", "wait 0.02");
        // Full stick deflection held for 0.1 s moves the cursor about 0.1, compared to two decimal
        // places.
        Assert.Equal(x + 0.1f, cursor.localPosition.x, 2);
    }

    [Fact]
    public void TokenIconsShowUpToFiveAndIgnoreNegatives()
    {
        Load(1);
        var stats = Get<StatsManager>("Player");
        // The -1 case keeps the five icons left by the 7 case.
        foreach (var (tokens, shown) in new[] { (0, 0), (3, 3), (7, 5), (-1, 5) })
        {
            stats.tokens = tokens;
            Do("wait 0.02");
            Assert.Equal(shown, Enumerable.Range(1, 5).Count(i => Find("Token Icon " + i) != null));
        }
    }

    [Fact]
    public void RegenerationRates()
    {
        Load(1);
        var stats = Get<StatsManager>("Player");
        (stats.HP, Get<Buffs>("Player").regenActive) = (3, true);
        Do("wait 2.1");
        Assert.Equal(4, stats.HP);
        // The tank heals only under half its HP.
        var tank = GameObject.Instantiate(Prefab("Tank"), new Vector3(0, 1, 15), Quaternion.identity).GetComponent<ZombieHP>();
        Do("wait 0.04");
        // 80 HP must count as at least half the tank's HP, because no healing happens over 3.1 s.
        tank.HP = 80;
        Do("wait 3.1");
        Assert.Equal(80, tank.HP);
        // The mini-game's type 1 zombie heals 5 HP every 0.5 s under half.
        EnterArcade();
        StartMiniGame();
        var zombie = Get<ZombieBehaviour>("Arcade Zombie");
        zombie.HP = 40;
        Do("wait 0.52");
        Assert.Equal(45, zombie.HP);
    }

    [Fact]
    public void ArcadeZombieHitsAfterASecondOfContactOrHalfForTypeTwo()
    {
        Load(1);
        EnterArcade();
        StartMiniGame();
        var (zombie, player) = (Get<ZombieBehaviour>("Arcade Zombie"), Get<PlayerMove>("Arcade Player"));
        // Overlapping positions keep the two in contact. There is no hit by 0.9 s, one hit by 1.1
        // s, and after the switch to type 2 another hit within 0.6 s.
        zombie.transform.position = player.transform.position;
        Do("wait 0.9");
        Assert.Equal(3, player.HP);
        Do("wait 0.2");
        Assert.Equal(2, player.HP);
        zombie.ZombieType = 2;
        Do("wait 0.6");
        Assert.Equal(1, player.HP);
    }
}
