// One short test a job, each loading its scene from Scenes.cs and playing it by typed input and frames.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Helpers shared by the tests. They all act on static state such as InputSystem.values,
/// Engine.objects and Program.quit, which is why the assembly turns off parallel test runs.
/// </summary>
public class Play
{
    /// <summary>
    /// A static constructor, so Program.Register runs once, before any test's first Load or Do.
    /// </summary>
    static Play() => Program.Register();

    // A fresh scene, woken, with no control held.
    protected static void Load(int scene)
    {
        // InputSystem.Set keeps a value until it is set again, so a key left held by an earlier
        // test would still read as pressed here. Clearing the dictionary fires no action.
        InputSystem.values.Clear();
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
        // Reset after the frames, so a quit raised earlier, as the main menu test raises one,
        // cannot pass a later check on its own.
        Program.quit = false;
    }

    // Runs typed lines as the start does and returns what they print.
    protected static string Do(params string[] lines)
    {
        // As the tests write them, each line is either a control path with one or two numbers,
        // which sets that control, or "wait" with seconds. Printed lines such as "[sound] Reload"
        // or "Loaded scene 1" are what the tests search for in the returned text.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        foreach (var line in lines) Program.Command(line);
        // Console.Out is put back before returning, so anything printed outside Do reaches the
        // real console.
        Console.SetOut(console);
        return output.ToString();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    /// <summary>
    /// Matches the exact name, so it finds the scene's own object rather than a "(Clone)" copy.
    /// LINQ's First throws InvalidOperationException when no object has that name.
    /// </summary>
    protected static GameObject Prefab(string name) => Engine.objects.First(o => o.name == name);
    protected static void Put(string name, float x, float y, float z) => Find(name).transform.position = new Vector3(x, y, z);

    // Spends a token at the cabinet and waits out its zoom; the mini-game is then on its start screen.
    protected static void EnterArcade()
    {
        // Sets one token so the cabinet has one to take; the cabinet test then expects the count
        // to be 0.
        Get<StatsManager>("Player").tokens = 1;
        Put("Player", 0, 1, -10);
        // E is held for 3.2 seconds of frames before it is released. Afterwards the tests expect a
        // field of view of 30, Movement turned off and the Start Screen shown.
        Do("<Keyboard>/e 1", "wait 3.2", "<Keyboard>/e 0");
    }

    /// <summary>
    /// Waits half a second, then taps space for 0.04 seconds. After this the tests expect the Start
    /// Screen to be gone.
    /// </summary>
    protected static void StartMiniGame() => Do("wait 0.5", "<Keyboard>/space 1", "wait 0.04", "<Keyboard>/space 0");
}

public class Jobs : Play
{
    /// <summary>
    /// Down on the left stick moves the selection to Options. Up moves it back to Play, and up
    /// again wraps round to Exit, which the right trigger then runs, setting Program.quit.
    /// </summary>
    [Fact]
    public void MainMenuMovesWrapsAndRunsTheChoice()
    {
        Load(0);
        Do("<Gamepad>/leftStick 0 -1", "wait 0.02", "<Gamepad>/leftStick 0 0", "wait 0.02");
        Assert.Equal("Options", Button.selected.name);
        // Even when held for 0.3 seconds, the stick moves the selection only one step.
        Do("<Gamepad>/leftStick 0 1", "wait 0.3", "<Gamepad>/leftStick 0 0", "wait 0.02");
        Assert.Equal("Play", Button.selected.name);
        Do("<Gamepad>/leftStick 0 1", "wait 0.02", "<Gamepad>/leftStick 0 0", "wait 0.02");
        Assert.Equal("Exit", Button.selected.name);
        Do("<Gamepad>/rightTrigger 1", "wait 0.02");
        Assert.True(Program.quit);
        // After a fresh load, a mouse click loads scene 1, which contains the Zombie Manager.
        Load(0);
        Assert.Contains("Loaded scene 1", Do("<Mouse>/leftButton 1", "wait 0.04"));
        Assert.NotNull(Find("Zombie Manager"));
    }

