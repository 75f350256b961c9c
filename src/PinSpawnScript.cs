/*
 * Fills three pin rows at start, then feeds new pins in at the row ends on a timer tied to Main's
 * PinSpeed.
 */
using UnityEngine;
using TMPro;

public class PinSpawnScript : MonoBehaviour {
    [SerializeField]
    private GameObject PinPrefab;

    public static PinSpawnScript script;
    
    private int PinNumber = 0;

    /// <summary>
    /// Timers start at 99 so all three spawners fire on the first frame.
    /// </summary>
    private float PinSpawner1Timer = 99;
    private float PinSpawner2Timer = 99;
    private float PinSpawner3Timer = 99;
    private float PinWaitThreshold;

    public Sprite DefaultPin;
    public Sprite BluePin;
    public Sprite GreenPin;
    public Sprite RedPin;

    // Start is called before the first frame update
    void Start()
    {
        script = this;

        // Places 68 pins: 22 on y = 2 from x -10 to 11, 21 on y = 1 from -9.5 to 10.5, and 25 on y
        // = 0 from -11 to 13.
        for (int i = 0; i < 68; i++) {
            if (i < 22) {
                Instantiate(PinPrefab, new Vector2(i - 10, 2), Quaternion.identity);
            } else if (i < 43) {
                Instantiate(PinPrefab, new Vector2(i - 31.5f, 1), Quaternion.identity);
            } else {
                Instantiate(PinPrefab, new Vector2(i - 54, 0), Quaternion.identity);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Main.main.RESTART) {
        }

        PinSpawner1Timer = PinSpawner1Timer + Time.deltaTime;
        PinSpawner2Timer = PinSpawner2Timer + Time.deltaTime;
        PinSpawner3Timer = PinSpawner3Timer + Time.deltaTime;

        // Pins move PinSpeed/10 units per second, so waiting 10/PinSpeed seconds spaces them one
        // unit apart. PinSpeed 20 spawns a pin every 0.5 seconds.
        PinWaitThreshold = 10 / Main.main.PinSpeed;

        if (PinSpawner1Timer >= PinWaitThreshold) {
            Instantiate(PinPrefab, new Vector2(-11, 2), Quaternion.identity);
            PinSpawner1Timer = 0;
        }

        if (PinSpawner2Timer >= PinWaitThreshold) {
            Instantiate(PinPrefab, new Vector2(11.5f, 1), Quaternion.identity);
            PinSpawner2Timer = 0;
        }

        if (PinSpawner3Timer >= PinWaitThreshold) {
            Instantiate(PinPrefab, new Vector2(-11, 0), Quaternion.identity);
            PinSpawner3Timer = 0;
        }
    }
}
