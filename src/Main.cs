/*
 * Holds the game's shared state in a static instance that other scripts read each frame. This
 * includes gravity, marble counts per colour, points and the cannon's input string. Start applies
 * the Inspector gravity to Physics2D and resets the time scale. Update handles Escape and keeps
 * the combo count current.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
    public static Main main;
    public GameObject Marble;
    public GameObject Cannon;
    public GameObject PinComboText;
    public GameObject Player;
    public float Gravity;
    public bool RESTART;
    public int DefaultMarblesCollected;
    public int GreenMarblesCollected;
    public int BlueMarblesCollected;
    public int DefaultMarblesCollectedAtPointOfComboBroken;
    public int ComboCount;
    public bool ComboBroken;
    public int RedMarblesCollected;
    public bool RedIntroduced;
    public bool LavaDrillIntroduced;
    public bool HomingPinIntroduced;
    public float Stopwatch1;
    public float Stopwatch2;
    public int Points;
    public string Input2;
    public float PinSpeed;

    void Start()
    {
        Physics2D.gravity = new Vector3(0, Gravity, 0);
        LavaDrillIntroduced = false;
        HomingPinIntroduced = false;
        RedIntroduced = false;
        Time.timeScale = 1;
        main = this;
        // Stopwatch1 starts half a second ahead of Stopwatch2.
        Stopwatch1 += 0.5f;
        PinSpeed = 8;
    }
    void Update()
    {
        // Escape only works in the scene at build index 1, and it loads index 0.
        if (Input.GetKeyDown(KeyCode.Escape) && SceneManager.GetActiveScene().buildIndex == 1)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
        Stopwatch1 += Time.deltaTime;
        Stopwatch2 += Time.deltaTime;
        if(ComboBroken == true)
        {
            // Clearing the flag and recording the default-marble count makes each combo break take
            // effect exactly once.
            ComboBroken = false;
            DefaultMarblesCollectedAtPointOfComboBroken = DefaultMarblesCollected;
        }
        // For example, 12 default marbles collected with 9 at the last break gives a combo of 3.
        ComboCount = DefaultMarblesCollected - DefaultMarblesCollectedAtPointOfComboBroken;
    }
}