    /// <summary>
    /// The player starts at z 0. One second of w gives z 1.5, and one more second with shift held
    /// adds 2 for a total of 3.5, so walking covers 1.5 units a second and sprinting 2.
    /// </summary>
    [Fact]
    public void PlayerWalksSprintsAndLooks()
    {
        Load(1);
        Do("<Keyboard>/w 1", "wait 1");
        Assert.Equal(1.5f, Find("Player").transform.position.z, 2);
        // W is still held from the line before, since a value holds until it is set again.
        Do("<Keyboard>/leftShift 1", "wait 1", "<Keyboard>/w 0");
        Assert.Equal(3.5f, Find("Player").transform.position.z, 2);
        Assert.True(Get<PlayerAudio>("Player").isRunning);
        // A mouse delta held for half a second ends with yRot 120 and xRot 60. Any right-stick
        // input switches to controller mode with a sensitivity of 4.
        Do("<Mouse>/delta 20 -10", "wait 0.5", "<Mouse>/delta 0 0");
        Assert.Equal(120, Get<CameraRotation>("Player").yRot, 1);
        Assert.Equal(60, Get<CameraRotation>("Player").xRot, 1);
        Do("<Gamepad>/rightStick 1 0", "wait 0.1", "<Gamepad>/rightStick 0 0");
        Assert.True(Get<Inputs>("Player").controller);
        Assert.Equal(4, Get<CameraRotation>("Player").sense);
    }

    /// <summary>
    /// One click fires one round of 8 and spawns a Bullet. Holding r for 1.1 seconds refills the
    /// magazine and plays the reload sound.
    /// </summary>
    [Fact]
    public void GunShootsAmmoTextAndReloads()
    {
        Load(1);
        Do("<Mouse>/leftButton 1", "wait 0.02", "<Mouse>/leftButton 0");
        Assert.Equal("7/8", Get<TMPro.TextMeshProUGUI>("Ammo").text);
        Assert.NotNull(Find("Bullet(Clone)"));
        Assert.Contains("[sound] Reload", Do("<Keyboard>/r 1", "wait 1.1", "<Keyboard>/r 0"));
        Assert.Equal("8/8", Get<TMPro.TextMeshProUGUI>("Ammo").text);
        // An empty magazine reloads on its own.
        Do("<Mouse>/leftButton 1", "wait 2.6", "<Mouse>/leftButton 0", "wait 1.2");
        Assert.Equal(8, Get<WeaponModifiers>("Player").ammoInMag);
    }

    /// <summary>
    /// A Zombie Marker appears by 1.1 seconds and a Zombie one second later, with a limit of 8.
    /// Killing that zombie while zombiesKilled is 9 ends round 1. Round 2 then reads 12 zombies, a
    /// limit of 12 and an HP scale of 10, and the player's HP rises from 2 to 6.
    /// </summary>
    [Fact]
    public void RoundsReleaseZombiesAndGrow()
    {
        Load(1);
        var spawning = Get<Spawning>("Zombie Manager");
        Do("wait 1.1");
        Assert.NotNull(Find("Zombie Marker(Clone)"));
        Do("wait 1");
        Assert.NotNull(Find("Zombie(Clone)"));
        Assert.Equal(8, spawning.ZombieLimit);
        Get<StatsManager>("Player").HP = 2;
        spawning.zombiesKilled = 9;
        Get<ZombieHP>("Zombie(Clone)").HP = 0;
        Do("wait 0.5");
        Assert.Equal((2, 12, 12, 10), (spawning.roundNum, spawning.zombiesInRound, spawning.ZombieLimit, spawning.zombieHPScale));
        Assert.Equal(6, Get<StatsManager>("Player").HP);
        // With zombiesKilled at 4 in round 2, a Tank is present 1.1 seconds later.
        spawning.zombiesKilled = 4;
        Do("wait 1.1");
        Assert.NotNull(Find("Tank(Clone)"));
        // A marker still waiting as the scene reloads leaves no zombie in the new one.
        GameObject.Instantiate(Prefab("Zombie Marker"));
        Load(1);
        Assert.Null(Find("Zombie(Clone)"));
    }

