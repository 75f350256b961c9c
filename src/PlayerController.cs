/*
 * Drives the cart each frame from the mouse's horizontal position, clamps it, tilts and lowers it
 * while it moves, and adds one point to Main.main.Points per second survived. The static
 * playercontroller reference, set in Start, is the shared state that the hull, sway, wheel, heart,
 * canvas and death-text scripts read every frame, mainly PlayerHealth, PlayerDirection,
 * PlayerRotation, PlayerPosition and MovingTimer. Once PlayerHealth drops below 1 the movement
 * block stops and the cart is moved to a fixed low spot. Collisions here only choose and play a
 * sound; they change no health or score.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    //Player
    public static PlayerController playercontroller;

    //Audio
    public AudioClip CollectSFX;
    public AudioClip HurtSFX;

    //Instance field
    public float PlayerSpeed;
    public float PlayerAcc;
    public float PlayerJumpForce;
    public int PlayerHealth;
    private float RandomFactor;

    //Misc
    public float TimeAlive;
    public float TimeAlivePointRedeemer;
    /// <summary>
    /// Holds "Left", "Right" or "Idle" (null before the first move); SwayScript compares against
    /// these exact strings.
    /// </summary>
    public string PlayerDirection;
    private float IdleTimer;
    public float MovingTimer;
    public Vector3 PlayerPosition;
    public Quaternion PlayerRotation;
    public Vector3 PreviousPlayerPosition;
    public Vector3 PlayerPositionAtStartOfDirection;
    private float MovementSinceLastFrame;
    private Vector3 PreviousPlayerPositonLocal;
    /// <summary>
    /// Counts up from Start; while it is under 0.1 s the cart is held flat and at rest height.
    /// </summary>
    private float DontTurnTimer;

    void Start()
    {
        TimeAlive = 0;
        playercontroller = this;
        PlayerSpeed = 20f;
        PlayerAcc = 2;
        PlayerJumpForce = 5;
        PlayerHealth = 3;
        // Starts at x = 0, the centre, so the first frame reads as a move only if the mouse is off
        // centre.
        PreviousPlayerPosition = new Vector3(0f, -4.5f, 0f);

        IdleTimer = 0;
        MovingTimer = 0;
        DontTurnTimer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //Game Over
        if (PlayerHealth < 1)
        {
            transform.position = new Vector3(0, -14.35f, 0);
        }

        if (PlayerHealth > 0)
        {
            TimeAlive += Time.deltaTime;

            TimeAlivePointRedeemer += Time.deltaTime;
            // Each time a full second accumulates, one point is added and the counter restarts at
            // 0, dropping any time past 1 s.
            if (TimeAlivePointRedeemer >= 1 && PlayerHealth > 0)
            {
                Main.main.Points += 1;
                TimeAlivePointRedeemer = 0;
            }

            //Player Movement
            transform.position = new Vector2((Input.mousePosition.x / 96) - 10, transform.position.y);

            //Player Movement Boundaries
            if (transform.position.x < -9.5f)
            {
                transform.position = new Vector2(-9.5f, transform.position.y);
            }
            else if (transform.position.x > 9.5f)
            {
                transform.position = new Vector2(9.5f, transform.position.y);
            }

            //Sway code
            //Update player position via x-positions
            if (PreviousPlayerPosition.x < transform.position.x) //Move Right
            {
                if (PlayerDirection != "Right")
                {
                    PlayerPositionAtStartOfDirection = transform.position;
                    IdleTimer = 0;
                    PlayerDirection = "Right";
                }

                MovingTimer += Time.deltaTime;
            }
            else if (PreviousPlayerPosition.x > transform.position.x) //Move Left
            {
                if (PlayerDirection != "Left")
                {
                    PlayerPositionAtStartOfDirection = transform.position;
                    IdleTimer = 0;
                    PlayerDirection = "Left";
                }

                MovingTimer += Time.deltaTime;
            }
            else
            {
                // The cart only counts as idle after more than 0.1 s with no x change, so short
                // pauses keep the current direction and MovingTimer.
                IdleTimer += Time.deltaTime;

                if (IdleTimer > .1)
                {
                    PlayerDirection = "Idle";
                    MovingTimer = 0;
                }
            }

            MovementSinceLastFrame = transform.position.x - PreviousPlayerPositonLocal.x;

            if (playercontroller.PlayerDirection == "Left")
            {
                // rotation.z is the quaternion component, sin(angle / 2), so ±0.2 caps the tilt
                // near 23 degrees; the check runs before rotating, so one frame can overshoot.
                // Degrees added are movement × deltaTime × 1000, e.g. -0.5 units at 0.016 s gives
                // -8 degrees.
                if (transform.rotation.z > -.2)
                {
                    transform.Rotate(0, 0, MovementSinceLastFrame * Time.deltaTime * 1000);
                }
            }
            else if (playercontroller.PlayerDirection == "Right")
            {
                if (transform.rotation.z < .2)
                {
                    transform.Rotate(0, 0, MovementSinceLastFrame * Time.deltaTime * 1000);
                }
            }
            else
            {
                // Idle: turns back toward upright at 200 degrees per second, then snaps to
                // identity once z is within ±0.01, about 1 degree.
                if (transform.rotation.z < -.01)
                {
                    transform.Rotate(0, 0, 200 * Time.deltaTime);
                }
                else if (transform.rotation.z > .01)
                {
                    transform.Rotate(0, 0, -(200 * Time.deltaTime));
                }
                else
                {
                    transform.rotation = Quaternion.identity;
                }
            }

            //Raise player on angle
            transform.position = new Vector3(transform.position.x, -4.5f - System.Math.Abs(transform.rotation.z / 4), 0);

            DontTurnTimer += Time.deltaTime;
            if (DontTurnTimer < .1f)
            {
                transform.rotation = Quaternion.identity;
                transform.position = new Vector3(transform.position.x, -4.5f, 0);
            }

            // PlayerHull picks its sprite from this value.
            PlayerRotation = transform.rotation;

            PreviousPlayerPositonLocal = transform.position;

            PreviousPlayerPosition = transform.position;
        }

        // Runs even after death; while alive, the ±9.5 clamp above already keeps x inside this
        // range.
        if (transform.position.x < -10)
        {
            transform.position = new Vector2(-10, transform.position.y);
        }
        else if (transform.position.x > 10)
        {
            transform.position = new Vector2(10, transform.position.y);
        }

        //Update player position via 3-Vectors
        PlayerPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Default, green and blue marbles always play the catch sound; red, red-green and red-blue
        // ones do too while isPacManActive, and otherwise reach the hurt branches below.
        if ((collision.gameObject.tag == "DefaultMarble" || collision.gameObject.tag == "GreenMarble" || collision.gameObject.tag == "BlueMarble") || ((collision.gameObject.tag == "RedMarble" || collision.gameObject.tag == "RedGreenMarble" || collision.gameObject.tag == "RedBlueMarble") && CollectableSpawnerScript.collectablespawnerscript.isPacManActive))
        {
            RandomFactor = Random.Range(-.25f, .25f);
            // Uses the one AudioSource on this object, so a new catch or hurt sound replaces any
            // clip still playing.
            gameObject.GetComponent<AudioSource>().clip = CollectSFX;
            gameObject.GetComponent<AudioSource>().volume = .6f;
            gameObject.GetComponent<AudioSource>().Play();
        }
        else if (collision.gameObject.tag == "RedMarble")
        {
            RandomFactor = Random.Range(-.25f, .25f);
            gameObject.GetComponent<AudioSource>().clip = HurtSFX;
            gameObject.GetComponent<AudioSource>().volume = .1f;
            gameObject.GetComponent<AudioSource>().Play();
        }
        else if (collision.gameObject.tag == "RedGreenMarble")
        {
            RandomFactor = Random.Range(.5f, 1f);
            gameObject.GetComponent<AudioSource>().clip = HurtSFX;
            gameObject.GetComponent<AudioSource>().volume = .1f;
            gameObject.GetComponent<AudioSource>().Play();
        }
        else if (collision.gameObject.tag == "RedBlueMarble")
        {
            RandomFactor = Random.Range(-.5f, -1f);
            gameObject.GetComponent<AudioSource>().clip = HurtSFX;
            gameObject.GetComponent<AudioSource>().volume = .1f;
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
