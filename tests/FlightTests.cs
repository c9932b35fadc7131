/*
 * Drives a level through the Scene helpers, which start a flight, run scripted steps such as taps,
 * holds, waits and button clicks, and fetch components. The tests then check the game scripts by
 * what they leave behind: bullet and missile counts, velocities, health, mana, timeScale and label
 * texts. Most tests first force a case by writing public fields directly, such as the weapon
 * number, a chance, mana or an upgrade number, and only then act. Counts go through
 * FindObjectsOfType, so only components on active objects that are not destroyed are counted, and
 * a destroyed zombie reads as false.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Shooting, powers, enemies, kills and level-up, drones, mana and the push ring.
public class FlightTests
{
    /// <summary>
    /// A bullet or zombie that has been destroyed or deactivated drops out of this count, which is
    /// how the tests see that something is gone or was never fired.
    /// </summary>
    static int Count<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>().Length;
    }

    /// <summary>
    /// Moves the zombie that Scene.Get hands back, so each test sets where it stands before
    /// shooting at it.
    /// </summary>
    static ZombieScript ZombieAt(Vector3 position)
    {
        ZombieScript zombie = Scene.Get<ZombieScript>();
        zombie.transform.position = position;
        return zombie;
    }

    [Fact]
    public void ATapShootsABulletTowardThePoint()
    {
        GameManagerScript game = Scene.Fly();
        Vector3 torso = game.shotObject.transform.position;
        // The wait of 0.1 s gives the bullet time to move more than a unit clear of the torso
        // before its position and speed are read.
        Scene.Do(Scene.TapAt(torso + new Vector3(8f, 0f, 0f)), "wait 0.1");
        BulletScript bullet = Scene.Get<BulletScript>();
        Assert.Equal(1, Count<BulletScript>());
        Assert.True(bullet.rigidbody2D.velocity.x > 25f);
        Assert.True(bullet.transform.position.x > torso.x + 1f);
    }

    [Fact]
    public void EachWeaponHasItsPatternAndCooldownAndSomeTapsFireNothing()
    {
        GameManagerScript game = Scene.Fly();
        ShootScript shoot = Scene.Get<ShootScript>();
        Vector3 torso = game.shotObject.transform.position;
        // One step string for a tap 8 right and 3 up from the torso, far enough out to fire; it is
        // reused for every shot below.
        string away = Scene.TapAt(torso + new Vector3(8f, 3f, 0f));

        // With the starting weapon, two taps in a row give two bullets, one per tap.
        Scene.Do(away, away);
        Assert.Equal(2, Count<BulletScript>());

        shoot.currentWeapon = 3;
        // Weapon 3 fires three bullets per shot: the first tap takes the count from 2 to 5, and
        // the second tap straight after it adds nothing. After a pause, one tap adds three more,
        // reaching 8.
        Scene.Do("wait 0.5", away, away);
        Assert.Equal(5, Count<BulletScript>());
        Scene.Do("wait 0.5", away);
        Assert.Equal(8, Count<BulletScript>());

        shoot.currentWeapon = 2;
        // Replacing tap with hold keeps the finger down, so weapon 2 keeps firing while held: 5 to
        // 15 bullets beyond the 8. After release, the count must stay put.
        Scene.Do("wait 0.5", away.Replace("tap", "hold"), "wait 0.5");
        int held = Count<BulletScript>();
        Assert.InRange(held - 8, 5, 15);
        Scene.Do("release", "wait 0.5");
        Assert.Equal(held, Count<BulletScript>());

        shoot.currentWeapon = 1;
        // This tap lands about 1.4 units (the square root of 2) from the torso and must fire
        // nothing.
        Scene.Do(Scene.TapAt(torso + new Vector3(1f, 1f, 0f)));
        Assert.Equal(held, Count<BulletScript>());

        // With missleChance at 15, the tap sends a missile instead of a bullet, so the bullet
        // count stays at held.
        game.playerScript.missleChance = 15;
        Scene.Do(away);
        Assert.Equal(held, Count<BulletScript>());
        Assert.Equal(1, Count<PlayerMissleScript>());

        // While objectStopped is set, a tap fires nothing at all, not even a missile.
        game.objectStopped = true;
        Scene.Do(away);
        Assert.Equal(1, Count<PlayerMissleScript>());
    }

    [Fact]
    public void PowersSpendTheirManaAndDoNothingWhenItIsShort()
    {
        GameManagerScript game = Scene.Fly();
        PlayerScript player = game.playerScript;
        ShootScript shoot = Scene.Get<ShootScript>();
        PowerButtonScript button = Scene.Control<dfButton>("powerButton1").GetComponent<PowerButtonScript>();
        Rigidbody2D body = game.shotObject.rigidbody2D;
        // Indexed by power number, with slot 0 unused: power 2 costs 60, power 4 costs 25.
        int[] costs = { 0, 20, 60, 25, 50, 50, 35 };
        for (int power = 1; power <= 6; power++)
        {
            button.power = power;
            button.refreshButton();
            // Every power starts from plain gun mode, so a power that switches mode can be told
            // apart from one that did nothing.
            shoot.gunMode = true;
            shoot.fireballMode = shoot.fireShieldMode = shoot.rayShotMode = false;
            // Mana one short of the cost, for example 59 for power 2, must leave mana, health,
            // torso velocity and gun mode all unchanged.
            player.mana = costs[power] - 1;
            player.health = 30;
            Vector2 velocity = body.velocity;
            Scene.Do("click powerButton1");
            Assert.Equal(costs[power] - 1, player.mana);
            Assert.Equal(30, player.health);
            Assert.Equal(velocity, body.velocity);
            Assert.True(shoot.gunMode);

            player.mana = 100;
            Scene.Do("click powerButton1");
            Assert.Equal(100 - costs[power], player.mana);
            // The spent amount is shown with a minus sign, as in -35 for power 6.
            Assert.Equal("-" + costs[power], game.manaDecreaseMessage.Text);
        }
    }

    [Fact]
    public void EachPowerDoesItsOwnThing()
    {
        GameManagerScript game = Scene.Fly();
        PlayerScript player = game.playerScript;
        ShootScript shoot = Scene.Get<ShootScript>();
        PowerButtonScript button = Scene.Control<dfButton>("powerButton1").GetComponent<PowerButtonScript>();
        Rigidbody2D body = game.shotObject.rigidbody2D;
        string away = Scene.TapAt(game.shotObject.transform.position + new Vector3(8f, 0f, 0f));

        Vector2 before = body.velocity;
        Use(button, 1, player);
        // Power 1 adds (20, 35) to the torso's velocity on top of whatever it had.
        Assert.Equal(before + new Vector2(20f, 35f), body.velocity);
        body.velocity = new Vector2(0.5f, 0f);

        player.health = 30;
        Use(button, 2, player);
        // Power 2 heals 50: health goes from 30 to 80.
        Assert.Equal(80, player.health);

        Use(button, 3, player);
        Assert.Equal("Tap to shoot fireball!", game.midMessage.Text);
        // After power 3, a single tap throws one fireball and the shooter is back in gun mode.
        Scene.Do(away);
        Assert.Equal(1, Count<FireballScript>());
        Assert.True(shoot.gunMode);

        Use(button, 4, player);
        // Power 4 needs a tap before the shield shows, and it starts at 100.
        Scene.Do(away);
        Assert.True(shoot.fireShieldPivot.gameObject.activeSelf);
        Assert.Equal("Shield: 100", shoot.shieldHealthLabel.Text);

        Use(button, 5, player);
        Scene.Do("wait 0.1");
        Assert.NotNull(GameObject.Find("electricLayer(Clone)"));

        // Power 6 turns the next tap into a ray, and that tap still fires exactly one bullet.
        Use(button, 6, player);
        Scene.Do(away);
        Assert.NotNull(GameObject.Find("ray(Clone)"));
        Assert.Equal(1, Count<BulletScript>());
    }

    /// <summary>
    /// Fills mana to 100 so every cost is covered, then clicks the first power button.
    /// </summary>
    static void Use(PowerButtonScript button, int power, PlayerScript player)
    {
        button.power = power;
        player.mana = 100;
        Scene.Do("click powerButton1");
    }

    [Fact]
    public void MissilesTakeTheShieldDownAtZeroThenHurtThePlayerUntilHeDies()
    {
        // The setup action stores power 4, the shield, in slot 1 before the flight starts, so the
        // click and tap below raise the shield.
        GameManagerScript game = Scene.Fly(() => Save.SaveInt("powerSlot1", 4));
        ShootScript shoot = Scene.Get<ShootScript>();
        game.playerScript.mana = 100;
        Scene.Do("click powerButton1", Scene.TapAt(game.shotObject.transform.position + new Vector3(8f, 0f, 0f)));
        AirSpawnerScript spawner = Scene.Get<AirSpawnerScript>();
        spawner.spawnerActive = true;
        spawner.delaySpawn = Time.time;

        // After 4 s under fire, health is still 100: the shield took every hit until it reached
        // zero, then it and its label are hidden.
        Scene.Do("wait 4");
        Assert.Equal(100, game.playerScript.health);
        Assert.False(shoot.fireShieldPivot.gameObject.activeSelf);
        Assert.False(shoot.shieldHealthLabel.IsVisible);

        // At most 20 half-second waits, about 10 s, stopping as soon as the game marks the player
        // dead.
        for (int i = 0; i < 20 && !game.playerDead; i++)
        {
            // Each hit knocks the held torso on; it is held again.
            game.shotObject.rigidbody2D.velocity = new Vector2(0.5f, 0f);
            Scene.Do("wait 0.5");
        }
        Assert.True(game.playerScript.health <= 0);
        // A hit shows 35 on its damage label.
        Assert.Equal("35", GameObject.Find("damageLabel(Clone)").GetComponent<dfLabel>().Text);
        // The end message and the death panel appear only after a further 2 s.
        Scene.Do("wait 2");
        Assert.Equal("You died!", game.guiScript.endMessageLabel.Text);
        Assert.True(game.deathPanel.IsVisible);
    }

    [Fact]
    public void ShotZombiesDieCountAsKillsAndTheSecondOpensTheUpgradePanel()
    {
        GameManagerScript game = Scene.Fly();
        PlayerScript player = game.playerScript;
        Vector3 torso = game.shotObject.transform.position;
        for (int kill = 1; kill <= 2; kill++)
        {
            // The zombie stands 6 units right of the torso and each tap aims 9 units right, so the
            // shots pass through it; up to 40 rounds of tap and 0.1 s, about 4 s, are allowed for
            // it to die.
            ZombieScript zombie = ZombieAt(torso + new Vector3(6f, 0f, 0f));
            for (int i = 0; i < 40 && zombie; i++) Scene.Do(Scene.TapAt(torso + new Vector3(9f, 0f, 0f)), "wait 0.1");
            Assert.False(zombie);
            Assert.Equal(kill, player.kills);
            // The first kill opens nothing; the second opens the upgrade panel, stops time and
            // shows Level 2.
            Assert.Equal(kill == 2, game.guiScript.upgradePanel.IsVisible);
        }
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Level 2", player.levelLabel.Text);
        // The three offers are all different, and upgrades 1 and 11 are never among them.
        int[] offered = player.panels.Select(p => p.upgradeNumber).ToArray();
        Assert.Equal(3, offered.Distinct().Count());
        Assert.All(offered, n => Assert.True(n != 1 && n != 11));

        // Picking the first offer takes one from that upgrade's remaining stock and restarts time.
        int chosen = offered[0], left = player.amountOfUpgradesPerUpgrade[chosen];
        Scene.Do("click upgrade1");
        Assert.Equal(left - 1, player.amountOfUpgradesPerUpgrade[chosen]);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(game.guiScript.upgradePanel.IsVisible);
    }

    [Fact]
    public void CriticalSlowingAndVampireHitsDoubleTheDamageHalveTheChaseAndHeal()
    {
        GameManagerScript game = Scene.Fly();
        PlayerScript player = game.playerScript;
        player.critChance = 100;
        player.slowChance = 15;
        player.vampireChance = 15;
        player.health = 50;
        Vector3 torso = game.shotObject.transform.position;
        ZombieScript zombie = ZombieAt(torso + new Vector3(6f, 0f, 0f));
        Scene.Do(Scene.TapAt(torso + new Vector3(9f, 0f, 0f)), "wait 0.3");
        // Zombies start at 100 health here, so the damage is what they lost. Vampire heals by the
        // same amount: a 30 damage hit takes health from 50 to 80.
        int damage = 100 - zombie.health;
        Assert.InRange(damage, 20, 38);
        Assert.Equal(50 + damage, player.health);

        // Placing the zombie 10 units left of the torso makes it chase; its x speed then lies
        // between 11 and 11.5.
        zombie.transform.position = game.shotObject.transform.position - new Vector3(10f, 0f, 0f);
        Scene.Do("wait 0.02");
        Assert.InRange(zombie.rigidbody2D.velocity.x, 11f, 11.5f);
    }

    [Fact]
    public void TheUpgradePanelOffersOnlyUpgradesLeftAndEachUpgradeDoesItsPart()
    {
        GameManagerScript game = Scene.Fly();
        PlayerScript player = game.playerScript;
        // Only slots 3, 9 and 10 have stock above zero, so exactly those three are offered, and
        // opening the panel resets killsAmount to 0.
        player.amountOfUpgradesPerUpgrade = new int[12] { 0, 0, 0, 1, 0, 0, 0, 0, 0, 2, 1, 0 };
        player.killsAmount = 2;
        player.activateUpgradePanel();
        Assert.Equal(new[] { 3, 9, 10 }, player.panels.Select(p => p.upgradeNumber).OrderBy(n => n).ToArray());
        Assert.Equal(0, player.killsAmount);
        player.killsAmount = 2;
        player.activateUpgradePanel();
        Assert.True(player.upgradePanel.IsVisible);
        // The panel stops time, so it is started again before the waits further down.
        Time.timeScale = 1f;

        UpgradePanelScript panel = player.panels[0];
        // Fresh stock so that each upgrade applied below has some left.
        player.amountOfUpgradesPerUpgrade = new int[12] { 4, -1, 2, 3, 4, 3, 5, 2, 2, 2, 2, 0 };
        player.health = 95;
        player.mana = 10;
        // Upgrade 0 lifts the health bar's maximum to 110 and fills health to it from 95.
        Apply(panel, 0);
        Assert.Equal(110f, player.healthBar.MaxValue);
        Assert.Equal(110, player.health);
        Apply(panel, 1);
        // Upgrade 1 adds 50 mana, from 10 to 60.
        Assert.Equal(60, player.mana);
        Apply(panel, 2);
        // Upgrades 2 and 6 each add a drone, giving two.
        Apply(panel, 6);
        Assert.Equal(2, Count<PlayerDroneScript>());
        Apply(panel, 3);
        Assert.Equal(24, player.pistolBulletDamage);
        Apply(panel, 4);
        Assert.Equal(10, player.manaIncrease);
        Assert.Equal(1.1f, player.manaIncreaseDelay, 3);
        // Upgrade 5 turns on the push ring and puts one unit of stock in slot 11, the ring-damage
        // upgrade. A second upgrade 5 pulls the next pulse 2 s earlier.
        Apply(panel, 5);
        Assert.True(player.pushRingActive);
        Assert.Equal(1, player.amountOfUpgradesPerUpgrade[11]);
        float track = player.pushRingTrack;
        Apply(panel, 5);
        Assert.Equal(track - 2f, player.pushRingTrack);
        // With the track at 0 the ring pulses at once, and the next pulse is then set 7.8 to 8 s
        // ahead of the clock.
        player.pushRingTrack = 0f;
        Scene.Do("wait 0.1");
        Assert.InRange(player.pushRingTrack - Time.time, 7.8f, 8f);
        Apply(panel, 7);
        Apply(panel, 8);
        Apply(panel, 9);
        Apply(panel, 10);
        Apply(panel, 11);
        // Upgrades 7 to 10 bring crit chance to 2 and slow, missile and vampire chance to 1;
        // upgrade 11 turns on ring damage.
        Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { player.critChance, player.slowChance, player.missleChance, player.vampireChance });
        Assert.True(player.pushRingDamageActive);
    }

    /// <summary>
    /// Refreshes the panel first so its text is filled, and checks that every upgrade number has a
    /// description before applying it.
    /// </summary>
    static void Apply(UpgradePanelScript panel, int upgrade)
    {
        panel.upgradeNumber = upgrade;
        panel.refreshPanelContents();
        Assert.NotEqual("", panel.upgradeTextLabel.Text);
        panel.applyUpgrade();
    }

    [Fact]
    public void ADroneFollowsThePlayerAndShootsTheNearestEnemy()
    {
        GameManagerScript game = Scene.Fly();
        Vector3 torso = game.shotObject.transform.position;
        // The zombie waits 8 right and 3 below the torso; after 3 s the drone must keep within 4
        // units of the player and have hurt or killed it.
        ZombieScript zombie = ZombieAt(torso + new Vector3(8f, -3f, 0f));
        UpgradePanelScript panel = game.playerScript.panels[0];
        panel.upgradeNumber = 2;
        panel.applyUpgrade();
        Scene.Do("wait 3");
        PlayerDroneScript drone = Scene.Get<PlayerDroneScript>();
        Assert.InRange(Vector2.Distance(drone.transform.position, game.shotObject.transform.position), 0f, 4f);
        Assert.True(zombie.health < 100 || !zombie);
    }

    [Fact]
    public void ManaComesBackAndThePushRingPulsesDamagingOnlyAfterItsUpgrade()
    {
        GameManagerScript game = Scene.Fly();
        PlayerScript player = game.playerScript;
        player.mana = 50;
        // Mana comes back 7 at a time: 50 becomes 57 within 0.1 s and 64 after another 1.2 s, and
        // from 99 it stops at 100.
        Scene.Do("wait 0.1");
        Assert.Equal(57, player.mana);
        Scene.Do("wait 1.2");
        Assert.Equal(64, player.mana);
        player.mana = 99;
        Scene.Do("wait 3");
        Assert.Equal(100, player.mana);

        // The zombie stands 2 units from the torso, inside the ring's reach. The ring shows within
        // 0.1 s and is hidden again 1.5 s later, but it does no damage before upgrade 11.
        ZombieScript zombie = ZombieAt(game.shotObject.transform.position + new Vector3(2f, 0f, 0f));
        UpgradePanelScript panel = player.panels[0];
        panel.upgradeNumber = 5;
        panel.applyUpgrade();
        Scene.Do("wait 0.1");
        Assert.True(player.pushRing.gameObject.activeSelf);
        Scene.Do("wait 1.5");
        Assert.False(player.pushRing.gameObject.activeSelf);
        Assert.Equal(100, zombie.health);

        panel.upgradeNumber = 11;
        panel.applyUpgrade();
        // Setting the track to 0 makes the ring pulse at once, and with upgrade 11 one pulse takes
        // exactly ringDamage off the zombie.
        player.pushRingTrack = 0f;
        Scene.Do("wait 1.5");
        Assert.Equal(100 - player.ringDamage, zombie.health);
    }
}