    /// <summary>
    /// A zombie exists after 2.1 seconds. Placed at z 4, it steps, attacks and lowers the player's
    /// HP below 6 within 2.5 seconds. With inMachine set, a zombie placed at z 5 stays exactly
    /// there for a full second.
    /// </summary>
    [Fact]
    public void ZombiesChaseAttackAndHoldStill()
    {
        Load(1);
        Do("wait 2.1");
        var zombie = Find("Zombie(Clone)");
        zombie.transform.position = new Vector3(0, 1, 4);
        var said = Do("wait 2.5");
        Assert.Contains("Step", said);
        Assert.Contains("[sound] Zombie Attack", said);
        Assert.True(Get<StatsManager>("Player").HP < 6);
        Get<StopZombies>("Zombie Manager").inMachine = true;
        zombie.transform.position = new Vector3(0, 1, 5);
        Do("wait 1");
        Assert.Equal(5, zombie.transform.position.z);
    }

    /// <summary>
    /// A zombie placed at z 8 is shot once: "Did Hit" is printed and its HP reads 75. Holding fire
    /// for one more second kills it, and its first child's material becomes Dead.
    /// </summary>
    [Fact]
    public void ShotsKillAZombieForAPoint()
    {
        Load(1);
        Do("wait 2.1");
        var zombie = Find("Zombie(Clone)");
        zombie.transform.position = new Vector3(0, 1, 8);
        var said = Do("<Mouse>/leftButton 1", "wait 0.02", "<Mouse>/leftButton 0", "wait 0.1");
        Assert.Contains("Did Hit", said);
        Assert.Equal(75, zombie.GetComponent<ZombieHP>().HP);
        Do("<Mouse>/leftButton 1", "wait 1", "<Mouse>/leftButton 0");
        Assert.Equal("Dead", zombie.transform.GetChild(0).GetComponent<Renderer>().material.name);
        Do("wait 0.4");
        // Uses == rather than Assert.Null because the local variable still holds the object. The
        // check can only pass through GameObject's equality operator treating a destroyed object
        // as null.
        Assert.True(zombie == null);
        Assert.NotNull(Find("Gib(Clone)"));
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.Equal(1, Get<StatsManager>("Player").Kills);
    }

    /// <summary>
    /// Setting HP to 3 gives the Blood image an alpha of 0.5 and shows "Points - 0". Seven seconds
    /// later HP is 4, and setting HP to 0 loads scene 0.
    /// </summary>
    [Fact]
    public void PlayerHealthShowsRegeneratesAndDies()
    {
        Load(1);
        var stats = Get<StatsManager>("Player");
        stats.HP = 3;
        Do("wait 0.02");
        Assert.Equal(0.5f, Get<Image>("Blood").color.a, 2);
        Assert.Equal("Points - 0", Get<TMPro.TextMeshProUGUI>("Points").text);
        Do("wait 7");
        Assert.Equal(4, stats.HP);
        stats.HP = 0;
        Assert.Contains("Loaded scene 0", Do("wait 0.04"));
    }

    /// <summary>
    /// A Tank spawns with 150 HP, and at 70 HP its second child turns on. Three seconds later HP is
    /// 77.5, which is 7.5 gained, or 2.5 a second. At 0 HP it drops a Token.
    /// </summary>
    [Fact]
    public void TankRegeneratesAndDropsAToken()
    {
        Load(1);
        GameObject.Instantiate(Prefab("Tank"), new Vector3(0, 1, 10), Quaternion.identity);
        Do("wait 0.04");
        var hp = Get<ZombieHP>("Tank(Clone)");
        Assert.Equal(150, hp.HP);
        hp.HP = 70;
        Do("wait 0.1");
        Assert.True(Find("Tank(Clone)").transform.GetChild(1).gameObject.activeSelf);
        Do("wait 3");
        Assert.Equal(77.5f, hp.HP);
        hp.HP = 0;
        Do("wait 0.5");
        Assert.NotNull(Find("Token(Clone)"));
    }

    /// <summary>
    /// A Token placed at y 1 has left that height one second later. Once the player is put on it,
    /// it disappears, tokens becomes 1 and only the first icon exists.
    /// </summary>
    [Fact]
    public void TokenIsPickedUpAndShown()
    {
        Load(1);
        GameObject.Instantiate(Prefab("Token"), new Vector3(0, 1, 3), Quaternion.identity);
        Do("wait 1");
        Assert.NotEqual(1, Find("Token(Clone)").transform.position.y);
        Put("Player", 0, 1, 3);
        Do("wait 0.04");
        Assert.Null(Find("Token(Clone)"));
        Assert.Equal(1, Get<StatsManager>("Player").tokens);
        Assert.NotNull(Find("Token Icon 1"));
        Assert.Null(Find("Token Icon 2"));
    }

