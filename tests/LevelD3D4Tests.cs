/*
 * Checks the D3 and D4 levels. In D3, three rings of six pads report to one D3Logic state. Pads
 * stepped in colour order earn a tool, and a wrong pad resets the sequence and sends zombies. The
 * mission zone repeats the mission below three tools and sinks the rock at three. In D4, a
 * sleeping boss, its level state and a boss-room trigger are built. The tests check the boss's
 * gas, flame and charge phases by damage taken, and the star score that a hurt or a gun change
 * lowers. Close, Shown, Panel and Weapons are small shared helpers.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class LevelD3D4Tests : Scene
{
    [Fact]
    public void D3PadsInOrderGiveToolsAWrongPadSendsZombiesAndThreeToolsSinkTheRock()
    {
        GameObject player = Player();
        D3MissionTrigger zone = D3(out GameObject[] pads);
        Host.Step(0.02f);
        Enter(zone.gameObject, player);
        // The 3 s run lets the camera settle.
        Close(zone.mission);
        Host.Run(3f); // the camera settles behind the player

        // Pads 0 and 1 are correct in order, so each hides once stepped.
        Enter(pads[0], player);
        Enter(pads[1], player);
        Assert.False(Shown(pads[1]));
        Vector3 camera = Camera.main.transform.position;
        // Pad 3 skips colour 2. The sequence resets and shows pads 0 and 1 again, the camera
        // moves, and one zombie appears at pad 3's point, (3, 0, 9).
        Enter(pads[3], player);
        Assert.True(Shown(pads[0]) && Shown(pads[1]));
        Host.Step(0.02f);
        Assert.NotEqual(camera, Camera.main.transform.position);
        GameObject first = Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal(new Vector3(3, 0, 9), first.transform.position);
        // After 6.2 s, five enemies exist.
        Host.Run(6.2f);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Enemy").Length);

        // Stepping all 18 pads by index gives each ring in colour order. That earns three tools
        // and hides the last pad.
        foreach (GameObject pad in pads) Enter(pad, player);
        Assert.False(Shown(pads[17]));
        Assert.Equal("* 3", zone.magicCount.GetComponentInChildren<Text>().text);
        // With three tools the rock sinks below -2.9 within 1.3 s. The wrong pad leaves 2 stars,
        // where the clean run in the next test gets 3.
        Enter(zone.gameObject, player);
        Host.Run(1.3f);
        Assert.True(zone.rockToMove.transform.position.y < -2.9f);
        Assert.Equal(2, PlayerPrefs.GetInt("StarD3"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenD4"));
    }

    [Fact]
    public void D3ZoneRepeatsTheMissionBelowThreeToolsAndACleanRunGivesThreeStars()
    {
        GameObject player = Player();
        D3MissionTrigger zone = D3(out GameObject[] pads);
        Host.Step(0.02f);
        Enter(zone.gameObject, player);
        Close(zone.mission);
        Host.Step(0.02f);
        // Twelve pads earn two tools, so entering the zone reopens the mission, freezes time and
        // saves no stars.
        for (int i = 0; i < 12; i++) Enter(pads[i], player);
        Enter(zone.gameObject, player);
        Assert.True(zone.mission.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Close(zone.mission);
        Host.Run(1.3f);
        Assert.Equal(0, PlayerPrefs.GetInt("StarD3"));

        for (int i = 12; i < 18; i++) Enter(pads[i], player);
        Enter(zone.gameObject, player);
        Host.Run(1.3f);
        Assert.Equal(3, PlayerPrefs.GetInt("StarD3"));
    }

    [Fact]
    public void D4BossFollowsAndGassesThenFlamesThenChargesAndItsDeathEndsTheLevel()
    {
        GameObject player = Player();
        // The player's audio is started so the test can see entering the boss zone stop it.
        player.GetComponent<AudioSource>().Play();
        D4BossTrigger zone = D4();
        Host.Run(0.7f);
        Close(Object.FindObjectOfType<MissionList>().gameObject);
        Enter(zone.gameObject, player);
        // Entering the zone shows the door and the boss, stops the player's audio and plays the
        // zone's audio.
        Assert.True(zone.bossDoor.activeSelf && zone.boss.activeSelf);
        Assert.False(player.GetComponent<AudioSource>().isPlaying);
        Assert.True(zone.GetComponent<AudioSource>().isPlaying);

        var boss = zone.boss.GetComponent<ZombieBossMoveAttack>();
        var health = zone.boss.GetComponent<ZombieBossHealth>();
        NavMeshAgent nav = zone.boss.GetComponent<NavMeshAgent>();
        // At 0.6 s the boss heads for the player and no gas exists yet. By 1.6 s a gas cloud
        // exists.
        Host.Run(0.6f);
        Assert.Equal(player.transform.position, nav.destination);
        Assert.Null(Object.FindObjectOfType<ZombieBossGasAttack>());
        Host.Run(1f);
        GameObject gas = Object.FindObjectOfType<ZombieBossGasAttack>().gameObject;
        Enter(gas, player);
        // Half a second in the gas costs the player 5. The cloud is destroyed within 3.6 s more.
        Host.Run(0.5f);
        Assert.Equal(95, player.GetComponent<PlayerHealth>().currentHealth);
        Host.Run(3.6f);
        Assert.True(gas == null);

        // 500 damage starts the flame phase, and the flame appears between 1.9 s and 2.1 s later.
        health.TakeDamage(500);
        Host.Run(1.9f);
        Assert.False(boss.flame.activeSelf);
        Host.Run(0.2f);
        Assert.True(boss.flame.activeSelf);

        // After 400 more damage, within 3.1 s the flame is off and the boss's nav speed is 35.
        health.TakeDamage(400);
        Host.Run(3.1f);
        Assert.False(boss.flame.activeSelf);
        Assert.Equal(35f, nav.speed);

        // 300 more damage, 1200 in all, kills the boss. The level saves 2 stars and unlocks S1.
        health.TakeDamage(300);
        Host.Step(0.02f);
        Assert.Equal(2, PlayerPrefs.GetInt("StarD4"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenS1"));
    }

    [Fact]
    public void D4StarsLatchAHealedHurtAndAGunChangeAndKeepTheBest()
    {
        GameObject player = Player();
        D4BossTrigger zone = D4();
        // StarD4 is preset to 2 so the test can see that a worse run does not lower it.
        PlayerPrefs.SetInt("StarD4", 2);
        var logic = Object.FindObjectOfType<D4Logic>();
        var health = player.GetComponent<PlayerHealth>();
        // The hurt still costs a star after being healed back. With the shotgun change as well,
        // both stars stay white.
        health.TakeDamage(10);
        Host.Step(0.02f);
        health.increaseHealth(10);
        logic.weaponManager.changeToShotGun();
        Host.Step(0.02f);
        Enter(zone.gameObject, player);
        zone.boss.GetComponent<ZombieBossHealth>().TakeDamage(1200);
        Host.Step(0.02f);
        Assert.True(logic.completeMenu.activeSelf);
        Assert.Equal(Color.white, logic.star2.color);
        Assert.Equal(Color.white, logic.star3.color);
        Assert.Equal(2, PlayerPrefs.GetInt("StarD4"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenS1"));
    }

    /// <summary>
    /// A pad counts as shown while its slot parent is active.
    /// </summary>
    static bool Shown(GameObject pad) => pad.transform.parent.gameObject.activeSelf;

    static void Close(GameObject mission) => mission.GetComponent<MissionList>().click();

    static GameObject Panel(string name)
    {
        GameObject panel = Make(name);
        panel.AddComponent<MissionList>();
        return panel;
    }

    static WeaponChooseController Weapons()
    {
        GameObject go = Make("Weapons");
        var w = go.AddComponent<WeaponChooseController>();
        w.gun = Make("Gun");
        w.AutoRifle = Make("Rifle");
        w.ShotGun = Make("ShotGun");
        w.weaponIcon = Ui<Image>("Icon");
        go.SetActive(true);
        return w;
    }

    /// <summary>The D3 scene: three rings of six pads (0..5 each), the counter and the mission zone.</summary>
    static D3MissionTrigger D3(out GameObject[] pads)
    {
        GameObject state = Make("State");
        var logic = state.AddComponent<D3Logic>();
        logic.magicCount = Make("MagicCount");
        // The counter text sits in a child of magicCount, which is where the tests read it.
        GameObject count = Make("Count", parent: logic.magicCount);
        count.AddComponent<Text>();
        count.AddComponent<Count>();
        count.SetActive(true);
        logic.weaponManager = Weapons();
        logic.completeMenu = Make("Complete");
        logic.star2 = Ui<Image>("Star2");
        logic.star3 = Ui<Image>("Star3");
        logic.magicSound = Make("MagicSound");
        // Three audio sources are added to the magic sound object.
        for (int i = 0; i < 3; i++) logic.magicSound.AddComponent<AudioSource>();
        GameObject zombie = Zombie(), rings = Make("Rings");
        pads = new GameObject[18];
        for (int i = 0; i < 18; i++)
        {
            GameObject slot = Make("Slot", parent: rings), pad = Make("Pad", parent: slot);
            var r = pad.AddComponent<RecordSequence>();
            r.gameState = state;
            r.zombie = zombie;
            r.self = pad;
            r.parent = slot;
            // Colour numbers run 0..5 three times, so pads 0–5, 6–11 and 12–17 each form a ring in
            // colour order.
            r.colorNumber = i % 6;
            r.zombiePoint = new GameObject("Point").transform;
            // Each pad's zombie point is at x equal to its index, so pad 3 spawns at (3, 0, 9).
            r.zombiePoint.position = new Vector3(i, 0, 9);
            pad.SetActive(true);
            slot.SetActive(true);
            pads[i] = pad;
        }
        GameObject go = Make("MissionZone");
        var zone = go.AddComponent<D3MissionTrigger>();
        zone.stopWall_1 = Make("Wall1");
        zone.stopWall_2 = Make("Wall2");
        zone.mission = Panel("Mission");
        zone.magicRings = rings;
        zone.magicCount = logic.magicCount;
        zone.gameStateControl = state;
        zone.rockToMove = new GameObject("Rock");
        // A sink distance of 3 matches the test's check that the rock ends below y -2.9.
        zone.sinkDistance = 3;
        zone.sinkTime = 60;
        state.SetActive(true);
        go.SetActive(true);
        return zone;
    }

    /// <summary>The D4 scene: the sleeping boss with its gas and flame, the level state and the boss-room trigger.</summary>
    static D4BossTrigger D4()
    {
        GameObject boss = Make("Boss", "Enemy");
        boss.transform.position = new Vector3(0, 0, 20);
        boss.AddComponent<Animator>();
        boss.AddComponent<Rigidbody>();
        boss.AddComponent<CapsuleCollider>();
        boss.AddComponent<ParticleSystem>();
        boss.AddComponent<NavMeshAgent>();
        // The boss gets an active child with a particle system.
        Make("Hit", parent: boss).AddComponent<ParticleSystem>().gameObject.SetActive(true);
        var health = boss.AddComponent<ZombieBossHealth>();
        health.BossUI = Make("BossUI");
        health.healthSlider = Ui<Slider>("BossSlider");
        health.fill = Ui<Image>("Fill");
        health.XBossHead = Make("XBossHead");
        // The scene holds the boss's health while it sleeps; its Awake sets it again on waking.
        health.currentHealth = health.startingHealth;
        var move = boss.AddComponent<ZombieBossMoveAttack>();
        move.gas = Make("Gas");
        // The gas and the flame each link back to the boss's move component.
        move.gas.AddComponent<ZombieBossGasAttack>().zombieBoss = move;
        move.flame = Make("Flame", parent: boss);
        move.flame.AddComponent<ZombieBossFlameAttack>().zombieBoss = move;

        GameObject state = Make("State");
        var logic = state.AddComponent<D4Logic>();
        logic.boss = boss;
        logic.completeMenu = Make("Complete");
        logic.star2 = Ui<Image>("Star2");
        logic.star3 = Ui<Image>("Star3");
        logic.weaponManager = Weapons();
        logic.taskMenu = Panel("Task");
        state.SetActive(true);

        GameObject go = Make("BossZone");
        go.AddComponent<AudioSource>();
        var zone = go.AddComponent<D4BossTrigger>();
        zone.bossDoor = Make("Door");
        zone.boss = boss;
        go.SetActive(true);
        return zone;
    }
}
