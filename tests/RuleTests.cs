// Tests of the rules that the jobs rest on: marble kinds and catches, the combo, pin kinds, the
// cannon's fire rate and the power-ups.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Pin tags are given in pass order. The kind always names its colours as red, then green, then
    /// blue, whatever the order; for example, GreenPin then RedPin gives RedGreenMarble. Mass is 2
    /// whenever a BluePin is among the pins.
    /// </summary>
    [Theory]
    [InlineData("DefaultPin", "DefaultMarble", 1)]
    [InlineData("GreenPin", "GreenMarble", 1)]
    [InlineData("RedPin GreenPin", "RedGreenMarble", 1)]
    [InlineData("RedPin BluePin", "RedBlueMarble", 2)]
    [InlineData("GreenPin RedPin", "RedGreenMarble", 1)]
    [InlineData("GreenPin BluePin", "GreenBlueMarble", 2)]
    [InlineData("BluePin RedPin", "RedBlueMarble", 2)]
    [InlineData("BluePin GreenPin", "GreenBlueMarble", 2)]
    [InlineData("GreenPin BluePin RedPin", "RedGreenBlueMarble", 2)]
    [InlineData("RedPin GreenPin BluePin", "RedGreenBlueMarble", 2)]
    [InlineData("RedPin BluePin GreenPin", "RedGreenBlueMarble", 2)]
    public void PinsTurnAMarbleIntoItsKind(string pins, string kind, float mass)
    {
        Game.Play();
        // Splitting on spaces turns each tag into one pass through a pin, in order.
        GameObject marble = Game.MarbleThrough(pins.Split(' '));
        Assert.Equal(kind, marble.tag);
        Assert.Equal(mass, marble.GetComponent<Rigidbody2D>().mass);
    }

    /// <summary>
    /// Columns are: pins, Burning Hunger on, points gained, hearts lost, and marbles counted. A red
    /// marble costs a heart unless Burning Hunger is on, in which case it scores instead; for
    /// example, red-blue-green gives 120. The red-blue kinds that hurt count in none of the four
    /// collected tallies.
    /// </summary>
    [Theory]
    [InlineData("DefaultPin", false, 5, 0, 1)]
    [InlineData("GreenPin", false, 10, 0, 1)]
    [InlineData("GreenPin BluePin", false, 30, 0, 1)]
    [InlineData("RedPin GreenPin", false, 0, 1, 1)]
    [InlineData("RedPin BluePin", false, 0, 1, 0)]
    [InlineData("RedPin BluePin GreenPin", false, 0, 1, 0)]
    [InlineData("RedPin", true, 10, 0, 1)]
    [InlineData("RedPin GreenPin", true, 30, 0, 1)]
    [InlineData("RedPin BluePin", true, 30, 0, 1)]
    [InlineData("RedPin BluePin GreenPin", true, 120, 0, 1)]
    public void TheCartsCatchGivesPointsOrCostsAHeart(string pins, bool burningHunger, int points, int hearts, int counted)
    {
        Game.Play();
        GameObject marble = Game.MarbleThrough(pins.Split(' '));
        // The flag is set after the marble has passed its pins and before the catch, so only the
        // catch sees it.
        CollectableSpawnerScript.collectablespawnerscript.isPacManActive = burningHunger;
        int pointsBefore = Main.main.Points;
        PlayerLoop.Contact(marble, Host.Find("Player"));
        Assert.Equal(pointsBefore + points, Main.main.Points);
        Assert.Equal(3 - hearts, PlayerController.playercontroller.PlayerHealth);
        // EyeScript.script.Damaged must be true exactly when a heart was lost.
        Assert.Equal(hearts == 1, EyeScript.script.Damaged);
        Main main = Main.main;
        Assert.Equal(counted, main.DefaultMarblesCollected + main.GreenMarblesCollected + main.BlueMarblesCollected + main.RedMarblesCollected);
        Assert.DoesNotContain(marble, PlayerLoop.Running);
    }

    [Fact]
    public void OnlyADefaultMarbleLostBelowBreaksTheCombo()
    {
        Game.Play();
        PlayerLoop.Contact(Game.FiredMarble(), Host.Find("Player"));
        // A green marble touching the ground leaves the combo of 1 intact.
        PlayerLoop.Contact(Game.MarbleThrough("GreenPin"), Host.Find("Ground"));
        // A default marble moved out to the side at x 10.5 must not break the combo either. Only
        // the one moved below, to y -8, does.
        Game.FiredMarble().transform.position = new Vector3(10.5f, 0, 0);
        Host.Wait(2 / 60f);
        Assert.Equal(1, Main.main.ComboCount);
        Game.FiredMarble().transform.position = new Vector3(0, -8, 0);
        Host.Wait(2 / 60f);
        Assert.Equal(0, Main.main.ComboCount);
    }

    [Fact]
    public void PinKindsComeWithTimeAliveAndTheFirstOfEachIsForced()
    {
        Game.Play();
        Game.Frame();
        // Right after the start, every pin is a default pin.
        Assert.Equal(Game.Count("Pin(Clone)"), Game.Count("DefaultPin"));
        // Setting TimeAlive just past 5, 35 and 65, with 1.3 s for the rows to refill, brings in
        // red, then drill, then homing pins.
        PlayerController.playercontroller.TimeAlive = 5.1f;
        Host.Wait(1.3f);
        Assert.True(Main.main.RedIntroduced);
        Assert.NotEqual(0, Game.Count("RedPin"));
        Assert.Equal(0, Game.Count("LavaDrillPin") + Game.Count("HomingRedPin"));
        PlayerController.playercontroller.TimeAlive = 35.1f;
        Host.Wait(1.3f);
        Assert.NotEqual(0, Game.Count("LavaDrillPin"));
        Assert.Equal(0, Game.Count("HomingRedPin"));
        PlayerController.playercontroller.TimeAlive = 65.1f;
        Host.Wait(1.3f);
        Assert.NotEqual(0, Game.Count("HomingRedPin"));
    }

    [Fact]
    public void TheFireRateFallsFrom3000MsWithTimeAliveTo500()
    {
        Game.Play();
        CannonScript cannon = CannonScript.cannonscript;
        Host.Wait(0.5f);
        Assert.Equal(600, cannon.FireRate);
        Host.Wait(10);
        // For example, with TimeAlive at 10.5 the expected rate is ceil(3000 - 1050) = 1950.
        Assert.Equal((float)Math.Ceiling(3000 - PlayerController.playercontroller.TimeAlive * 100), cannon.FireRate);
        Host.Wait(20);
        // 3000 - 100·t reaches 500 at t = 25, so by about 30 s in, the rate must stay at 500 on
        // every one of the next 60 frames.
        for (int frame = 0; frame < 60; frame++)
        {
            Game.Frame();
            Assert.Equal(500, cannon.FireRate);
        }
    }

    [Fact]
    public void PowerUpsLastTenSecondsAndTheHudNamesOneInOrder()
    {
        Game.Play();
        CollectableSpawnerScript spawner = CollectableSpawnerScript.collectablespawnerscript;
        TextMeshProUGUI text = Game.Get<TextMeshProUGUI>("PowerUpText");
        spawner.isPacManActive = true;
        spawner.PacManTimer = 10;
        Game.Frame();
        // When several power-ups are active, the HUD names the one switched on most recently.
        Assert.Equal("Burning Hunger", text.text);
        spawner.isZeroGravityActive = true;
        spawner.ZeroGravityTimer = 10;
        Game.Frame();
        Assert.Equal("Low Gravity", text.text);
        // Low gravity is one tenth of the normal -3.6.
        Assert.Equal(-0.36f, Physics2D.gravity.y, 0.0001f);
        spawner.isGroundValueActive = true;
        spawner.GroundValueTimer = 10;
        Game.Frame();
        Assert.Equal("Cannon Overclocked", text.text);
        Host.Wait(9.9f);
        Assert.True(spawner.isGroundValueActive);
        // The ground-value power-up is still on at 9.9 s and ends by 10 s. By then all three have
        // ended, so the text is empty and gravity is restored.
        Host.Wait(0.1f);
        Assert.Equal("", text.text);
        Assert.Equal(-3.6f, Physics2D.gravity.y);
    }
}
