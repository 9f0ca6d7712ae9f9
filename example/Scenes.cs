// The two scenes in build order, built in code in place of Unity's scene files: every object, script
// reference and inspector value the scripts need. Clips and materials are blank and named.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer numbers given to objects; scripts receive them as bit masks, 1 &lt;&lt; layer, so
    /// WoodLayer 9 becomes 512 and ZombieLayer 8 becomes 256.
    /// </summary>
    public const int PlayerLayer = 3, ZombieLayer = 8, WoodLayer = 9, SoftLayer = 10, ConcreteLayer = 11, ArcadeZombieLayer = 12;

    /// <summary>
    /// Parents first and then sets the local pose, so x, y, z and scale are in the parent's frame.
    /// Under the cabinet at (0, 1, -10) with scale 2, a local z of 0.6 puts Stand Spot at world z
    /// -8.8. Components are added in the order given, and GetComponents keeps that order.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y, float z, float scale = 1, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one * scale;
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// Each call builds fresh, empty clips that differ only by name; a clip that plays prints its
    /// name.
    /// </summary>
    static AudioClip[] Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToArray();

    // Scene 0: Play, Options and Exit, driven by the player's inputs.
    public static void MainMenu()
    {
        // Tagged Player with only Inputs on it; its pauseMenu stays null, so the pause action does
        // nothing in this scene.
        Make("Player", null, 0, 1, 0, 1, typeof(Inputs)).tag = "Player";
        // The three buttons are passed in the order Play, Options, Exit, each a root object at the
        // origin.
        Make("Main Menu", null, 0, 0, 0).AddComponent<MainMenuNav>().button =
            new[] { "Play", "Options", "Exit" }.Select(n => Make(n, null, 0, 0, 0, 1, typeof(Button))).ToArray();
    }

    // Scene 1: the level.
    public static void Level()
    {
        // One array holds four clips per surface, in the order soft, wood, concrete. It is shared
        // by every zombie's ZombieAudio and by PlayerAudio.
        var steps = Clips("Soft Step 1", "Soft Step 2", "Soft Step 3", "Soft Step 4", "Wood Step 1", "Wood Step 2", "Wood Step 3",
            "Wood Step 4", "Concrete Step 1", "Concrete Step 2", "Concrete Step 3", "Concrete Step 4");
        // A single material shared by both zombie prefabs and the arcade zombie.
        var dead = new Material { name = "Dead" };
        // Floors of the three surfaces, their tops at y 0.5.
        void Floor(string name, float z, float depth, int layer)
        {
            var floor = Make(name, null, 0, 0, z, 1, typeof(BoxCollider));
            (floor.layer, floor.transform.localScale) = (layer, new Vector3(40, 1, depth));
        }
        // Concrete spans z -20 to 20, wood 20 to 40 and soft -40 to -20, so the three meet edge to
        // edge across the 40-wide strip.
        Floor("Concrete Floor", 0, 40, ConcreteLayer);
        Floor("Wood Floor", 30, 20, WoodLayer);
        Floor("Soft Floor", -30, 20, SoftLayer);

        // HUD
        var hud = Make("HUD", null, 0, 0, 0).transform;
        // Points goes to StatsManager, Ammo to WeaponModifiers, and Buy Prompt to every wall
        // weapon and to the room door.
        var points = Make("Points", hud, 0, 0, 0).AddComponent<TextMeshProUGUI>();
        var ammo = Make("Ammo", hud, 0, 0, 0).AddComponent<TextMeshProUGUI>();
        var prompt = Make("Buy Prompt", hud, 0, 0, 0).AddComponent<TextMeshProUGUI>();
        // Blood goes to StatsManager.BloodImage; Crosshair goes to ArcadeInteraction.
        var blood = Make("Blood", hud, 0, 0, 0).AddComponent<Image>();
        var crosshair = Make("Crosshair", hud, 0, 0, 0);
        // Five icons, Token Icon 1 to 5, become TokenUI.tokens in that order.
        var tokenIcons = Enumerable.Range(1, 5).Select(i => Make("Token Icon " + i, hud, 0, 0, 0)).ToArray();

        // Prefabs lie under an inactive root.
        var prefabs = Make("Prefabs", null, 0, 0, 0);
        // With the root inactive, the frame loop wakes no script below it. Instantiate activates
        // each clone's root, and the prefabs themselves stay active in their own right.
        prefabs.SetActive(false);
        var bullet = Make("Bullet", prefabs.transform, 0, 0, 0, 0.1f, typeof(Rigidbody), typeof(BoxCollider));
        bullet.AddComponent<BulletBehavior>().projectileSpeed = 40;
        var gib = Make("Gib", prefabs.transform, 0, 0, 0, 0.2f, typeof(QuickDespawn));
        var explosion = Make("Explosion", prefabs.transform, 0, 0, 0, 1, typeof(DeathCubeScript));
        explosion.GetComponent<DeathCubeScript>().explosionRadius = 10;
        var token = Make("Token", prefabs.transform, 0, 0, 0, 0.5f, typeof(TokenBehaviour), typeof(BoxCollider));
        token.GetComponent<BoxCollider>().isTrigger = true;
        GameObject Zombie(string name)
        {
            // Builds one zombie prefab under the prefab root. It is called twice, so Zombie and
            // Tank share all of this set-up, and the Tank script is added afterwards.
            var z = Make(name, prefabs.transform, 0, 0, 0, 1, typeof(BoxCollider), typeof(NavMeshAgent), typeof(Animator), typeof(AudioSource), typeof(AudioSource));
            z.layer = ZombieLayer;
            Make("Body", z.transform, 0, 0, 0, 1, typeof(Renderer));
            var audio = z.AddComponent<ZombieAudio>();
            // Both AudioSources, in the order they were added.
            audio.zombieAudioSource = z.GetComponents<AudioSource>();
            (audio.woodLayer, audio.softLayer, audio.concreteLayer) = (1 << WoodLayer, 1 << SoftLayer, 1 << ConcreteLayer);
            audio.FootStepArray = steps;
            audio.AttackArray = Clips("Zombie Attack 1", "Zombie Attack 2");
            var hp = z.AddComponent<ZombieHP>();
            (hp.speed, hp.deathMat, hp.deathParticles, hp.explosion) = (1.5f, dead, gib, explosion);
            // Mask 1 << 3 = 8, the layer the player is put on below.
            z.AddComponent<ZombieChasing>().playerMask = 1 << PlayerLayer;
            return z;
        }
        var zombie = Zombie("Zombie");
        var tank = Zombie("Tank");
        var tankScript = tank.AddComponent<Tank>();
        // A child of the Tank, so each clone gets and points at its own copy; it starts inactive.
        tankScript.greenParticles = Make("Green Particles", tank.transform, 0, 0, 0);
        tankScript.greenParticles.SetActive(false);
        // The token prefab lies outside the tank, so every clone refers to the same prefab.
        tankScript.token = token;
        var zombieMarker = Make("Zombie Marker", prefabs.transform, 0, 0, 0);
        // Spawning is given these markers, not the zombies; each marker's ZombieSpawnDelay holds
        // the zombie prefab.
        zombieMarker.AddComponent<ZombieSpawnDelay>().ZombiePref = zombie;
        var tankMarker = Make("Tank Marker", prefabs.transform, 0, 0, 0);
        tankMarker.AddComponent<ZombieSpawnDelay>().ZombiePref = tank;

        // The player rig: the camera must be its first child.
        var player = Make("Player", null, 0, 1, 0, 1, typeof(CharacterController), typeof(Inputs), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
        (player.tag, player.layer) = ("Player", PlayerLayer);
        // Local y 0.3 over the player at y 1, so the camera sits at world y 1.3.
        var cam = Make("Main Camera", player.transform, 0, 0.3f, 0, 1, typeof(Camera));
        cam.tag = "MainCamera";
        // A child of the camera, so it turns with the view.
        var gun = Make("Gun", cam.transform, 0.3f, -0.2f, 0.5f);
        var stats = player.AddComponent<StatsManager>();
        (stats.Points, stats.BloodImage) = (points, blood);
        player.AddComponent<Buffs>();
        player.AddComponent<Movement>();
        player.AddComponent<CameraRotation>();
        var sounds = player.AddComponent<PlayerAudio>();
        var sources = player.GetComponents<AudioSource>();
        (sounds.WalkAS, sounds.GunAS, sounds.BuyAS) = (sources[0], sources[1], sources[2]);
        (sounds.woodLayer, sounds.softLayer, sounds.concreteLayer) = (1 << WoodLayer, 1 << SoftLayer, 1 << ConcreteLayer);
        sounds.FootStepArray = steps;
        sounds.GunShotArray = Clips("Gunshot 1", "Gunshot 2", "Gunshot 3");
        (sounds.reload, sounds.buy) = (Clips("Reload")[0], Clips("Purchase")[0]);
        var weapon = player.AddComponent<WeaponModifiers>();
        (weapon.DMG, weapon.fireRate, weapon.reserveAmmo, weapon.zombieLayer) = (25, 0.3f, 8, 1 << ZombieLayer);
        (weapon.Bullet, weapon.Gun, weapon.GunCast, weapon.ammoUI) = (bullet, gun.transform, cam.transform, ammo);
        player.AddComponent<TokenUI>().tokens = tokenIcons;

        // Pausing enables the menu's component; its first child is the panel.
        var pause = Make("Pause Menu", null, 0, 0, 0).AddComponent<InGameMenu>();
        // Starts disabled; the pause action in Inputs turns it on. The panel below also starts
        // inactive.
        pause.enabled = false;
        var panel = Make("Pause Panel", pause.transform, 0, 0, 0);
        pause.resumeButton = Make("Resume", panel.transform, 0, 0, 0, 1, typeof(Button));
        pause.exitButton = Make("Exit", panel.transform, 0, 0, 0, 1, typeof(Button));
        panel.SetActive(false);
        // Without this link the player's pause action does nothing, as in the main menu.
        player.GetComponent<Inputs>().pauseMenu = pause;

        // Rounds
        var manager = Make("Zombie Manager", null, 0, 0, 0, 1, typeof(StopZombies));
        manager.tag = "ZombieManager";
        pause.stopZombies = manager.GetComponent<StopZombies>();
        var spawning = manager.AddComponent<Spawning>();
        (spawning.ZombiePrefab, spawning.Specials, spawning.ZombieLimit) = (zombieMarker, new[] { tankMarker }, spawning.zombiesInRound);
        // Two spawners, tagged Spawner and active from the start.
        Make("Spawner", null, 12, 1, 12).tag = "Spawner";
        Make("Spawner", null, -12, 1, 12).tag = "Spawner";

        // Wall weapons: full auto, burst and shotgun.
        void Weapon(string name, float z, int type, int price, int damage, float fireRate, int bulletNum, int ammo)
        {
            // Each wall weapon is a trigger at x 6 with scale 2; z sets them 4 apart.
            var w = Make(name, null, 6, 1, z, 2, typeof(BoxCollider)).AddComponent<WeaponPickUp>();
            w.GetComponent<BoxCollider>().isTrigger = true;
            (w.GunString, w.weaponType, w.pointReq, w.DMG, w.fireRate, w.bulletNum, w.reserveAmmo, w.buyPrompt) = (name, type, price, damage, fireRate, bulletNum, ammo, prompt);
        }
        // After z the arguments are weapon type, price, damage, fire rate, bullets per shot and
        // reserve ammo. The shotgun thus costs 4 points and fires 6 bullets of 25 damage.
        Weapon("Rifle", 0, 1, 2, 30, 0.1f, 1, 30);
        Weapon("Burst Rifle", 4, 2, 3, 35, 0.4f, 3, 24);
        Weapon("Shotgun", -4, 3, 4, 25, 0.8f, 6, 6);

        // A locked room whose spawners join when it opens.
        var door = Make("Room Door", null, -6, 1, 0, 2, typeof(BoxCollider)).AddComponent<RoomUnlock>();
        door.GetComponent<BoxCollider>().isTrigger = true;
        (door.pointReq, door.buyPrompt) = (5, prompt);
        door.spawners = new[] { -4f, 4f }.Select(z => Make("Spawner", door.transform, -5, 0, z)).Select(s => s.transform).ToArray();
        foreach (var s in door.spawners)
        {
            s.gameObject.tag = "Spawner";
            // FindGameObjectsWithTag returns only active objects, so tag searches skip these
            // spawners until they are activated.
            s.gameObject.SetActive(false);
        }

        // The arcade cabinet and its mini-game, which lies far off and is switched on by the cabinet.
        var cabinet = Make("Arcade Machine", null, 0, 1, -10, 2, typeof(BoxCollider));
        cabinet.GetComponent<BoxCollider>().isTrigger = true;
        var arcade = cabinet.AddComponent<ArcadeInteraction>();
        (arcade.standSpot, arcade.lookSpot, arcade.cam, arcade.crosshair, arcade.animSpeed) =
            (Make("Stand Spot", cabinet.transform, 0, 0, 0.6f).transform, Make("Look Spot", cabinet.transform, 0, 0.3f, 0).transform, cam.transform, crosshair, 1);
        // At x 100 with scale 10; every local number under it is multiplied by that scale.
        var game = Make("Mini Game", null, 100, 0, 0, 10);
        arcade.miniGame = game;
        // Local x -0.2 times the game's scale 10 puts the arcade player at world (98, 0, 0), and
        // 10 x 0.1 gives it a world scale of 1.
        var arcadePlayer = Make("Arcade Player", game.transform, -0.2f, 0, 0, 0.1f, typeof(CharacterController), typeof(ArcadeInputs), typeof(LineRenderer));
        arcadePlayer.tag = "ArcadePlayer";
        // Turned so that its forward is the screen's up.
        arcadePlayer.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        var sprite = Make("Sprite", arcadePlayer.transform, 0, 0, 0, 1, typeof(Animator));
        sprite.GetComponent<Animator>().enabled = false;
        var move = arcadePlayer.AddComponent<PlayerMove>();
        (move.ArcadeMachine, move.speed, move.HP, move.enabled) = (cabinet, 1.5f, 3, false);
        // Just in front of the screen plane: -0.025 times 10 is world z -0.25.
        var cursor = Make("Cursor", game.transform, 0, 0, -0.025f, 0.02f, typeof(CursorPosition));
        var arcadeGun = arcadePlayer.AddComponent<ArcadeGun>();
        (arcadeGun.DMG, arcadeGun.fireRate, arcadeGun.zombieLayer, arcadeGun.enabled) = (25, 0.3f, 1 << ArcadeZombieLayer, false);
        (arcadeGun.Gun, arcadeGun.Cursor, arcadeGun.LR) = (Make("Arcade Gun", arcadePlayer.transform, 0, 0, 0).transform, cursor.transform, arcadePlayer.GetComponent<LineRenderer>());
        arcadeGun.LR.enabled = false;
        var arcadeZombie = Make("Arcade Zombie", game.transform, 0.3f, 0.2f, 0, 0.1f, typeof(BoxCollider), typeof(Animator));
        (arcadeZombie.layer, arcadeZombie.GetComponent<BoxCollider>().isTrigger, arcadeZombie.GetComponent<Animator>().enabled) = (ArcadeZombieLayer, true, false);
        Make("Body", arcadeZombie.transform, 0, 0, 0, 1, typeof(Renderer));
        var zb = arcadeZombie.AddComponent<ZombieBehaviour>();
        (zb.enabled, zb.player, zb.ZombieType, zb.deathParticles, zb.explosion, zb.deathMat) = (false, arcadePlayer.transform, 1, gib, explosion, dead);
        zb.greenParticles = Make("Green Particles", arcadeZombie.transform, 0, 0, 0);
        zb.greenParticles.SetActive(false);
        Make("Zombie Shadow", game.transform, 0.3f, 0.2f, 0.01f, 0.1f).AddComponent<FollowObject>().ObjToCopy = arcadeZombie.transform;
        var start = Make("Start Screen", game.transform, 0, 0, -0.01f).AddComponent<ArcadeManager>();
        (start.player, start.zombie, start.playerAnimator) = (arcadePlayer, arcadeZombie, sprite);

        // After a win, four buff pads: regeneration, max HP, speed and fire rate.
        zb.winOptions = Make("Win Options", game.transform, 0, 0, 0);
        var pads = new[] { "Regen Buff", "Health Buff", "Speed Buff", "Fire Rate Buff" };
        for (int i = 0; i < 4; i++)
        {
            // i picks the corner: even i goes left, odd i right, and i < 2 goes on top. The pads
            // sit at (-0.25, 0.25), (0.25, 0.25), (-0.25, -0.25) and (0.25, -0.25).
            var pad = Make(pads[i], zb.winOptions.transform, i % 2 == 0 ? -0.25f : 0.25f, i < 2 ? 0.25f : -0.25f, 0, 0.15f, typeof(BoxCollider));
            pad.GetComponent<BoxCollider>().isTrigger = true;
            var pick = pad.AddComponent<PickingABuff>();
            (pick.buffIndex, pick.arcadeMachine, pick.shader) = (i + 1, cabinet, Make("Shader", pad.transform, 0, 0, 0));
        }
        // Both are deactivated after building, so no script in the mini-game wakes until the game
        // is switched on.
        zb.winOptions.SetActive(false);
        game.SetActive(false);
    }
}
