/*
 * Xunit tests that drive the enemy behaviours through the stubbed engine by alternating Host.Run
 * or Host.Step with Enter and Exit calls between objects. Each test builds its objects with the
 * Scene helpers Make, Player and Zombie, activates them, and then checks agent speeds and
 * destinations, player health, counts of tagged objects and animator triggers. Most timing checks
 * sit about 0.1 s before and after an expected edge, so a behaviour that starts or stops
 * noticeably early or late fails.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Scene
{
    /// <summary>
    /// Makes an active marker with a Collider on the ground plane (y = 0) at x, z. The tests use
    /// these markers as waypoints, destinations, walls and foes.
    /// </summary>
    static GameObject At(string name, float x, float z, string tag = "Untagged")
    {
        GameObject go = Make(name, tag);
        go.transform.position = new Vector3(x, 0, z);
        go.AddComponent<Collider>();
        go.SetActive(true);
        return go;
    }

    static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

    [Fact]
    public void StunTrapStopsAZombieFrom0_6To3_6SecondsThenIsGone()
    {
        Player();
        GameObject zombie = Zombie();
        zombie.SetActive(true);
        NavMeshAgent nav = zombie.GetComponent<NavMeshAgent>();
        GameObject trap = Make("Trap");
        trap.AddComponent<StunTrap>();
        trap.SetActive(true);
        Host.Step(0.02f);

        // The checks bracket each edge of the 0.6 to 3.6 s window named in the test by 0.1 s.
        // Speed is 5 at 0.5 s, 0 at 0.7 s and at 3.5 s, and 5 again at 3.7 s, when the trap must
        // also be destroyed.
        Enter(trap, zombie);
        Host.Run(0.5f);
        Assert.Equal(5, nav.speed);
        Host.Run(0.2f);
        Assert.Equal(0, nav.speed);
        Host.Run(2.8f);
        Assert.Equal(0, nav.speed);
        Host.Run(0.2f);
        Assert.Equal(5, nav.speed);
        Assert.True(trap == null);
    }

    [Fact]
    public void AIBotPatrolsItsWaypointsAndTurnsToAndShootsAnEnemyInRange()
    {
        GameObject bot = Make("Bot", "AIBot");
        bot.AddComponent<Animator>();
        bot.AddComponent<AIHealth>();
        NavMeshAgent nav = bot.AddComponent<NavMeshAgent>();
        nav.speed = 5;
        nav.stoppingDistance = 0.5f;
        AILogic logic = bot.AddComponent<AILogic>();
        // W1 is 10 units from the origin, so at speed 5 the bot reaches it in about 2 s. By 2.2 s
        // its destination has moved on to W2.
        logic.distance = 5;
        logic.positonList = new[] { At("W1", 10, 0), At("W2", 10, 10) };
        GameObject gun = AIGun(bot);
        bot.SetActive(true);

        Host.Run(2.2f);
        Assert.Equal(new Vector3(10, 0, 10), nav.destination);
        Assert.Equal(0, Count("Bullet"));

        // The foe is about 3 units from the bot, which is then near W1, so it is inside distance
        // 5.
        GameObject foe = At("Foe", 7, 0, "Enemy");
        foe.AddComponent<AIHealth>();
        Enter(bot, foe);
        Host.Run(0.5f);
        Vector3 aim = (foe.transform.position - bot.transform.position).normalized;
        // A dot product above 0.99 means the bot faces within about 8 degrees of the direction to
        // the foe.
        Assert.True(Vector3.Dot(bot.transform.forward, aim) > 0.99f);
        Assert.True(Count("Bullet") >= 3);
        Assert.True(gun.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ZombieChasesHitsEvery0_5sInRangeWhileAliveThenSinksScoresAndGoes()
    {
        GameObject player = Player();
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        player.transform.position = new Vector3(20, 0, 0);
        GameObject label = Make("Score");
        Text text = label.AddComponent<Text>();
        label.AddComponent<ScoreManager>();
        label.SetActive(true);
        GameObject zombie = Zombie();
        zombie.SetActive(true);

        Host.Run(0.1f);
        // After only 0.1 s the zombie's agent is already heading for the player at (20, 0, 0).
        Assert.Equal(player.transform.position, zombie.GetComponent<NavMeshAgent>().destination);
        Enter(zombie, player);
        // The 1.05 s run covers two 0.5 s hit periods, with slack for frame timing. While the
        // player is out of range, the 80 must not change.
        Host.Run(1.05f);
        Assert.Equal(80, health.currentHealth);
        Exit(zombie, player);
        Host.Run(1f);
        Assert.Equal(80, health.currentHealth);

        Enter(zombie, player);
        // This kills the zombie while the player is still in range, so the unchanged 80 below
        // shows that a dead zombie stops hitting.
        zombie.GetComponent<ZombieHealth>().TakeDamage(100);
        Host.Run(1f);
        Assert.Equal(80, health.currentHealth);
        Assert.Contains("Dead", zombie.GetComponent<Animator>().triggers);

        zombie.SendMessage("StartSinking");
        // Between 1.9 s and 2.1 s after StartSinking, the zombie has sunk below y = -4, the score
        // label reads 20 and the object is destroyed.
        Host.Run(1.9f);
        Assert.True(zombie.transform.position.y < -4);
        Assert.Equal("Score: 20", text.text);
        Host.Run(0.2f);
        Assert.True(zombie == null);
    }

    [Fact]
    public void BigZombieChargesOnContactAndHitsAtItsRateUntilThePlayerLeaves()
    {
        GameObject player = Player();
        GameObject big = Make("BigZombie", "Enemy");
        big.AddComponent<Animator>();
        big.AddComponent<ParticleSystem>();
        big.AddComponent<CapsuleCollider>();
        big.AddComponent<ZombieHealth>();
        big.AddComponent<BigZombieAttack>();
        big.SetActive(true);

        Enter(big, player);
        // The expected triggers are exactly one Attack and one BackToWalk: the charge starts once
        // on contact and ends when the player leaves.
        Host.Run(1.05f);
        Assert.Equal(80, player.GetComponent<PlayerHealth>().currentHealth);
        Exit(big, player);
        Host.Run(1f);
        Assert.Equal(80, player.GetComponent<PlayerHealth>().currentHealth);
        Assert.Equal(new[] { "Attack", "BackToWalk" }, big.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void ZombieTriggerSendsItsZombiesAtTheSpawnPoint1_5sApartOnceThePlayerEnters()
    {
        GameObject player = Player();
        GameObject point = At("Point", 5, 5);
        GameObject trigger = Make("Trigger", "Untagged", point);
        ZombieTrigger zt = trigger.AddComponent<ZombieTrigger>();
        zt.zombie = Zombie();
        zt.numberOfZombie = 3;
        trigger.SetActive(true);
        // Two seconds without the player inside the trigger spawn nothing.
        Host.Run(2f);
        Assert.Equal(0, Count("Enemy"));

        Enter(trigger, player);
        // One frame after entry, the first zombie already stands at the spawn point's world
        // position.
        Host.Step(0.02f);
        GameObject first = GameObject.FindGameObjectWithTag("Enemy");
        Assert.Equal(point.transform.position, first.transform.position);
        // Checking at 1.45 s and then 1.55 s brackets the 1.5 s gap before the second zombie.
        Host.Run(1.45f);
        Assert.Equal(1, Count("Enemy"));
        Host.Run(0.1f);
        Assert.Equal(2, Count("Enemy"));
        // A second entry adds no zombie at once, because there are still two at 2.95 s. The five
        // further seconds raise the count only to numberOfZombie, which is 3.
        Enter(trigger, player);
        Host.Run(1.4f);
        Assert.Equal(2, Count("Enemy"));
        Host.Run(5f);
        Assert.Equal(3, Count("Enemy"));
    }

    static GameObject Patrol(out GameObject eye)
    {
        GameObject zombie = Make("Patrol", "Enemy");
        zombie.AddComponent<Animator>();
        zombie.AddComponent<CapsuleCollider>();
        zombie.AddComponent<ParticleSystem>();
        zombie.AddComponent<NavMeshAgent>().speed = 5;
        zombie.AddComponent<ZombieHealth>();
        zombie.AddComponent<ZombiePatrol>().T1 = At("T1", 10, 0).transform;
        eye = Make("Eye", "Untagged", zombie);
        eye.AddComponent<PatrolFindPlayer>();
        eye.SetActive(true);
        zombie.SetActive(true);
        return zombie;
    }

    [Fact]
    public void ZombiePatrolTurnsBackAtT1AndChasesOnceItSeesThePlayerOrIsHurt()
    {
        GameObject player = Player();
        player.transform.position = new Vector3(0, 0, 20);
        GameObject eye, unused;
        // The eye of the second zombie is never entered, so that zombie can switch to chasing only
        // because of the damage.
        GameObject seeing = Patrol(out eye), hurt = Patrol(out unused);
        Host.Run(2.1f);
        // At speed 5, the 10 units to T1 take 2 s, so by 2.1 s both zombies have turned back
        // toward the origin.
        Assert.Equal(Vector3.zero, seeing.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(Vector3.zero, hurt.GetComponent<NavMeshAgent>().destination);

        Enter(eye, player);
        hurt.GetComponent<ZombieHealth>().TakeDamage(10);
        Host.Run(0.1f);
        Assert.Equal(player.transform.position, seeing.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(player.transform.position, hurt.GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void TowerFiresWhileThePlayerIsInRangeAndItsBulletsHitThePlayerOrAWall()
    {
        GameObject player = Player();
        player.transform.position = new Vector3(0, 0, 8);
        GameObject tower = Make("Tower");
        Animator anim = tower.AddComponent<Animator>();
        GameObject gun = Make("Gun", "Untagged", tower);
        TowerShoot shoot = gun.AddComponent<TowerShoot>();
        shoot.head = gun;
        shoot.bullets = Make("Bullet", "Bullet");
        shoot.bullets.AddComponent<BossBulletAttack>();
        gun.SetActive(true);
        tower.SetActive(true);
        Host.Run(0.5f);
        Assert.Equal(0, Count("Bullet"));

        // Firing happens only between Enter and Exit. The test expects at least 3 bullets in 0.5
        // s, the Fire and then Idle triggers, and no new bullet in the 0.5 s after Exit.
        Enter(gun, player);
        Host.Run(0.5f);
        Exit(gun, player);
        int fired = Count("Bullet");
        Assert.True(fired >= 3);
        Assert.Equal(new[] { "Fire", "Idle" }, anim.triggers);
        Host.Run(0.5f);
        Assert.Equal(fired, Count("Bullet"));

        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
        // One bullet strikes the player and another strikes a Wall-tagged marker. After one frame,
        // both bullets are gone and the player is at 90.
        Enter(bullets[0], player);
        Enter(bullets[1], At("Wall", 0, 4, "Wall"));
        Host.Step(0.02f);
        Assert.Equal(90, player.GetComponent<PlayerHealth>().currentHealth);
        Assert.Equal(fired - 2, Count("Bullet"));
    }

    [Fact]
    public void TeleportSendsThePlayerToOneOfTheFirstNumOfDestsDestinations()
    {
        GameObject player = Player();
        Teleport teleport = At("Teleport", 0, 0).AddComponent<Teleport>();
        teleport.numOfDests = 3;
        teleport.dest1 = At("D1", 1, 0);
        teleport.dest2 = At("D2", 2, 0);
        teleport.dest3 = At("D3", 3, 0);
        teleport.dest4 = At("D4", 4, 0);
        teleport.dest5 = At("D5", 5, 0);
        // A fixed seed makes the 30 draws repeatable, so the result below is the same on every
        // run.
        Random.InitState(1);

        var landed = Enumerable.Range(0, 30).Select(i =>
        {
            Enter(teleport.gameObject, player);
            return player.transform.position.x;
        }).Distinct().OrderBy(x => x);
        // Only x = 1, 2 and 3 appear. With numOfDests set to 3, D4 and D5 are never picked, and
        // all three of the first destinations are hit within 30 tries.
        Assert.Equal(new float[] { 1, 2, 3 }, landed);
    }
}