    /// <summary>
    /// Kills works as points here. With 3 Kills and the player at (6, 1, 4), the prompt offers the
    /// Burst Rifle for 3. Pressing e buys it with the Purchase sound, giving weapon type 2, 3
    /// bullets, 35 damage and 24 rounds in the magazine, and Kills drops to 0.
    /// </summary>
    [Fact]
    public void WallWeaponIsBoughtWithPoints()
    {
        Load(1);
        Get<StatsManager>("Player").Kills = 3;
        Put("Player", 6, 1, 4);
        Do("wait 0.04");
        Assert.Equal("3 points to purchase Burst Rifle", Get<TMPro.TextMeshProUGUI>("Buy Prompt").text);
        Assert.Contains("[sound] Purchase", Do("<Keyboard>/e 1", "wait 0.04"));
        var weapon = Get<WeaponModifiers>("Player");
        Assert.Equal((2, 3, 35, 24), (weapon.weaponType, weapon.bulletNum, weapon.DMG, weapon.ammoInMag));
        Assert.Equal(0, Get<StatsManager>("Player").Kills);
    }

    /// <summary>
    /// At (-6, 1, 0), pressing e with no Kills leaves the Room Door in place. E is never released,
    /// and once Kills is 5 the door is gone within 0.06 seconds, four spawners exist and Kills
    /// drops to 0.
    /// </summary>
    [Fact]
    public void RoomOpensAndItsSpawnersJoin()
    {
        Load(1);
        Put("Player", -6, 1, 0);
        Do("<Keyboard>/e 1", "wait 0.04");
        Assert.NotNull(Find("Room Door"));
        Get<StatsManager>("Player").Kills = 5;
        Do("wait 0.06");
        Assert.Null(Find("Room Door"));
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Spawner").Length);
        Assert.Equal(0, Get<StatsManager>("Player").Kills);
    }

    /// <summary>
    /// Escape pauses the game: zombies stop, the Pause Panel shows, and holding w for half a second
    /// leaves z at 0. A click resumes play, and the still-held w moves the player past 0.5, since
    /// half a second at 1.5 a second gives 0.75.
    /// </summary>
    [Fact]
    public void PauseStopsPlayResumesAndLeaves()
    {
        Load(1);
        Do("<Keyboard>/escape 1", "wait 0.02", "<Keyboard>/escape 0", "<Keyboard>/w 1", "wait 0.5");
        Assert.True(Get<StopZombies>("Zombie Manager").inMachine);
        Assert.NotNull(Find("Pause Panel"));
        Assert.Equal(0, Find("Player").transform.position.z);
        Do("<Mouse>/leftButton 1", "wait 0.04", "<Mouse>/leftButton 0", "wait 0.5");
        Assert.False(Get<StopZombies>("Zombie Manager").inMachine);
        Assert.True(Find("Player").transform.position.z > 0.5f);
        // Start pauses again. With the panel open, s and the right trigger lead to scene 0 being
        // loaded.
        Do("<Gamepad>/start 1", "wait 0.02", "<Keyboard>/w 0", "<Keyboard>/s 1", "<Gamepad>/rightTrigger 1");
        Assert.Contains("Loaded scene 0", Do("wait 0.04"));
    }

    /// <summary>
    /// After EnterArcade the token is spent, the field of view is 30, Movement is off and the Start
    /// Screen is up. Setting the arcade player's HP to 0 returns the cabinet to state 0 within 0.06
    /// seconds: the Mini Game is removed, and the view of 60, movement and the zombies come back.
    /// </summary>
    [Fact]
    public void CabinetTakesATokenZoomsAndGivesControlBack()
    {
        Load(1);
        EnterArcade();
        var cabinet = Get<ArcadeInteraction>("Arcade Machine");
        Assert.Equal(0, Get<StatsManager>("Player").tokens);
        Assert.Equal(30, Camera.main.fieldOfView);
        Assert.False(Get<Movement>("Player").enabled);
        Assert.NotNull(Find("Start Screen"));
        StartMiniGame();
        Get<PlayerMove>("Arcade Player").HP = 0;
        Do("wait 0.06");
        Assert.Equal(0, cabinet.machineState);
        Assert.Null(Find("Mini Game"));
        Assert.True(Get<Movement>("Player").enabled);
        Assert.Equal(60, Camera.main.fieldOfView);
        Assert.False(Get<StopZombies>("Zombie Manager").inMachine);
    }

