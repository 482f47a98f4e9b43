/*
 * Builds small scenes in code and runs them through simulated time to check game rules end to end.
 * The rules covered are the Extra wave counter and its star score, the S1 rescue level where
 * victims follow the player into a portal, an illusion bot that shoots, dies and revives, a stun
 * trap on a space man, and the game-over screen with rewake. The tests wire component fields,
 * activate the objects, then advance time with Host.Run for a span or Host.Step for one frame.
 * They assert on UI text, tags, positions and PlayerPrefs. Bot builds the AI bot rig that the
 * illusion test uses.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GameClassTests : Scene
{
    /// <summary>
    /// end is the wave at which the run stops. With 12, the player is killed at wave 12 and 1 star
    /// is saved. With 30, every wave is cleared and 3 stars are saved, as the data pairs show.
    /// </summary>
    [Theory]
    [InlineData(12, 1)]
    [InlineData(30, 3)]
    public void ExtraCountsClearedWavesAndSavesAStarPerTenWavesAtTheEnd(int end, int stars)
    {
        GameObject player = Player();
        GameObject spawner = Make("Spawner");
        var waves = spawner.AddComponent<ZombieWaveController>();
        waves.zombie = Zombie();
        spawner.SetActive(true);
        GameObject go = Make("Extra"), menu = Make("Menu");
        var extra = go.AddComponent<Extra>();
        extra.waveNumber = Ui<Text>("Wave");
        extra.zombieWaveSpawner = spawner;
        extra.player = player;
        extra.winMenu = menu;
        extra.star1 = extra.star2 = extra.star3 = Ui<Image>("Star");
        go.SetActive(true);

        // After 10 seconds exactly one enemy exists, and destroying it clears wave 1.
        Host.Run(10);
        Object.Destroy(Assert.Single(GameObject.FindGameObjectsWithTag("Enemy")));
        Assert.Equal("Wave: 1/30", extra.waveNumber.text);
        // Ten seconds later wave 2 has brought two enemies.
        Host.Run(10);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.Equal("Wave: 2/30", extra.waveNumber.text);
        // The loop is capped at 2000 passes of 1.5 s so a broken run cannot hang. Each pass clears
        // every enemy so the waves advance, and when the wave reaches end (below 30) it deals 100
        // damage to kill the player.
        for (int i = 0; i < 2000 && !menu.activeSelf; i++)
        {
            if (waves.waveNumber == end && end < 30) player.GetComponent<PlayerHealth>().TakeDamage(100);
            foreach (GameObject z in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(z);
            Host.Step(1.5f);
        }
        // Whether the run ends by death or by clearing wave 30, the same menu shows and time is
        // frozen.
        Assert.True(menu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Wave: " + end + "/30", extra.waveNumber.text);
        // StarE holds the saved stars: 1 for end 12 and 3 for end 30.
        Assert.Equal(stars, PlayerPrefs.GetInt("StarE"));
    }

    /// <summary>
    /// With no hit, all three rescues give 3 stars. A zombie hurting the second victim costs one
    /// star.
    /// </summary>
    [Theory]
    [InlineData(false, 3)]
    [InlineData(true, 2)]
    public void S1VictimsFollowIntoThePortalAndThreeRescuesEndTheLevel(bool hurt, int stars)
    {
        GameObject player = Player();
        var follow = player.GetComponent<followingCheck>();
        GameObject level = Make("S1"), menu = Make("Complete");
        var logic = level.AddComponent<S1Logic>();
        // Left inactive: the pistol (weapon 0) is kept.
        logic.weaponManager = Make("Weapons").AddComponent<WeaponChooseController>();
        logic.completeMenu = menu;
        logic.star2 = logic.star3 = Ui<Image>("Star");
        Text label = Ui<Text>("Count");
        logic.victimCount = label.gameObject;
        label.gameObject.AddComponent<Count>();
        level.SetActive(true);
        GameObject portal = Make("Portal");
        var s1Portal = portal.AddComponent<S1Portal>();
        s1Portal.victimCount = label.gameObject;
        s1Portal.successAudio = portal;
        portal.AddComponent<AudioSource>();
        portal.AddComponent<AudioSource>();
        portal.SetActive(true);
        // One frame lets the new components start before any trigger fires.
        Host.Step(0.02f);

        for (int i = 1; i <= 3; i++)
        {
            Enter(portal, player); // no follower: nothing to take
            Assert.Equal(i - 1, label.GetComponent<Count>().getCount());
            GameObject v = Make("Victim");
            v.transform.position = new Vector3(10, 0, 0);
            v.AddComponent<CapsuleCollider>();
            v.AddComponent<NavMeshAgent>();
            var victim = v.AddComponent<VictimHealth>();
            victim.healthSlider = Ui<Slider>("VictimSlider");
            v.SetActive(true);
            // A victim left alone stays at x 10 for its first second.
            Host.Run(1);
            Assert.Equal(10, v.transform.position.x);
            // Touching the player makes the victim follow, so within a second it has moved toward
            // the player, past x 7.
            Enter(v, player);
            Host.Run(1);
            Assert.True(v.transform.position.x < 7);
            if (hurt && i == 2)
            {
                GameObject zombie = Make("S1Zombie", "Enemy");
                zombie.AddComponent<Animator>();
                zombie.AddComponent<ZombieHealth>();
                GameObject attack = Make("Attack", "Untagged", zombie);
                zombie.transform.position = v.transform.position;
                attack.AddComponent<S1ZombieHatred>();
                attack.AddComponent<S1ZombieAttack>();
                zombie.SetActive(true);
                attack.SetActive(true);
                Host.Step(0.02f);
                // The attack trigger touching the victim takes its health from 100 to 90 within
                // 0.6 s.
                Enter(attack, v);
                Host.Run(0.6f);
                Assert.Equal(90, victim.currentHealth);
            }
            // Entering the portal with a follower destroys the victim and its slider, clears the
            // follow link and counts one more rescue.
            Enter(portal, player);
            Host.Step(0.02f);
            Assert.True(v == null && victim.healthSlider == null && follow.followed == null);
            Assert.False(follow.isFollowed);
            Assert.Equal("* " + i, label.text);
            // Only the third rescue opens the complete menu.
            Assert.Equal(i == 3, menu.activeSelf);
        }
        Assert.Equal(stars, PlayerPrefs.GetInt("StarS1"));
        // Finishing S1 also unlocks S2.
        Assert.Equal(1, PlayerPrefs.GetInt("OpenS2"));
    }

    [Fact]
    public void IllusionBotAtZeroHealthStopsShootingAndRevivesAtItsStartAfterTenSeconds()
    {
        Player();
        GameObject bot = Bot("Bot", "AIBot", new Vector3(0, 0, -5));
        var health = bot.GetComponent<AIHealth>();
        GameObject zombie = Zombie();
        zombie.transform.position = new Vector3(10, 0, 0);
        zombie.SetActive(true);
        GameObject other = Zombie("Other");
        other.transform.position = new Vector3(-10, 0, 0);
        other.SetActive(true);
        Host.Step(0.02f);
        // Both zombies enter range and then the other one leaves. The bot tracks the first zombie
        // and fires more than once in a second.
        Enter(bot, zombie);
        Enter(bot, other);
        Exit(bot, other);
        Host.Run(1);
        int shots = GameObject.FindGameObjectsWithTag("Bullet").Length;
        Assert.True(shots > 1);

        // The tracked zombie dies; the other, back in range, takes its slot.
        Enter(bot, other);
        zombie.GetComponent<ZombieHealth>().TakeDamage(100);
        Host.Step(0.02f);
        shots = GameObject.FindGameObjectsWithTag("Bullet").Length;
        // OnTriggerStay is sent by hand, because no physics step reports that the other zombie is
        // still in range.
        bot.SendMessage("OnTriggerStay", other.GetComponent<Collider>());
        Host.Run(0.5f);
        Assert.True(GameObject.FindGameObjectsWithTag("Bullet").Length > shots);

        // An enemy bot chases the player's bot.
        GameObject foe = Bot("Foe", "Enemy", new Vector3(0, 0, 5));
        // The Enemy-tagged bot sees the player's bot and sets its nav destination to that bot's
        // position.
        Enter(foe, bot);
        Host.Run(0.5f);
        Assert.Equal(bot.transform.position, foe.GetComponent<NavMeshAgent>().destination);
        shots = GameObject.FindGameObjectsWithTag("Bullet").Length;

        // Health is zeroed directly. The loop steps 0.02 s frames until health is no longer 0,
        // capped at 20 s, so dead measures the downtime. The expected downtime is 10 s plus at
        // most a few frames.
        health.currentHealth = 0;
        float dead = 0;
        for (; health.currentHealth == 0 && dead < 20; dead += 0.02f) Host.Step(0.02f);
        Assert.InRange(dead, 10f, 10.1f);
        // While down, the bot fires no bullets.
        Assert.Equal(shots, GameObject.FindGameObjectsWithTag("Bullet").Length);
        Assert.Equal(100, health.currentHealth);
        // The bot revives at its spawn point (0, 0, -5), not where it fell.
        Assert.Equal(new Vector3(0, 0, -5), bot.transform.position);
    }

    /// <summary>
    /// Builds an active bot at the given point with the given tag. Enemy makes a foe and AIBot
    /// makes the player's side. IllusionLogic.distance is set to 2, and AIGun arms the bot.
    /// </summary>
    static GameObject Bot(string name, string tag, Vector3 at)
    {
        GameObject bot = Make(name, tag);
        bot.transform.position = at;
        bot.AddComponent<Animator>();
        bot.AddComponent<CapsuleCollider>();
        bot.AddComponent<NavMeshAgent>();
        bot.AddComponent<AIHealth>();
        bot.AddComponent<IllusionLogic>().distance = 2;
        AIGun(bot);
        bot.SetActive(true);
        return bot;
    }

    [Fact]
    public void StunTrapHoldsTheSpaceManThreeSecondsThenItChasesAndHitsThePlayerInRange()
    {
        GameObject player = Player();
        var health = player.GetComponent<PlayerHealth>();
        GameObject man = Make("SpaceMan", "Enemy");
        man.transform.position = new Vector3(30, 0, 0);
        man.AddComponent<CapsuleCollider>();
        man.AddComponent<NavMeshAgent>();
        man.AddComponent<ZombieHealth>();
        man.AddComponent<SpaceManMoveAndAttack>();
        man.SetActive(true);
        GameObject trap = Make("Trap");
        trap.AddComponent<StunTrap>();
        trap.SetActive(true);
        Host.Step(0.02f);
        // The trap is touched before the space man has moved from x 30.
        Enter(trap, man);
        Host.Run(0.7f);
        Vector3 held = man.transform.position;
        Assert.True(held.x < 30);
        // Between 0.7 s and 3.5 s the position does not change. By 3.7 s the man moves on and the
        // trap object is gone.
        Host.Run(2.8f);
        Assert.Equal(held, man.transform.position);
        Host.Run(0.2f);
        Assert.True(man.transform.position.x < held.x);
        Assert.True(trap == null);

        Assert.Equal(100, health.currentHealth);
        // In range, the player loses 20 within 0.9 s. After Exit, 2 more seconds do no damage.
        Enter(man, player);
        Host.Run(0.9f);
        Assert.Equal(80, health.currentHealth);
        Exit(man, player);
        Host.Run(2);
        Assert.Equal(80, health.currentHealth);
    }

    [Fact]
    public void GameOverShowsOnlyOnceThePlayerIsDeadAndRewakeRestoresThePlayerAtTheStart()
    {
        GameObject player = Player();
        var health = player.GetComponent<PlayerHealth>();
        GameObject go = Make("GameOver");
        var over = go.AddComponent<GameOverManagement>();
        over.gameOver = Make("Panel");
        over.reStartButton = Make("Restart");
        go.SetActive(true);
        player.transform.position = new Vector3(4, 0, 4);
        // 90 damage leaves 10 health, so no panel shows. The last 10 brings health to 0, which
        // shows the panel and the button and disables movement.
        health.TakeDamage(90);
        Host.Run(1);
        Assert.False(over.gameOver.activeSelf || over.reStartButton.activeSelf);
        health.TakeDamage(10);
        Host.Step(0.02f);
        Assert.True(over.gameOver.activeSelf && over.reStartButton.activeSelf);
        Assert.False(player.GetComponent<MovementController>().enabled);

        // Rewake is checked without stepping. In the same call it puts the player at the origin,
        // refills health and the slider, and re-enables movement.
        health.Rewake();
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.Equal(100, health.currentHealth);
        Assert.Equal(100, health.healthSlider.value);
        Assert.True(player.GetComponent<MovementController>().enabled);
    }
}
