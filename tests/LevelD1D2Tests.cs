/*
 * Checks the D1 and D2 levels on scenes built in code. D1 shows a task menu, sends timed waves,
 * wakes a boss and scores stars by damage taken and by weapon changes, keeping the best saved
 * score. D2 drives a car along a chain of PathChain points and holds it at a must-clear point
 * until a zombie is cleared. It also colours the car's health bar and scores when the car reaches
 * the final point. Weapons, D1, D2, Point and Board are shared builders and readers. D2 hands back
 * the start trigger and the zombie through out parameters so the tests can drive them.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class LevelD1D2Tests : Scene
{
    /// <summary>
    /// This is the colour a lit star takes. Star image colours are compared against it.
    /// </summary>
    static readonly Color Lit = new Color(247 / 255f, 1, 114 / 255f, 1);

    /// <summary>
    /// Builds an active weapon manager with its three weapon objects and an icon.
    /// </summary>
    static WeaponChooseController Weapons()
    {
        GameObject go = Make("Weapons");
        var w = go.AddComponent<WeaponChooseController>();
        w.gun = Make("gun");
        w.AutoRifle = Make("AutoRifle");
        w.ShotGun = Make("ShotGun");
        w.weaponIcon = Ui<Image>("WeaponIcon");
        go.SetActive(true);
        return w;
    }

    /// <summary>
    /// Builds the D1 state: a player, a zombie template, the transforms z1 and z2 (z2 at x 20), a
    /// boss at 1100 health, menus, the timer text and two star images.
    /// </summary>
    static D1Logic D1()
    {
        Player();
        GameObject logic = Make("D1Logic");
        var d1 = logic.AddComponent<D1Logic>();
        d1.zombie = Zombie();
        d1.z1 = Make("z1").transform;
        d1.z2 = Make("z2").transform;
        d1.z2.position = new Vector3(20, 0, 0);
        d1.boss = Zombie("Boss");
        var boss = d1.boss.GetComponent<ZombieHealth>();
        boss.startingHealth = 1100;
        boss.currentHealth = 1100; // as the scene holds it: Awake has not run on the inactive boss
        d1.completeMenu = Make("CompleteMenu");
        d1.timeKeeper = Ui<Text>("TimeKeeper");
        d1.weaponManager = Weapons();
        d1.star2 = Ui<Image>("Star2");
        d1.star3 = Ui<Image>("Star3");
        d1.taskMenu = Make("TaskMenu");
        d1.taskMenu.AddComponent<MissionList>();
        logic.SetActive(true);
        return d1;
    }

    /// <summary>
    /// 1100 damage matches the boss health set in D1. One frame lets the level react to the death.
    /// </summary>
    static void KillBoss(D1Logic d1)
    {
        d1.boss.GetComponent<ZombieHealth>().TakeDamage(1100);
        Host.Step(0.02f);
    }

    [Fact]
    public void D1CountsDownSendsWavesThenTheBossWhoseDeathGivesThreeStars()
    {
        D1Logic d1 = D1();
        // By 0.62 s the task menu is up and time is frozen. While frozen, 10 seconds bring no
        // enemy.
        Host.Run(0.62f);
        Assert.True(d1.taskMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Host.Run(10f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        d1.taskMenu.GetComponent<MissionList>().click();

        // 58.4 s after resuming, 16 enemies exist. 16.4 s later there are 32, and the timer reads
        // 01:44.
        Host.Run(58.4f);
        Assert.Equal(16, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Host.Run(16.4f);
        Assert.Equal("Time Left: 01:44", d1.timeKeeper.text);
        Assert.Equal(32, GameObject.FindGameObjectsWithTag("Enemy").Length);

        // The boss stays asleep for 105.5 s more and is active 0.2 s after that.
        Host.Run(105.5f);
        Assert.False(d1.boss.activeSelf);
        Host.Run(0.2f);
        Assert.True(d1.boss.activeSelf);
        Assert.False(d1.completeMenu.activeSelf);

        // Only the boss's death opens the complete menu. With no hit and no weapon change, both
        // stars light, 3 stars are saved and D2 unlocks.
        KillBoss(d1);
        Assert.True(d1.completeMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Lit, d1.star2.color);
        Assert.Equal(Lit, d1.star3.color);
        Assert.Equal(3, PlayerPrefs.GetInt("StarD1"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenD2"));
    }

    [Fact]
    public void D1LosesAStarForAHitAndOneForAWeaponChangeAndKeepsTheBest()
    {
        D1Logic d1 = D1();
        Host.Step(0.02f);
        // One hit before the boss dies costs the third star, so the run saves 2 stars and star3
        // stays white.
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>().TakeDamage(10);
        d1.boss.SetActive(true);
        KillBoss(d1);
        Assert.Equal(2, PlayerPrefs.GetInt("StarD1"));
        Assert.Equal(Lit, d1.star2.color);
        Assert.Equal(Color.white, d1.star3.color);

        // A weapon change after completion lowers the run to 1 star, but StarD1 keeps the higher
        // 2. After StarD1 is reset to 0, the next frame writes 1, so the save only ever rises.
        d1.weaponManager.changeToAutoRifle();
        Host.Step(0.02f);
        Assert.Equal(2, PlayerPrefs.GetInt("StarD1"));
        PlayerPrefs.SetInt("StarD1", 0);
        Host.Step(0.02f);
        Assert.Equal(1, PlayerPrefs.GetInt("StarD1"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenD2"));
    }

    /// <summary>
    /// Builds an active route point at x on the x axis. A null next marks the point as final.
    /// </summary>
    static PathChain Point(float x, GameObject next, bool mustClear = false)
    {
        GameObject go = Make("Point");
        go.transform.position = new Vector3(x, 0, 0);
        var p = go.AddComponent<PathChain>();
        p.nextDestination = next;
        p.isFinal = next == null;
        p.mustClear = mustClear;
        go.SetActive(true);
        return p;
    }

    /// <summary>Route 0 -> 10 -> 20 (must clear, air wall) -> 30 (final); a zombie; the start zone entered.</summary>
    static D2Logic D2(out D2MissionTrigger start, out GameObject zombie)
    {
        GameObject player = Player();
        // The points are built back to front so each one can link to the next.
        PathChain p3 = Point(30, null, true), p2 = Point(20, p3.gameObject, true), p1 = Point(10, p2.gameObject);
        GameObject car = Make("Car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<CapsuleCollider>();
        car.AddComponent<NavMeshAgent>().speed = 10;
        var health = car.AddComponent<CarHealth>();
        health.startingHealth = 100;
        health.perWarningTime = 30;
        health.healthSlider = Ui<Slider>("CarSlider");
        health.fill = Ui<Image>("Fill");
        health.XCarHead = Make("XCarHead");
        health.CarHead = Ui<Image>("CarHead").gameObject;
        health.deadEffect = Make("DeadEffect");
        health.brokenText = Make("BrokenText");
        var run = car.AddComponent<CarRun>();
        run.FirstDestination = p1.gameObject;
        run.showMoving = Make("ShowMoving");
        car.SetActive(true);

        zombie = Make("Zombie", "Enemy");
        zombie.transform.position = new Vector3(20, 0, 5);
        zombie.AddComponent<Animator>();
        zombie.AddComponent<Rigidbody>();
        zombie.AddComponent<CapsuleCollider>();
        zombie.AddComponent<ParticleSystem>();
        zombie.AddComponent<NavMeshAgent>().speed = 5;
        zombie.AddComponent<ZombieHealth>();
        zombie.AddComponent<D2ZombieHatred>().carHatred = 60;
        zombie.GetComponent<D2ZombieHatred>().playerHatredDownRate = 1;
        zombie.AddComponent<D2ZombieRun>().car = car.transform;
        zombie.AddComponent<D2ZombieAttack>().car = car;
        // The attack effect is attached under the zombie.
        Ui<ParticleSystem>("AttackEffect").transform.SetParent(zombie.transform);
        zombie.SetActive(true);

        GameObject zone = Make("StartZone");
        start = zone.AddComponent<D2MissionTrigger>();
        start.car = car;
        start.startPoint = zone;
        start.mission = Make("Mission");
        start.mission.AddComponent<MissionList>();
        start.carHealthUI = Make("CarHealthUI");
        start.distance = Make("Distance");
        start.distance.AddComponent<Text>();
        start.tempAirWall = Make("AirWall");
        // The air wall is tied to the must-clear checkpoint at x 20.
        start.tempAirWall.AddComponent<TempAirWall>().checkPoint = p2.gameObject;
        zone.SetActive(true);

        GameObject logic = Make("D2Logic");
        var d2 = logic.AddComponent<D2Logic>();
        d2.car = car;
        d2.DistBoard = start.distance;
        d2.FinalDestination = p3.gameObject;
        d2.completeMenu = Make("CompleteMenu");
        d2.weaponManager = Weapons();
        d2.star2 = Ui<Image>("Star2");
        d2.star3 = Ui<Image>("Star3");
        logic.SetActive(true);

        // One frame lets everything start before the player enters the start zone.
        Host.Step(0.02f);
        Enter(zone, player);
        return d2;
    }

    static string Board(D2Logic d2) { return d2.DistBoard.GetComponent<Text>().text; }

    [Fact]
    public void D2CarDrivesItsRouteWaitsForTheZombieToBeClearedAndCompletes()
    {
        GameObject zombie;
        D2MissionTrigger start;
        D2Logic d2 = D2(out start, out zombie);
        GameObject car = d2.car, player = GameObject.FindGameObjectWithTag("Player");
        var carHealth = car.GetComponent<CarHealth>();
        var playerHealth = player.GetComponent<PlayerHealth>();
        // Entering the zone freezes time, opens the mission, raises the air wall and hides the
        // zone. The board shows the full 30 from the car at the origin.
        Host.Run(1f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(start.mission.activeSelf && start.tempAirWall.activeSelf);
        Assert.False(start.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, car.transform.position);
        Assert.Equal("Distance: 30.00", Board(d2));
        start.mission.GetComponent<MissionList>().click();

        // Within 0.6 s the zombie hits the player for 10 and leaves the car untouched. Over the
        // next 2 s only the car loses health.
        Enter(zombie, car);
        Enter(zombie, player);
        Host.Run(0.6f);
        Assert.Equal(90, playerHealth.currentHealth);
        Assert.Equal(100, carHealth.currentHealth);
        Host.Run(2f);
        Assert.Equal(90, playerHealth.currentHealth);
        Assert.True(carHealth.currentHealth < 100);
        // The car waits at the must-clear point x 20, with 10 left on the board.
        Assert.Equal(new Vector3(20, 0, 0), car.transform.position);
        Assert.Equal("Distance: 10.00", Board(d2));

        // After the zombie dies and sinks, the car waits 1.5 s more with the wall up. In the next
        // second the wall drops. A further second brings the car to x 30 and opens the complete
        // menu.
        zombie.GetComponent<ZombieHealth>().TakeDamage(100);
        zombie.SendMessage("StartSinking");
        Host.Run(1.5f);
        Assert.Equal(new Vector3(20, 0, 0), car.transform.position);
        Assert.True(start.tempAirWall.activeSelf);
        Host.Run(1f);
        Assert.False(start.tempAirWall.activeSelf);
        Assert.False(d2.completeMenu.activeSelf);
        Host.Run(1f);
        Assert.Equal(new Vector3(30, 0, 0), car.transform.position);
        Assert.True(d2.completeMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // The hit on the player cost the third star, so 2 stars are saved and D3 unlocks.
        Assert.Equal(Lit, d2.star2.color);
        Assert.Equal(Color.white, d2.star3.color);
        Assert.Equal(2, PlayerPrefs.GetInt("StarD2"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenD3"));
    }

    [Fact]
    public void D2CarStoppingShortOfACheckpointDrivesOnToTheNext()
    {
        GameObject zombie;
        D2MissionTrigger start;
        D2Logic d2 = D2(out start, out zombie);
        // With a stopping distance of 0.5 the car halts short of x 10. That still counts as
        // arrived, so after 2.5 s the car sits within 0.5 of x 20.
        d2.car.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;
        start.mission.GetComponent<MissionList>().click();
        Host.Run(2.5f);
        Assert.InRange(d2.car.transform.position.x, 19.5f, 20f);
    }

    [Fact]
    public void D2CarBarTurnsFromGreenThroughYellowToRedAndTheCarStopsAtZero()
    {
        GameObject zombie;
        D2MissionTrigger start;
        D2Logic d2 = D2(out start, out zombie);
        start.mission.GetComponent<MissionList>().click();
        GameObject car = d2.car;
        car.GetComponent<NavMeshAgent>().speed = 1;
        var health = car.GetComponent<CarHealth>();
        Enter(zombie, car);
        Host.Step(0.02f);
        // The bar is green at full health.
        Assert.Equal(new Color(26 / 255f, 146 / 255f, 57 / 255f, 1), health.fill.color);
        while (health.currentHealth > 70) Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.Equal(Color.yellow, health.fill.color);
        while (health.currentHealth > 0) Host.Step(0.02f);
        Host.Step(0.02f);
        Assert.Equal(Color.red, health.fill.color);
        Vector3 at = car.transform.position;
        Host.Run(2f);
        Assert.Equal(at, car.transform.position);
        Assert.True(at.x > 0 && health.brokenText.activeSelf);
        Assert.False(GameObject.FindGameObjectWithTag("Player").GetComponent<MovementController>().enabled);
    }
}