    /// <summary>
    /// One second in, the Start Screen is still waiting for space. Holding d for 0.2 seconds moves
    /// the arcade player 0.45, checked to one decimal place.
    /// </summary>
    [Fact]
    public void MiniGameMovesAimsShootsAndIsLost()
    {
        Load(1);
        EnterArcade();
        Do("wait 1");
        Assert.NotNull(Find("Start Screen"));
        StartMiniGame();
        Assert.Null(Find("Start Screen"));
        float x = Find("Arcade Player").transform.position.x;
        Do("<Keyboard>/d 1", "wait 0.2", "<Keyboard>/d 0");
        Assert.Equal(x + 0.45f, Find("Arcade Player").transform.position.x, 1);
        // Aim the pointer at the zombie, as its screen position maps to the cursor's square.
        var (zombie, cursor) = (Find("Arcade Zombie").transform, Get<CursorPosition>("Cursor"));
        // The pointer starts at (960, 540) and adds the zombie's offset from the cursor's joystick
        // values: x is divided by 1.78 and scaled by 1920, and y is scaled by 1080. For example,
        // an x offset of 0.89 gives 960 + 0.5 × 1920 = 1920.
        Do($"<Mouse>/position {960 + (zombie.localPosition.x - cursor.JoystickX) / 1.78f * 1920} {540 + (zombie.localPosition.y - cursor.JoystickY) * 1080}", "wait 0.02");
        // The hit prints "Did Hit Arcade", turns on the player's LineRenderer and leaves the
        // zombie at 75 HP.
        Assert.Contains("Did Hit Arcade", Do("<Mouse>/leftButton 1", "wait 0.02", "<Mouse>/leftButton 0"));
        Assert.True(Find("Arcade Player").GetComponent<LineRenderer>().enabled);
        Assert.Equal(75, zombie.GetComponent<ZombieBehaviour>().HP);
        // Twelve idle seconds end in a loss: the Mini Game is gone and Movement is back on.
        Do("wait 12");
        Assert.Null(Find("Mini Game"));
        Assert.True(Get<Movement>("Player").enabled);
    }

    /// <summary>
    /// With the arcade zombie dead, the arcade player is put at (97.5, -2.5, 0). A half-second
    /// press leaves walkSpeed at 1.5, and the next press of 0.6 seconds sets walk speed to 2 and
    /// sprint speed to 2.62 and closes the Mini Game.
    /// </summary>
    [Fact]
    public void WinLetsThePlayerPickABuff()
    {
        Load(1);
        EnterArcade();
        StartMiniGame();
        Get<ZombieBehaviour>("Arcade Zombie").HP = 0;
        Do("wait 0.5");
        Assert.Null(Find("Arcade Zombie"));
        Put("Arcade Player", 97.5f, -2.5f, 0);
        Do("<Mouse>/leftButton 1", "wait 0.5", "<Mouse>/leftButton 0");
        Assert.Equal(1.5f, Get<Movement>("Player").walkSpeed);
        Do("<Mouse>/leftButton 1", "wait 0.6", "<Mouse>/leftButton 0");
        Assert.Equal((2f, 2.62f), (Get<Movement>("Player").walkSpeed, Get<Movement>("Player").sprintSpeed));
        Assert.Null(Find("Mini Game"));
    }

    /// <summary>
    /// Walking at z 25 prints Wood Step, walking at z -25 prints Soft Step, and firing prints
    /// Gunshot.
    /// </summary>
    [Fact]
    public void PlayerSoundsFollowTheFloor()
    {
        Load(1);
        Put("Player", 0, 1, 25);
        Assert.Contains("[sound] Wood Step", Do("<Keyboard>/w 1", "wait 1.1"));
        Put("Player", 0, 1, -25);
        Assert.Contains("[sound] Soft Step", Do("wait 1.1", "<Keyboard>/w 0"));
        Assert.Contains("[sound] Gunshot", Do("<Mouse>/leftButton 1", "wait 0.02"));
    }
}
