// The host's part: the build settings (scene 0 the main menu, scene 1 the game) and each scene
// made in code from the real scripts, as its scene file would hold it. Art and sound are blank,
// named placeholders; the inspector's values are this example's choice.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, making objects in an order where each reference the scripts' fields
/// need already exists when it is set.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The builder must be registered before LoadScene(0), because LoadScene calls it. Resetting
    /// QuitRequested lets a later Run start after an earlier quit.
    /// </summary>
    public static void Start()
    {
        PlayerLoop.QuitRequested = false;
        Input.mousePosition = new Vector3(960, 540, 0);
        PlayerLoop.SceneBuilder = Build;
        PlayerLoop.LoadScene(0);
    }

    /// <summary>
    /// Index 0 is the main menu; any other index, not only 1, builds the game scene.
    /// </summary>
    public static void Build(int buildIndex)
    {
        if (buildIndex == 0)
        {
            GameObject camera = Make("Main Camera", null, 0, 0);
            camera.AddComponent<Camera>();
            camera.AddComponent<MainMenuCameraManager>();
            Make("Canvas", null, 0, 0).AddComponent<MainMenu>();
        }
        else
        {
            BuildGame();
        }
    }

    static void BuildGame()
    {
        // Main is made first, but its fields are filled near the end, once the marble, player and
        // cannon they point to exist.
        Main main = Make("Main", null, 0, 0).AddComponent<Main>();
        // Prefab takes the marble out of the running objects, so it never gets Start or Update
        // itself. Components added afterwards still belong to it, and copies made by Instantiate
        // are the ones that run.
        GameObject marble = PlayerLoop.Prefab(Make("Marble", null, 0, 0));
        Set(marble.AddComponent<MarbleScript>(), ("Ball", new PhysicsMaterial2D { name = "Ball" }), ("IgnitedSFX", Clip("Ignited")), ("CannonShotSFX", Clip("CannonShot")));
        marble.AddComponent<SpriteRenderer>().sprite = Art("Marble");
        // Static keeps the loop's gravity step off this body, since only Dynamic bodies are moved.
        marble.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        marble.AddComponent<Animator>();
        marble.AddComponent<AudioSource>();
        marble.AddComponent<Collider2D>();

        GameObject pin = Make("Pin", null, 0, 0);
        // PinPrefab points at this same object. Clone copies the reference, so in a copied pin it
        // still names the prefab, not the copy.
        Set(pin.AddComponent<Pin>(), ("PinPrefab", pin), ("HomingPin", Art("HomingPin")), ("HomingPinActiveStillFrame", Art("HomingPinActive")),
            ("RotateFaceStrength", 1f), ("HomingSpeed", 3f), ("HomingAcceleration", 1f), ("DrillFallSpeed", 2f), ("DrillAcceleration", 1f), ("DrillDetectionTime", 2f));
        pin.AddComponent<Animator>();
        pin.AddComponent<SpriteRenderer>().sprite = Art("Pin");
        pin.AddComponent<Collider2D>();
        GameObject pinLight = Make("PinLight", pin, 0, 0);
        pinLight.AddComponent<Light>().intensity = 0.5f;
        pinLight.AddComponent<PinLightController>();
        // Prefab is called only after PinLight exists, because it removes the pin together with
        // its children; a child made later would stay among the running objects.
        PlayerLoop.Prefab(pin);

        GameObject collectable = PlayerLoop.Prefab(Make("Collectable", null, 0, 0));
        collectable.AddComponent<CollectableScript>();
        collectable.AddComponent<SpriteRenderer>().sprite = Art("Collectable");
        collectable.AddComponent<Collider2D>().isTrigger = true;

        // The children below are placed by offset from the player, so HullCollision lands at (0,
        // -4.3) and the wheels at y -4.9.
        GameObject player = Make("Player", null, 0, -4.5f);
        Set(player.AddComponent<PlayerController>(), ("CollectSFX", Clip("Collect")), ("HurtSFX", Clip("Hurt")));
        player.AddComponent<AudioSource>();
        player.AddComponent<Collider2D>();
        GameObject hull = Make("HullCollision", player, 0, 0.2f);
        Set(hull.AddComponent<PlayerHull>(), ("Left", Art("Left")), ("Middle", Art("Middle")), ("Right", Art("Right")));
        hull.AddComponent<SpriteRenderer>().sprite = Art("Middle");
        hull.AddComponent<Collider2D>();
        Make("LeftWheel", player, -0.6f, -0.4f).AddComponent<WheelScript>();
        Make("RightWheel", player, 0.6f, -0.4f).AddComponent<WheelScript>();
        Make("Suspension", player, 0, -0.2f).AddComponent<SwayScript>();
        GameObject rim = Make("Rim", player, 0, 0.5f);
        Set(rim.AddComponent<RimScript>(), ("RimShotSFX", Clip("RimShot")));
        rim.AddComponent<AudioSource>();
        rim.AddComponent<Collider2D>();

        GameObject cannon = Make("Cannon", null, 0, 5.6f);
        cannon.AddComponent<CannonScript>();
        Set(cannon.AddComponent<CannonLoaderScript>(), ("MarblePrefab", marble));
        Set(Make("CannonShaft", cannon, 0, 0).AddComponent<CannonShaftScript>(), ("ShrinkAmount", 0.6f), ("RecoverSpeed", 2f));
        Set(main, ("Gravity", -3.6f), ("Marble", marble), ("Player", player), ("Cannon", cannon));

        Set(Make("PinSpawner", null, 0, 0).AddComponent<PinSpawnScript>(), ("PinPrefab", pin));
        Make("Ground", null, 0, -5.5f).AddComponent<Collider2D>();
        for (int row = 0; row < 3; row++)
        {
            // The rows are named Conveyor1 to Conveyor3 and step down by one from y 1.6, giving
            // 1.6, 0.6 and -0.4.
            Make("Conveyor" + (row + 1), null, 0, 1.6f - row).AddComponent<Conveyor>();
        }
        Set(Make("CollectableSpawner", null, 0, 0).AddComponent<CollectableSpawnerScript>(), ("CollectablePrefab", collectable));

        GameObject eye = Make("Eye", null, 0, 3.8f);
        eye.AddComponent<EyeScript>();
        eye.AddComponent<SpriteRenderer>().sprite = Art("Eye");
        GameObject pupil = Make("Pupil", null, 0, 3.8f);
        pupil.AddComponent<PupilScript>();
        pupil.AddComponent<SpriteRenderer>().sprite = Art("Pupil");
        GameObject backgroundLight = Make("BackgroundLight", null, 0, 0);
        backgroundLight.AddComponent<Light>();
        backgroundLight.AddComponent<BackgroundLightScript>();

        GameObject music = Make("Music", null, 0, 0);
        MusicManagerScript manager = music.AddComponent<MusicManagerScript>();
        Set(manager, ("MaxVolume", 0.5f), ("VolumeChangeRate", 0.25f));
        foreach (string song in new[] { "EasySong", "MediumSong", "HardSong" })
        {
            // Each song object is stored in the manager field that has the song's own name, so
            // MusicManagerScript needs fields EasySong, MediumSong and HardSong, or Set throws.
            GameObject songObject = Make(song, music, 0, 0);
            songObject.AddComponent<AudioSource>().clip = Clip(song);
            Set(manager, (song, songObject));
        }
        GameObject sfx = Make("SFX", null, 0, 0);
        Set(sfx.AddComponent<SFXManager>(), ("GameOverSFX", Clip("GameOver")));
        sfx.AddComponent<AudioSource>();

        GameObject canvas = Make("Canvas", null, 0, 0);
        Set(canvas.AddComponent<ScoreText>(), ("PointsText", Text("PointsText", canvas)), ("DefaultMarblesCollectedText", Text("DefaultMarblesText", canvas)), ("ComboText", Text("ComboText", canvas)));
        for (int heart = 1; heart <= 3; heart++)
        {
            GameObject heartImage = Make("HeartImage" + heart, canvas, 0, 0);
            heartImage.AddComponent<Image>();
            heartImage.AddComponent<HeartImagesUIScript>();
        }
        TextMeshProUGUI powerUpText = Text("PowerUpText", canvas);
        // The script goes on the text's own object and is handed that same text component.
        Set(powerUpText.gameObject.AddComponent<PowerUpTextScript>(), ("PowerUpText", powerUpText));
        GameObject gameOverMenu = Make("GameOverMenu", canvas, 0, 0);
        gameOverMenu.AddComponent<GameOverMenu>();
        TextMeshProUGUI youDiedText = Text("YouDiedText", gameOverMenu);
        Set(youDiedText.gameObject.AddComponent<YouDiedTextScript>(), ("YouDiedText", youDiedText));
        // The menu is made inactive only after its children exist. It and YouDiedText then drop
        // out of Running and get no Start or Update until the menu is activated.
        gameOverMenu.SetActive(false);
        Set(canvas.AddComponent<PlayingCanvas>(), ("GameOverMenu", gameOverMenu));
    }

    /// <summary>
    /// Makes an object at the parent's position plus (x, y); the GameObject constructor adds it to
    /// the running objects.
    /// </summary>
    static GameObject Make(string name, GameObject parent, float x, float y)
    {
        GameObject gameObject = new GameObject(name);
        // The parent is set before the position, so the position setter stores the offset from the
        // parent, and the child then moves with it.
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = (parent == null ? new Vector3(0, 0, 0) : parent.transform.position) + new Vector3(x, y, 0);
        return gameObject;
    }

    static TextMeshProUGUI Text(string name, GameObject parent) => Make(name, parent, 0, 0).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// Blank named assets: only the name is set, which Show prints.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    // Sets the fields that the inspector would, public or [SerializeField].
    static void Set(object script, params (string Field, object Value)[] values)
    {
        foreach ((string field, object value) in values)
        {
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
        }
    }
}
