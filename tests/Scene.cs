using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// The stand-in engine is static, so test classes must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part that a scene plays in Unity: builds objects as a scene would hold them and
/// delivers trigger messages. Each test starts on an empty stand-in.
/// </summary>
public abstract class Scene : IDisposable
{
    protected Scene() { Host.Reset(); }

    public void Dispose() { Host.Reset(); }

    /// <summary>An inactive object, so its fields can be wired before Awake runs on SetActive(true).</summary>
    protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    protected static T Ui<T>(string name, bool active = true) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    /// <summary>The player with its health, movement and UI, the main camera and the two joysticks (active).</summary>
    protected static GameObject Player()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("JoystickLeft").AddComponent<SimpleTouchController>();
        new GameObject("JoystickRight").AddComponent<SimpleTouchController>();
        GameObject player = Make("Player", "Player");
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<ParticleSystem>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<followingCheck>();
        player.AddComponent<MovementController>();
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.healthSlider = Ui<Slider>("HealthSlider");
        health.healthSlider.maxValue = 100;
        health.damageImage = Ui<Image>("DamageImage");
        health.dieText = Make("DieText");
        player.SetActive(true);
        return player;
    }

    /// <summary>An inactive zombie template: ZombieRun, ZombieAttack, ZombieHealth and their parts, tagged Enemy.</summary>
    protected static GameObject Zombie(string name = "Zombie")
    {
        GameObject zombie = Make(name, "Enemy");
        zombie.AddComponent<Animator>();
        zombie.AddComponent<Rigidbody>();
        zombie.AddComponent<CapsuleCollider>();
        zombie.AddComponent<ParticleSystem>();
        zombie.AddComponent<NavMeshAgent>().speed = 5;
        zombie.AddComponent<ZombieHealth>();
        zombie.AddComponent<ZombieRun>();
        zombie.AddComponent<ZombieAttack>();
        return zombie;
    }

    /// <summary>A bot's gun (active), firing Bullet-tagged copies.</summary>
    protected static GameObject AIGun(GameObject bot)
    {
        GameObject gun = Make("Gun", "Untagged", bot);
        gun.AddComponent<ParticleSystem>();
        gun.AddComponent<AudioSource>();
        gun.AddComponent<Light>();
        gun.AddComponent<AIShooting>().bullets = Make("Bullet", "Bullet");
        gun.SetActive(true);
        return gun;
    }

    protected static void Enter(GameObject trigger, GameObject other)
    {
        trigger.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
    }

    protected static void Exit(GameObject trigger, GameObject other)
    {
        trigger.SendMessage("OnTriggerExit", other.GetComponent<Collider>());
    }
}
