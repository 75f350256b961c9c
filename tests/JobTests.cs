// One short test for each thing that the game does, through the scenes that the example makes
// and the stand-in's loop. The scripts share static state, so the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Read on every use, so it gives whatever PlayerController.playercontroller holds at that
    /// moment, including after PlayAgain loads the game scene again.
    /// </summary>
    static PlayerController Cart => PlayerController.playercontroller;

    [Fact]
    public void PlayLoadsTheGameWhereTheCartFollowsTheMouse()
    {
        Scenes.Start();
        Assert.True(Host.Click("PlayGame"));
        Game.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // The test's own inverse mapping elsewhere is world x = screen x / 96 - 10, so 1440 / 96 -
        // 10 = 5, the x the cart should reach after a second.
        Input.mousePosition = new Vector3(1440, 0, 0);
        Host.Wait(1);
        Assert.Equal(5, Host.Find("Player").transform.position.x, 3);
    }

    [Fact]
    public void QuitLogsQuitAndEndsTheProgram()
    {
        // Console.Out is saved so it can be put back, because the tests share one process and
        // later tests must not write into this StringWriter.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // The script is a click on QuitGame followed by a show command, fed to the same run
            // loop a person would use.
            Host.Run(new StringReader("click QuitGame\nshow\n"), output);
        }
        finally
        {
            // Restored in finally so that a throwing run still leaves the console as it was.
            Console.SetOut(console);
        }
        // Exactly one QUIT line and nothing more is allowed, so the show command after the click
        // must add no output.
        Assert.Equal("QUIT" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void MenuCameraIsKeptOn()
    {
        Scenes.Start();
        Game.Frame();
        Camera camera = Game.Get<Camera>("Main Camera");
        // Switching the camera off by hand checks that the menu turns it back on within one frame.
        camera.enabled = false;
        Game.Frame();
        Assert.True(camera.enabled);
    }

    [Fact]
    public void EscapeGoesBackToTheMenuFromTheGameOnly()
    {
        Scenes.Start();
        // In the menu, Escape must leave the active scene at index 0.
        PlayerLoop.PressKey(KeyCode.Escape);
        Game.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Game.Play();
        // From the game scene at index 1, Escape must return to index 0, and finding Main Camera
        // confirms that the menu's objects are loaded.
        PlayerLoop.PressKey(KeyCode.Escape);
        Game.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Host.Find("Main Camera"));
    }

    [Fact]
    public void CartTiltsWhileItMovesAndRightsItselfWhenIdle()
    {
        Game.Play();
        // The wait lets the cart settle before the mouse moves, so the frame after the move shows
        // only the start of motion.
        Host.Wait(0.2f);
        Input.mousePosition = new Vector3(1440, 0, 0);
        Game.Frame();
        Transform cart = Host.Find("Player").transform;
        Assert.Equal("Right", Cart.PlayerDirection);
        // rotation.z is the quaternion component, not degrees; 0.15 is about 2·asin(0.15) ≈ 17
        // degrees of tilt about z.
        Assert.True(cart.rotation.z > 0.15f);
        // While tilted, the cart is expected to sit below its resting height of -4.5.
        Assert.True(cart.position.y < -4.5f);
        Assert.Equal("Right", Game.Get<SpriteRenderer>("HullCollision").sprite.name);
        Assert.NotEqual(0, Host.Find("LeftWheel").transform.rotation.z);
        Assert.NotEqual(0, Host.Find("Suspension").transform.rotation.z);
        // After a second at x 5, the cart has stopped, so direction, tilt, height, hull sprite and
        // suspension must all be back to rest.
        Host.Wait(1);
        Assert.Equal("Idle", Cart.PlayerDirection);
        Assert.Equal(0, cart.rotation.z);
        Assert.Equal(-4.5f, cart.position.y);
        Assert.Equal("Middle", Game.Get<SpriteRenderer>("HullCollision").sprite.name);
        Assert.Equal(0, Host.Find("Suspension").transform.rotation.z);
        Input.mousePosition = new Vector3(0, 0, 0);
        Game.Frame();
        // Mouse x 0 maps to world x -10, but the cart is expected at -9.5 after a single frame, so
        // the test expects the move to stop at -9.5.
        Assert.Equal(-9.5f, cart.position.x);
        Assert.Equal("Left", Game.Get<SpriteRenderer>("HullCollision").sprite.name);
    }

    [Fact]
    public void SurvivalGivesAPointASecondOnTheHud()
    {
        Game.Play();
        // Play has already used two frames. The 3.5 s wait then covers three whole seconds, so the
        // expected score is 3, not 4.
        Host.Wait(3.5f);
        Assert.Equal(3, Main.main.Points);
        Assert.Equal("3", Game.Get<TextMeshProUGUI>("PointsText").text);
    }

    [Fact]
    public void CannonLoadsAimsAndFiresAtTheCart()
    {
        Game.Play();
        Input.mousePosition = new Vector3(1440, 0, 0);
        // By 0.4 s the cannon should hold a marble that is still Static, aimed at the cart's
        // target x of 5.
        Host.Wait(0.4f);
        Rigidbody2D loaded = Game.Get<Rigidbody2D>("Marble(Clone)");
        Assert.Equal(RigidbodyType2D.Static, loaded.bodyType);
        Transform shaft = Host.Find("CannonShaft").transform;
        // Aim vector (5, -10.1) gives atan2 ≈ -63.66 degrees. eulerAngles.z is reported in 0–360,
        // so the expected value is -63.66 + 360 ≈ 296.34.
        Assert.Equal(Math.Atan2(-10.1, 5) * 180 / Math.PI + 360, shaft.rotation.eulerAngles.z, 1);
        Host.Wait(0.3f);
        Assert.Equal(RigidbodyType2D.Dynamic, loaded.bodyType);
        // The expected horizontal speed is 5 / 1.5 ≈ 3.333, checked to three places.
        Assert.Equal(5 / 1.5f, loaded.velocity.x, 3);
        Assert.Equal("CannonShot", loaded.GetComponent<AudioSource>().clip.name);
        Assert.True(loaded.GetComponent<AudioSource>().isPlaying);
        Host.Wait(0.1f);
        // 0.1 s after the shot, the shaft is expected to be squashed below its unit x scale.
        Assert.True(shaft.localScale.x < 1);
        Host.Wait(0.2f);
        // At about 1 s in, the fired marble is still in flight and a new one has been loaded,
        // giving two marbles.
        Assert.Equal(2, Game.Count("Marble(Clone)"));
    }

    [Fact]
    public void PinRowsMoveApartAndRefillAndTheirLightsTakeTheirColour()
    {
        Game.Play();
        // 68 pins made, the 4 of them at x 11 or more gone past the edge, 3 new at the rows' ends.
        Assert.Equal(67, Game.Count("Pin(Clone)"));
        // One pin from the row at y 2 and one from the row at y 1 are tracked, since the rows are
        // expected to move in opposite directions.
        GameObject top = PlayerLoop.Running.First(o => o.name == "Pin(Clone)" && o.transform.position.y == 2);
        GameObject middle = PlayerLoop.Running.First(o => o.name == "Pin(Clone)" && o.transform.position.y == 1);
        float topX = top.transform.position.x, middleX = middle.transform.position.x;
        Transform conveyor = Host.Find("Conveyor1").transform;
        float conveyorX = conveyor.position.x;
        Host.Wait(1.3f);
        Assert.True(top.transform.position.x > topX);
        Assert.True(middle.transform.position.x < middleX);
        Assert.NotEqual(conveyorX, conveyor.position.x);
        // After 1.3 s, two pins have passed -10.5 on the left, and one is past 11 on the right.
        Assert.Equal(2, PlayerLoop.Running.Count(o => o.name == "Pin(Clone)" && o.transform.position.x < -10.5f));
        Assert.Equal(1, PlayerLoop.Running.Count(o => o.name == "Pin(Clone)" && o.transform.position.x > 11));
        // The light is taken as the first running object parented to the tracked pin, so it stays
        // readable after the pin is gone.
        Light light = PlayerLoop.Running.First(o => o.transform.parent == top.transform).GetComponent<Light>();
        top.tag = "RedPin";
        // Placed just inside x 11, the pin crosses the edge within one frame. The test expects it
        // to be removed, with its light coloured from the RedPin tag.
        top.transform.position = new Vector3(10.99f, 2, 0);
        Game.Frame();
        Assert.Equal(Color.red, light.color);
        Assert.DoesNotContain(top, PlayerLoop.Running);
    }

    [Fact]
    public void PinsChangeAMarbleAndTheCartCatchesItForPointsOrAHeart()
    {
        Game.Play();
        GameObject marble = Game.MarbleThrough("BluePin");
        Assert.Equal("BlueMarble", marble.tag);
        // A BluePin makes the marble larger (scale 1.5) and heavier (mass 2).
        Assert.Equal(1.5f, marble.transform.localScale.x);
        Assert.Equal(2, marble.GetComponent<Rigidbody2D>().mass);
        int points = Main.main.Points;
        PlayerLoop.Contact(marble, Host.Find("Player"));
        // Catching a blue marble is worth 10 points and counts once in BlueMarblesCollected.
        Assert.Equal(points + 10, Main.main.Points);
        Assert.Equal(1, Main.main.BlueMarblesCollected);
        Assert.Equal("Collect", Game.Get<AudioSource>("Player").clip.name);
        Assert.DoesNotContain(marble, PlayerLoop.Running);

        marble = Game.MarbleThrough("RedPin");
        Assert.Equal("RedMarble", marble.tag);
        Assert.Equal("Ignited", marble.GetComponent<AudioSource>().clip.name);
        PlayerLoop.Contact(marble, Host.Find("Player"));
        // A red marble caught by the cart costs one of the three hearts instead of scoring.
        Assert.Equal(2, Cart.PlayerHealth);
        Assert.Equal("Hurt", Game.Get<AudioSource>("Player").clip.name);
        Game.Frame();
        Assert.Equal(Color.red, Game.Get<SpriteRenderer>("Eye").color);
        // The eye's red flash is expected to last less than half a second.
        Host.Wait(0.5f);
        Assert.Equal(Color.white, Game.Get<SpriteRenderer>("Eye").color);
    }

    [Fact]
    public void CatchesBuildTheComboAndALostMarbleBreaksIt()
    {
        Game.Play();
        // FiredMarble waits for a new marble each time, so two separate catches are counted.
        PlayerLoop.Contact(Game.FiredMarble(), Host.Find("Player"));
        PlayerLoop.Contact(Game.FiredMarble(), Host.Find("Player"));
        Game.Frame();
        Assert.Equal("x2 Combo", Game.Get<TextMeshProUGUI>("ComboText").text);
        // A marble fresh from the cannon is an unchanged default marble. Its ground contact resets
        // the combo within two frames.
        PlayerLoop.Contact(Game.FiredMarble(), Host.Find("Ground"));
        Host.Wait(2 / 60f);
        Assert.Equal("x0 Combo", Game.Get<TextMeshProUGUI>("ComboText").text);
    }

    [Fact]
    public void HomingAndDrillPinsGoForTheCart()
    {
        Game.Play();
        Transform cart = Host.Find("Player").transform;
        GameObject marble = Game.FiredMarble();
        GameObject homing = Host.Find("Pin(Clone)");
        homing.tag = "HomingRedPin";
        int pins = Game.Count("Pin(Clone)");
        PlayerLoop.Contact(marble, homing);
        // Touching the homing pin is expected to add one pin to the count.
        Assert.Equal(pins + 1, Game.Count("Pin(Clone)"));
        float distance = Distance(homing.transform, cart);
        Host.Wait(0.5f);
        Assert.True(Distance(homing.transform, cart) < distance);
        // Contact with HullCollision, not Player, is what makes the homing pin cost a heart.
        PlayerLoop.Contact(homing, Host.Find("HullCollision"));
        Assert.Equal(2, Cart.PlayerHealth);
        Assert.DoesNotContain(homing, PlayerLoop.Running);

        // The drill is taken from the row at y 0 and to the right of x -5.
        GameObject drill = PlayerLoop.Running.First(o => o.name == "Pin(Clone)" && o.transform.position.y == 0 && o.transform.position.x > -5);
        drill.tag = "LavaDrillPin";
        for (int frame = 0; frame < 126; frame++)
        {
            // The inverse of the screen-to-world mapping keeps the cart under the drill; for
            // example, drill x 0 gives screen x (0 + 10) · 96 = 960.
            Input.mousePosition = new Vector3((drill.transform.position.x + 10) * 96, 0, 0);
            Game.Frame();
        }
        // After 126 frames, no other pin shares the drill's x; only the drill itself is counted.
        Assert.Equal(1, PlayerLoop.Running.Count(o => o.name == "Pin(Clone)" && o.transform.position.x == drill.transform.position.x));
        float height = drill.transform.position.y;
        Game.Frame();
        Assert.True(drill.transform.position.y < height);
        PlayerLoop.Contact(drill, Host.Find("Ground"));
        // A drill pin survives ground contact, while the default pin below is removed by the same
        // kind of contact.
        Assert.Contains(drill, PlayerLoop.Running);
        GameObject pin = Host.Find("DefaultPin");
        PlayerLoop.Contact(pin, Host.Find("Ground"));
        Assert.DoesNotContain(pin, PlayerLoop.Running);
    }

    /// <summary>
    /// Planar distance using only x and y; z is ignored.
    /// </summary>
    static float Distance(Transform a, Transform b) => (float)Math.Sqrt(Math.Pow(a.position.x - b.position.x, 2) + Math.Pow(a.position.y - b.position.y, 2));

    [Fact]
    public void ACollectableTouchedByAMarbleStartsAPowerUpForTenSeconds()
    {
        Game.Play();
        // The wait runs just past 60 s, so a collectable has appeared by the time it is looked up.
        Host.Wait(60.5f);
        Transform collectable = Host.Find("Collectable(Clone)").transform;
        float x = collectable.position.x;
        Game.Frame();
        Assert.True(collectable.position.x > x);
        PlayerLoop.Contact(Game.FiredMarble(), collectable.gameObject);
        CollectableSpawnerScript spawner = CollectableSpawnerScript.collectablespawnerscript;
        // Which power-up starts is not fixed by the test, so any one of the three flags being set
        // is accepted.
        Assert.True(spawner.isGroundValueActive || spawner.isZeroGravityActive || spawner.isPacManActive);
        Game.Frame();
        Assert.NotEqual("", Game.Get<TextMeshProUGUI>("PowerUpText").text);
        Host.Wait(10);
        Assert.False(spawner.isGroundValueActive || spawner.isZeroGravityActive || spawner.isPacManActive);
        Assert.Equal("", Game.Get<TextMeshProUGUI>("PowerUpText").text);
        // Once the power-up ends, gravity is expected back at -3.6, undoing any low-gravity
        // change.
        Assert.Equal(-3.6f, Physics2D.gravity.y);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(2)]
    [InlineData(1)]
    [InlineData(0)]
    public void HeartsShowTheHealthLeftAndNoneIsGameOver(int health)
    {
        Game.Play();
        Cart.PlayerHealth = health;
        Game.Frame();
        // Each remaining heart is one running object whose name starts with HeartImage, so health
        // 0 shows none.
        Assert.Equal(health, PlayerLoop.Running.Count(o => o.name.StartsWith("HeartImage")));
        // The game-over menu exists only when health is 0, the one case of health < 1 among the
        // inputs.
        Assert.Equal(health < 1, Host.Find("GameOverMenu") != null);
    }

    [Fact]
    public void GameOverShowsTheScoreAndPlayAgainOrReturnToMenu()
    {
        Game.Play();
        Host.Wait(2.5f);
        Cart.PlayerHealth = 0;
        Host.Wait(2 / 60f);
        // In TextMeshPro rich text, <br> is a line break, so the score shows on the line below
        // "Score:".
        Assert.Equal("Score:<br>" + Main.main.Points, Game.Get<TextMeshProUGUI>("YouDiedText").text);
        Assert.False(Game.Get<AudioSource>("EasySong").isPlaying);
        Assert.Equal(-14.35f, Host.Find("Player").transform.position.y);
        AudioSource sfx = Game.Get<AudioSource>("SFX");
        Assert.Equal("GameOver", sfx.clip.name);
        // The clip is stopped by hand, and the next frame must not restart it, so the game-over
        // sound plays only once.
        sfx.Stop();
        Game.Frame();
        Assert.False(sfx.isPlaying);
        Assert.True(Host.Click("PlayAgain"));
        Host.Wait(2 / 60f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Playing again reloads the game with all three hearts, which is why health can be set to
        // 0 once more to reach ReturnToMenu.
        Assert.Equal(3, Cart.PlayerHealth);
        Cart.PlayerHealth = 0;
        Game.Frame();
        Assert.True(Host.Click("ReturnToMenu"));
        Game.Frame();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MusicMovesToTheMediumAndHardSongsWithPoints()
    {
        Game.Play();
        AudioSource easy = Game.Get<AudioSource>("EasySong"), medium = Game.Get<AudioSource>("MediumSong"), hard = Game.Get<AudioSource>("HardSong");
        Host.Wait(2.5f);
        Assert.True(easy.isPlaying);
        Assert.Equal(0.5f, easy.volume);
        // Setting Points directly skips play. Within 2.5 s the music should cross-fade from easy
        // to medium, ending at volumes 0.5 and 0.
        Main.main.Points = 100;
        Host.Wait(2.5f);
        Assert.True(medium.isPlaying);
        Assert.Equal(0.5f, medium.volume, 0.01f);
        Assert.Equal(0, easy.volume, 0.01f);
        // At 500 points the same cross-fade moves from medium to hard.
        Main.main.Points = 500;
        Host.Wait(2.5f);
        Assert.True(hard.isPlaying);
        Assert.Equal(0.5f, hard.volume, 0.01f);
        Assert.Equal(0, medium.volume, 0.01f);
    }

    [Fact]
    public void RimShotBackgroundLightAndPupilAnswerTheMarbles()
    {
        Game.Play();
        Light background = Game.Get<Light>("BackgroundLight");
        float intensity = background.intensity;
        GameObject marble = Game.FiredMarble();
        PlayerLoop.Contact(marble, Host.Find("Rim"));
        AudioSource rim = Game.Get<AudioSource>("Rim");
        Assert.Equal("RimShot", rim.clip.name);
        Assert.True(rim.isPlaying);
        Assert.True(background.intensity > intensity);
        PupilScript pupil = Game.Get<PupilScript>("Pupil");
        // RandomFactor is a private instance field, so it is read through reflection rather than a
        // member access.
        System.Reflection.FieldInfo randomFactor = typeof(PupilScript).GetField("RandomFactor", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        // It stays at zero until a green marble is caught.
        Assert.Equal(0f, randomFactor.GetValue(pupil));
        // Catching a marble turned green by a GreenPin tints the background light green and sets
        // the pupil's RandomFactor.
        PlayerLoop.Contact(Game.MarbleThrough("GreenPin"), Host.Find("Player"));
        Game.Frame();
        Assert.Equal(Color.green, background.color);
        Assert.NotEqual(0f, randomFactor.GetValue(pupil));
    }
}
