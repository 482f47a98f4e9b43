using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Scene
{
    /// <summary>
    /// Finds a joystick that Player() created by name, so it must be called after Player();
    /// otherwise Find returns null and GetComponent throws.
    /// </summary>
    static SimpleTouchController Stick(string name)
    {
        return GameObject.Find(name).GetComponent<SimpleTouchController>();
    }

    /// <summary>An active gun firing a 30-damage bullet template; a "ShotGun" gets Bullet1..Bullet4.</summary>
    static GameObject Gun(string tag)
    {
        // The bullet template stays inactive, so FindObjectsOfType<BulletMove> in the tests counts
        // only fired copies.
        GameObject bullet = Make("Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BulletMove>();
        bullet.AddComponent<BulletAttack>().damage = 30;
        GameObject gun = Make("Gun", tag);
        // Bullet1..Bullet4 are children of the gun, turned 10, 20, 30 and 40 degrees about y.
        for (int i = 1; i <= 4; i++) Make("Bullet" + i, parent: gun).transform.rotation = Quaternion.Euler(new Vector3(0, 10 * i, 0));
        gun.AddComponent<ParticleSystem>();
        gun.AddComponent<AudioSource>();
        gun.AddComponent<Light>();
        gun.AddComponent<PlayerShooting>().bullets = bullet;
        gun.SetActive(true);
        return gun;
    }

    [Fact]
    public void LeftStickMovesAndWalksRightStickTurnsCameraFollows()
    {
        GameObject player = Player();
        Animator anim = player.GetComponent<Animator>();
        // Only the x component is dragged, so movement and turning should be along +x alone.
        Stick("JoystickLeft").Drag(new Vector2(3, 0));
        Stick("JoystickRight").Drag(new Vector2(1, 0));
        Host.Run(1f);
        // Six units in one second, the same 6 that the potion test reads from getSpeed as the
        // unboosted speed.
        Assert.Equal(6f, player.transform.position.x, 3);
        Assert.True(anim.GetBool("IsWalking"));
        Assert.True(player.transform.forward.x > 0.99f);

        Stick("JoystickLeft").Release();
        Stick("JoystickRight").Release();
        Host.Run(3f);
        // After both sticks are released, the player holds exactly (6, 0, 0) for three seconds and
        // keeps facing +x.
        Assert.Equal(new Vector3(6, 0, 0), player.transform.position);
        Assert.False(anim.GetBool("IsWalking"));
        Assert.True(player.transform.forward.x > 0.99f);
        // The camera settles at the player's position plus (0, 16, -16).
        Assert.True(Vector3.Distance(new Vector3(6, 16, -16), Camera.main.transform.position) < 0.01f);
    }

    [Fact]
    public void RightStickFiresShotgunBulletsThatHurtZombiesAndExpirePastRange()
    {
        Player();
        Gun("ShotGun");
        GameObject zombie = Zombie();
        zombie.SetActive(true);
        Stick("JoystickRight").Drag(new Vector2(0, 1));
        // No bullet by 0.14 s, five (the shotgun volley) by 0.16 s, and a second volley of five
        // within the next 0.16 s.
        Host.Run(0.14f);
        Assert.Empty(Object.FindObjectsOfType<BulletMove>());
        Host.Run(0.02f);
        BulletMove[] shot = Object.FindObjectsOfType<BulletMove>();
        Assert.Equal(5, shot.Length);
        Host.Run(0.16f);
        Assert.Equal(10, Object.FindObjectsOfType<BulletMove>().Length);

        Stick("JoystickRight").Release();
        // A 30-damage bullet entering the zombie takes 100 down to 70 and destroys itself, which
        // leaves nine bullets.
        Enter(shot[0].gameObject, zombie);
        Host.Step(0.02f);
        Assert.Equal(70, zombie.GetComponent<ZombieHealth>().currentHealth);
        Assert.True(shot[0] == null);
        Assert.Equal(9, Object.FindObjectsOfType<BulletMove>().Length);
        // Bullets that hit nothing are all gone after 3.2 more seconds.
        Host.Run(3.2f);
        Assert.Empty(Object.FindObjectsOfType<BulletMove>());
    }

    [Fact]
    public void WeaponBoxesGiveOrTradeGunsOnTheHandBoneAndPickupsSpin()
    {
        GameObject player = Player();
        Transform bone = player.transform;
        // Builds a chain of nine transforms, each one unit above its parent, so bone_weapon_right
        // sits at world y 9. That matches the AutoRifle position asserted below.
        foreach (string n in "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/bone_weapon_right".Split('/'))
        {
            Transform t = new GameObject(n).transform;
            t.SetParent(bone);
            t.localPosition = Vector3.up;
            bone = t;
        }
        GameObject chooser = Make("WeaponChoose");
        var choose = chooser.AddComponent<WeaponChooseController>();
        choose.gun = Make("Pistol");
        choose.AutoRifle = Make("AutoRifle");
        choose.AutoRifle.AddComponent<WeaponAttach>();
        choose.ShotGun = Make("ShotGun");
        choose.weaponIcon = Ui<Image>("WeaponIcon");
        choose.rifleIcon = new Sprite();
        choose.shotgunIcon = new Sprite();
        chooser.SetActive(true);

        // Box 1 offers the rifle and box 2 the shotgun, and currentWeapon on a box is what it
        // still holds.
        WeaponBoxController rifleBox = Box(1), shotgunBox = Box(2);
        // Taking the rifle parents it to the hand bone, hides the pistol, swaps the icon, and
        // leaves the box empty (0) with its rifle model hidden.
        Exit(rifleBox.gameObject, player);
        Assert.True(choose.AutoRifle.activeSelf);
        Assert.Same(bone, choose.AutoRifle.transform.parent);
        Assert.Equal(new Vector3(0, 9, 0), choose.AutoRifle.transform.position);
        Assert.False(choose.gun.activeSelf);
        Assert.Same(choose.rifleIcon, choose.weaponIcon.sprite);
        Assert.Equal(0, rifleBox.currentWeapon);
        Assert.False(rifleBox.weapon1.activeSelf);

        // Trading at the shotgun box gives the player the shotgun, and the box now holds the rifle
        // (1) and shows its Rifle model.
        Exit(shotgunBox.gameObject, player);
        Assert.True(choose.ShotGun.activeSelf);
        Assert.False(choose.AutoRifle.activeSelf);
        Assert.Same(choose.shotgunIcon, choose.weaponIcon.sprite);
        Assert.Equal(1, shotgunBox.currentWeapon);
        Assert.True(shotgunBox.weapon1.activeSelf && !shotgunBox.weapon2.activeSelf);

        // The now-empty rifle box gives nothing, so the chooser keeps weapon 2.
        Exit(rifleBox.gameObject, player);
        Assert.Equal(2, choose.currentWeapon);

        // GunRotate turns its pickup by speed degrees each physics step.
        shotgunBox.weapon1.AddComponent<GunRotate>();
        Host.Run(0.3f);
        // In 0.3 seconds the default forward (0, 0, 1) turns a quarter turn to (1, 0, 0).
        Assert.True(Vector3.Distance(new Vector3(1, 0, 0), shotgunBox.weapon1.transform.forward) < 1e-3f);
    }

    static WeaponBoxController Box(int weapon)
    {
        GameObject box = Make("Box");
        box.AddComponent<AudioSource>();
        var b = box.AddComponent<WeaponBoxController>();
        b.currentWeapon = weapon;
        b.weapon1 = Make("Rifle", parent: box);
        b.weapon2 = Make("Shotgun", parent: box);
        box.SetActive(true);
        return b;
    }

    [Fact]
    public void DamageLessDefenceFlashesDeathStopsMovingAndShootingHealIsCapped()
    {
        GameObject player = Player();
        GameObject gun = Gun("Gun");
        var health = player.GetComponent<PlayerHealth>();
        health.defence = 10;
        health.TakeDamage(30);
        Host.Step(0.02f);
        // 30 damage less 10 defence is 20, so 100 drops to 80 and the slider follows.
        Assert.Equal(80, health.currentHealth);
        Assert.Equal(80, health.healthSlider.value);
        // The flash colour is checked after one step.
        Assert.Equal(health.flashColour, health.damageImage.color);

        health.increaseHealth(50);
        // 80 + 50 would be 130, but healing is capped at 100.
        Assert.Equal(100, health.currentHealth);

        // 110 less 10 defence is exactly 100, which reaches zero. Death shows dieText and disables
        // both movement and the separate gun's PlayerShooting.
        health.TakeDamage(110);
        Assert.True(health.dieText.activeSelf);
        Assert.False(player.GetComponent<MovementController>().enabled);
        Assert.False(gun.GetComponent<PlayerShooting>().enabled);
    }

    /// <summary>
    /// An active potion template giving skill type 1 (heal) or 2 (speed), with a speed of 12 for 5
    /// seconds.
    /// </summary>
    static LootItem Potion(int skillType)
    {
        GameObject potion = Make("Potion");
        var loot = potion.AddComponent<LootItem>();
        loot.skillType = skillType;
        loot.soldierSpeedBoost = 12;
        loot.speedboostTime = 5;
        potion.SetActive(true);
        return loot;
    }

    [Fact]
    public void DeadZombieDropsItsPotionThatSpeedsUpForATimeAndHealPotionHeals50()
    {
        GameObject player = Player();
        foreach (string n in new[] { "SpeedBoostParticle", "HealParticle", "DefenceParticle" }) Make(n, parent: player);
        Text itemText = Ui<Text>("Item Text");
        LootItem heal = Potion(1), speed = Potion(2);
        GameObject zombie = Zombie();
        var drop = zombie.AddComponent<ZombieDropItem>();
        drop.healthPotion = heal.gameObject;
        drop.speedPotion = speed.gameObject;
        drop.healthRate = 0.2f;
        drop.speedRate = 0.5f;
        drop.totalDropRate = 1;
        zombie.SetActive(true);
        // Seeding Random makes the drop roll repeatable; with seed 2 and these rates, the drop is
        // the speed potion.
        Random.InitState(2);
        Host.Step(0.02f);
        // Only the two active potion templates exist before the zombie dies.
        Assert.Equal(2, Object.FindObjectsOfType<LootItem>().Length);

        zombie.GetComponent<ZombieHealth>().TakeDamage(100);
        Host.Run(0.04f);
        // The test takes the last LootItem found as the dropped copy.
        LootItem dropped = Object.FindObjectsOfType<LootItem>().Last();
        Assert.Equal(2, dropped.skillType);
        // The drop appears at the zombie's position, which is the origin, raised to y 0.65.
        Assert.Equal(new Vector3(0, 0.65f, 0), dropped.transform.position);

        var movement = player.GetComponent<MovementController>();
        Exit(dropped.gameObject, player);
        Assert.Equal(12f, movement.getSpeed());
        Assert.Equal("Speed Boost", itemText.text);
        // A second speed potion is made while the first boost is still running.
        LootItem late = Potion(2);
        Host.Run(5.1f);
        // After 5.1 seconds the speed is back to 6 and the picked-up potion has been destroyed.
        Assert.Equal(6f, movement.getSpeed());
        Assert.True(dropped == null);
        Exit(late.gameObject, player);
        Host.Run(5.1f);
        // After the late potion is picked up, the speed is checked again 5.1 seconds later and is
        // 6.
        Assert.Equal(6f, movement.getSpeed());

        var health = player.GetComponent<PlayerHealth>();
        // 60 damage with no defence set leaves 40, and the 50 heal brings it to 90, under the cap.
        health.TakeDamage(60);
        Exit(heal.gameObject, player);
        Assert.Equal(90, health.currentHealth);
        Assert.Equal("HP+50", itemText.text);
    }
}
