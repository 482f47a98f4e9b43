// Plays level D1 on the stand-in engine: builds in code the objects the D1 scene holds, then steps
// frames at 50 per second, doing what the host and a player would.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

class Program
{
    static GameObject Make(string name, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        return go;
    }

    static T Ui<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static void Main()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        SimpleTouchController left = Ui<SimpleTouchController>("JoystickLeft");
        Ui<SimpleTouchController>("JoystickRight");

        GameObject player = Make("Player", "Player");
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<ParticleSystem>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<MovementController>();
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.healthSlider = Ui<Slider>("HealthSlider");
        health.damageImage = Ui<Image>("DamageImage");
        health.dieText = Make("DieText");
        WeaponChooseController weapons = player.AddComponent<WeaponChooseController>();
        weapons.gun = Make("Gun");
        weapons.AutoRifle = Make("AutoRifle");
        weapons.ShotGun = Make("ShotGun");
        weapons.weaponIcon = Ui<Image>("WeaponIcon");
        player.SetActive(true);

        GameObject zombie = Make("Zombie", "Enemy");
        GameObject boss = Make("Boss", "Enemy");
        foreach (GameObject enemy in new[] { zombie, boss })
        {
            enemy.AddComponent<Animator>();
            enemy.AddComponent<Rigidbody>();
            enemy.AddComponent<CapsuleCollider>();
            enemy.AddComponent<ParticleSystem>();
            enemy.AddComponent<NavMeshAgent>();
            enemy.AddComponent<ZombieHealth>();
            enemy.AddComponent<ZombieRun>();
            enemy.AddComponent<ZombieAttack>();
        }

        // The scene saves the inactive boss with its health filled in.
        boss.GetComponent<ZombieHealth>().currentHealth = 100;

        GameObject level = Make("D1");
        D1Logic d1 = level.AddComponent<D1Logic>();
        d1.zombie = zombie;
        d1.z1 = new GameObject("SpawnPoint1").transform;
        d1.z1.position = new Vector3(-20, 0, 20);
        d1.z2 = new GameObject("SpawnPoint2").transform;
        d1.z2.position = new Vector3(20, 0, 20);
        d1.boss = boss;
        d1.completeMenu = Make("CompleteMenu");
        d1.timeKeeper = Ui<Text>("Time");
        d1.weaponManager = weapons;
        d1.star2 = Ui<Image>("Star2");
        d1.star3 = Ui<Image>("Star3");
        d1.star2.color = d1.star3.color = Color.clear;
        d1.taskMenu = Make("TaskMenu");
        d1.taskMenu.AddComponent<MissionList>();
        level.SetActive(true);

        float nextPrint = 0.5f;
        float nextShot = 0f;
        while (!d1.completeMenu.activeSelf)
        {
            Host.Step(0.02f);
            if (d1.taskMenu.activeSelf)
            {
                // a tap on the task menu
                d1.taskMenu.GetComponent<MissionList>().click();
            }
            // The left stick is held right for the first ten seconds.
            if (Time.time < 10f) left.Drag(new Vector2(1, 0));
            else left.Release();

            if (Time.time >= nextPrint)
            {
                nextPrint += 30f;
                System.Console.WriteLine("{0}   zombies alive: {1}   player at {2}", d1.timeKeeper.text,
                    GameObject.FindGameObjectsWithTag("Enemy").Length, player.transform.position);
            }
            if (boss.activeSelf && Time.time >= nextShot)
            {
                // a player's bullet reaching the boss
                nextShot = Time.time + 0.2f;
                GameObject bullet = new GameObject("Bullet");
                bullet.AddComponent<BulletAttack>().damage = 20;
                bullet.SendMessage("OnTriggerEnter", boss.GetComponent<Collider>());
                System.Console.WriteLine("Boss hit, health " + boss.GetComponent<ZombieHealth>().currentHealth);
            }
        }

        Color lit = new Color(247 / 255f, 1, 114 / 255f, 1);
        System.Console.WriteLine("Level complete at {0:F1} s. Stars shown: 1{1}{2}", Time.time,
            d1.star2.color == lit ? " 2" : "", d1.star3.color == lit ? " 3" : "");
        System.Console.WriteLine("StarD1 = " + PlayerPrefs.GetInt("StarD1") + ", OpenD2 = " + PlayerPrefs.GetInt("OpenD2"));
    }
}
