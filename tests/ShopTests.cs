/*
 * Covers the main-menu shops. Each test loads the scene in menu state with seeded gold or saves,
 * then unlocks, drags, applies and sets through scene commands. The tests check the saved keys,
 * the live stats and what the power buttons or the next play show. Container finds the menu's
 * container for a power, as opposed to a slot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The power and weapon shops of the main menu, the reggae skin and the effects.
public class ShopTests
{
    static PowerDrag Container(int power)
    {
        return Object.FindObjectsOfType<PowerDrag>().First(p => p.powerContainer && p.power == power);
    }

    static GameManagerScript Menu(int gold)
    {
        return Scene.Load(() => { Save.SaveBool("MenuState", true); Save.SaveInt("pGold", gold); });
    }

    [Fact]
    public void AnUnlockedPowerDraggedIntoASlotAndAppliedIsOnThePowerButtons()
    {
        GameManagerScript game = Menu(1200);
        // By default Boost sits in slot 1, so the containers hold powers 2 to 6 and then two empty
        // ones.
        Assert.Equal(new[] { 2, 3, 4, 5, 6, 0, 0 }, Object.FindObjectsOfType<PowerDrag>().Where(p => p.powerContainer).Select(p => p.power).ToArray());
        string screen = Scene.Do("click Fireball/unlockButton", "show");
        Assert.Contains("unlockPanelText: Are you sure you want to unlock the Fireball power, it will cost 1000.", screen);
        Scene.Do("click unlockYesButton", "drag Fireball powerSlot2", "click applyPowerBarButton", "wait 0.1");
        // Fireball costs 1000, so 1200 gold leaves 200, and applying saves power 3 to slot 2 and
        // shows it on the second power button.
        Assert.Equal(200, Load.LoadInt("pGold"));
        Assert.Equal(3, Load.LoadInt("powerSlot2"));
        Assert.Equal("Fireball", Scene.Control<dfButton>("powerSlot2").Text);
        Assert.True(Scene.Shown("appliedText"));
        Assert.Equal("Fireball", Scene.Control<dfButton>("powerButton2").Text);

        Assert.Contains("infoText: Gives the player 50 health.", Scene.Do("click Health/infoButton", "show"));
    }

    [Fact]
    public void UnlockingChargesTheCostOnceAndTooLittleGoldChangesNothing()
    {
        PlayerStats stats = Menu(600).GetComponent<PlayerStats>();
        // Health costs 550: 600 leaves 50, and the label, the save and the array all agree.
        Scene.Do("click Health/unlockButton", "click unlockYesButton", "wait 0.1");
        Assert.Equal(50, Load.LoadInt("pGold"));
        Assert.Equal(new[] { true, true, true, false, false, false, false }, Load.LoadBoolArray("unlockedPowers"));
        Assert.Equal("Gold: 50", stats.goldLabel.Text);

        // Ray_shot costs more than the 50 left, so gold and the lock stay as they were and only
        // the insufficient-funds label shows, for less than 2.6 s.
        Scene.Do("click Ray_shot/unlockButton", "click unlockYesButton");
        Assert.Equal(50, stats.gold);
        Assert.False(stats.unlockedPowers[6]);
        Assert.True(Scene.Shown("insufficientFundsLabel"));
        Scene.Do("wait 2.6");
        Assert.False(Scene.Shown("insufficientFundsLabel"));
    }

    [Fact]
    public void DraggingSwapsMovesToAFreeContainerOnAMissAndNeverTakesALockedPower()
    {
        // Boost is saved in slot 2, Health is left locked and Fireball is unlocked, which sets up
        // a refused drag, a swap and a drop on a miss.
        GameManagerScript game = Scene.Load(() =>
        {
            Save.SaveBool("MenuState", true);
            Save.SaveInt("powerSlot2", 1);
            Save.SaveBoolArray("unlockedPowers", new[] { true, true, false, true, false, false, false });
        });
        PlayerStats stats = game.GetComponent<PlayerStats>();
        // Boost is in slot 2, so slot 1 stays empty.
        Assert.Equal(0, stats.powerSlot1.power);

        // Health is locked, so dropping it on slot 1 leaves the slot empty.
        Scene.Do("drag Health powerSlot1");
        Assert.Equal(0, stats.powerSlot1.power);

        PowerDrag fireball = Container(3);
        // The drop swaps the two powers: slot 2 takes Fireball, and Fireball's container now holds
        // Boost.
        Scene.Do("drag Fireball powerSlot2");
        Assert.Equal(3, stats.powerSlot2.power);
        Assert.Equal(1, fireball.power);

        // Dropping on the gold label, which is no slot, empties slot 2 and puts Fireball into the
        // sixth container, a free one.
        Scene.Do("drag powerSlot2 goldLabel");
        Assert.Equal(0, stats.powerSlot2.power);
        Assert.Equal(3, stats.powerContainers[5].GetComponent<PowerDrag>().power);
    }

    [Fact]
    public void AWeaponUnlockedAndSetAsCurrentIsTheOneTheNextPlayFires()
    {
        GameManagerScript game = Menu(1000);
        Assert.Contains("weaponContainer(Clone): Shotgun", Scene.Do("show"));
        // The Uzi costs more than 1000, so only the funds label shows.
        Scene.Do("click Uzi/unlockButton", "click weaponUnlockYesButton", "wait 0.1");
        Assert.True(Scene.Shown("weaponFundsLabel"));
        Scene.Do("click Shotgun/unlockButton", "click weaponUnlockYesButton", "wait 0.1", "click Shotgun/setButton", "wait 0.1");
        // The Shotgun costs 750 here, taking 1000 down to 250, and setting it marks it as current.
        Assert.Equal(250, Load.LoadInt("pGold"));
        Assert.Equal(new[] { true, true, false, true }, Load.LoadBoolArray("unlockedWeapons"));
        Assert.Contains("weaponContainer(Clone): Shotgun (Current)", Scene.Do("show"));

        Scene.Do("click Play", "wait 0.9", "click shootButton", "wait 1.5");
        // A tap 8 units ahead of the torso fires the current weapon, and the Shotgun puts three
        // bullets in the scene.
        Scene.Do(Scene.TapAt(game.shotObject.transform.position + new Vector3(8f, 0f, 0f)));
        Assert.Equal(3, Object.FindObjectsOfType<BulletScript>().Length);
    }

    [Fact]
    public void TheReggaeSkinFollowsTheSavedFlag()
    {
        Scene.Load();
        // ReggaeMode reads the saved flag on each call: with it unset the torso skin stays and the
        // dreadlocks are off, and once it is saved the rasTorso skin and the dreadlocks come on.
        Assert.Contains("skin torso", Scene.Do("call RastaMode ReggaeMode", "show"));
        Assert.False(Scene.Get<RastaMode>().dreadLocks.activeSelf);
        Save.SaveBool("regMode", true);
        Assert.Contains("skin rasTorso", Scene.Do("call RastaMode ReggaeMode", "show"));
        Assert.True(Scene.Get<RastaMode>().dreadLocks.activeSelf);
    }

    [Fact]
    public void EffectsStopAfterTheirTime()
    {
        Scene.Load();
        Scene.Do("click shootButton", "wait 1");
        ParticleSystem splash = GameObject.Find("splash(Clone)").particleSystem;
        Assert.True(splash.isPlaying);
        // The splash is playing a second after the shot and has stopped 2.5 s later.
        Scene.Do("wait 2.5");
        Assert.False(splash.isPlaying);
    }
}
