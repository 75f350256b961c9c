/*
 * Drives one marble. It waits pinned under the cannon until the cannon's cooldown reaches its fire
 * rate, then becomes a dynamic body whose aim follows the player's x position. Hits on pins
 * rewrite its tag, which holds its colour combination. A blue pin also enlarges the marble and
 * doubles its mass. Hitting the player either awards points and counts, or, for red variants
 * outside PacMan mode, costs health and starts EyeScript's damage flash. Leaving the play area or
 * touching the ground destroys the marble, and a default marble lost that way sets Main's
 * ComboBroken.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarbleScript : MonoBehaviour
{
    private Animator anim;
    public PhysicsMaterial2D Ball;
    
    [SerializeField]
    private AudioClip IgnitedSFX;
    [SerializeField]
    private AudioClip CannonShotSFX;

    /// <summary>
    /// Static handle that each marble's Start overwrites, so it points to the most recently started
    /// marble.
    /// </summary>
    public static MarbleScript marblescript;

    private float MarbleX;
    private float MarbleY;

    private float MarbleXccel;
    private string MarbleDirection;

    private float MarbleRandomTranslate;

    private Vector2 MarbleShootLocation;
    private Vector2 MarbleVelocity;

    /// <summary>
    /// False while the marble waits under the cannon. Update sets it once when the marble fires,
    /// and nothing here clears it.
    /// </summary>
    private bool HaveIBeenLaunched;

    private float RedFlicker;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        HaveIBeenLaunched = false;
        // The tag is the marble's state: OnCollisionEnter2D reads it and rewrites it, so every
        // marble starts as DefaultMarble.
        gameObject.tag = "DefaultMarble";
        GetComponent<SpriteRenderer>().color = Color.white;
        transform.localScale = new Vector3(1, 1);

        GetComponent<Rigidbody2D>().mass = 1;

        transform.position = new Vector2(CannonScript.cannonscript.CannonX, 3);

        GetComponent<Rigidbody2D>().rotation = 0;
        transform.rotation = Quaternion.identity;

        // A static body keeps physics from moving the marble before launch; Update switches it to
        // Dynamic when it fires.
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        marblescript = this;

        MarbleXccel = 0.2f;
        RedFlicker = 0;
    }

    // Update is called once per frame
    void Update()
    {
        MarbleVelocity = GetComponent<Rigidbody2D>().velocity;

        MarbleX = transform.position.x;
        MarbleY = transform.position.y;

        if (!HaveIBeenLaunched) {
            // Until launch, the marble is snapped each frame to the cannon's current x, so it
            // follows the cannon as it moves.
            transform.position = new Vector2(CannonScript.cannonscript.CannonX, 5.6f);
        }

        // These are the bounds of the play field, and anything outside them is destroyed. Only a
        // default marble falling below the bottom edge breaks the combo; coloured marbles and side
        // exits do not.
        if (MarbleX < -10.11f || MarbleX > 10.11f || MarbleY < -7.72f ||  MarbleY > 6.72f) {
            if (gameObject.tag == "DefaultMarble" && MarbleY < -7.72f) {
                Main.main.ComboBroken = true;
            }

            Destroy(gameObject);
        }

        // CannonCooldown is multiplied by 1000 before it is compared with FireRate, so a FireRate
        // of 1500 fires once the cooldown reaches 1.5. Setting HaveIBeenLaunched inside the block
        // makes the launch happen only once per marble.
        if (CannonScript.cannonscript.CannonCooldown * 1000 >= CannonScript.cannonscript.FireRate && !HaveIBeenLaunched) {
            CannonShaftScript.script.MarbleLaunched = true;
            HaveIBeenLaunched = true;
            CannonScript.cannonscript.CannonPatience = CannonScript.cannonscript.CannonMaxPatience;
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            GetComponent<Rigidbody2D>().simulated = true;
            // Horizontal speed is the player's x divided by 1.5. A player at x = 3 gets a marble
            // moving right at 2 units per second while it falls at 4.
            GetComponent<Rigidbody2D>().velocity = new Vector2(PlayerController.playercontroller.PlayerPosition.x/1.5f, -4f);
            gameObject.GetComponent<AudioSource>().clip = CannonShotSFX;
            gameObject.GetComponent<AudioSource>().volume = .04f;
            gameObject.GetComponent<AudioSource>().Play();

            // Clearing the loader flag and the cooldown here starts the next firing cycle in the
            // cannon scripts.
            CannonLoaderScript.cannonloaderscript.CannonLoaded = false;
            CannonScript.cannonscript.CannonCooldown = 0;
        }

        // Tags share animations: red and red-blue use the red look, green and green-blue the gold
        // look, and red-green and red-green-blue the fire-gold look. This code only ever sets
        // these flags to true.
        if (gameObject.tag == "RedMarble" || gameObject.tag == "RedBlueMarble") {
            anim.SetBool("isRedMarble", true);
        }
        if (gameObject.tag == "GreenMarble" || gameObject.tag == "GreenBlueMarble") {
            anim.SetBool("isGoldMarble", true);
        }

        if (gameObject.tag == "RedGreenMarble" || gameObject.tag == "RedGreenBlueMarble") {
            anim.SetBool("isFireGoldMarble", true);
        }

        // Rotation is reset every frame so the sprite stays upright even when collisions spin the
        // body.
        transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Pins add their colour to the tag, and a colour the tag already holds leaves it unchanged.
    /// The first blue sets scale 1.5 and mass 2. Only one branch runs per collision, so a default
    /// marble that hits a red pin and then a blue pin becomes RedMarble, then RedBlueMarble.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision) {
        if (gameObject.tag == "DefaultMarble") {
            if (collision.gameObject.name == "Player") {
                // A caught default marble is worth 5 points. Coloured marbles give 10 for one
                // colour, 30 for two and 120 for all three, and red variants score only while
                // PacMan mode is active.
                Main.main.Points = Main.main.Points + 5;
                Main.main.DefaultMarblesCollected++;
                // Destroy takes effect at the end of the frame, so the rest of this method still
                // runs.
                Destroy(gameObject);
            }

            if (collision.gameObject.tag == "DefaultPin") {
            }

            if (collision.gameObject.tag == "RedPin") {
                // The ignition sound plays only when a default marble turns red.
                gameObject.tag = "RedMarble";
                PlayIgnited();
            }

            if (collision.gameObject.tag == "GreenPin") {
                gameObject.tag = "GreenMarble";
            }

            if (collision.gameObject.tag == "BluePin") {
                gameObject.tag = "BlueMarble";
                transform.localScale = new Vector3(1.5f, 1.5f);
                GetComponent<Rigidbody2D>().mass = 2;
            }
        } else if (gameObject.tag == "RedMarble") {
            if (collision.gameObject.name == "Player") {
                // Outside PacMan mode a red variant costs one health and starts EyeScript's red
                // flash instead of scoring.
                if (CollectableSpawnerScript.collectablespawnerscript.isPacManActive) {
                    Main.main.Points = Main.main.Points + 10;
                    Main.main.RedMarblesCollected += 1;
                } else {
                    PlayerController.playercontroller.PlayerHealth -= 1;
                    Main.main.RedMarblesCollected += 1;
                    EyeScript.script.Damaged = true;
                }
                Destroy(gameObject);
            }

            if (collision.gameObject.tag == "DefaultPin") {
            }

            if (collision.gameObject.tag == "RedPin") {
            }

            if (collision.gameObject.tag == "GreenPin") {
                gameObject.tag = "RedGreenMarble";
            }

            if (collision.gameObject.tag == "BluePin") {
                gameObject.tag = "RedBlueMarble";
                transform.localScale = new Vector3(1.5f, 1.5f);
                GetComponent<Rigidbody2D>().mass = 2;
            }
        } else if (gameObject.tag == "GreenMarble") {
            if (collision.gameObject.name == "Player") {
                Main.main.Points = Main.main.Points + 10;
                Main.main.GreenMarblesCollected++;
                Destroy(gameObject);
            }

            if (collision.gameObject.tag == "DefaultPin") {
            }

            if (collision.gameObject.tag == "RedPin") {
                gameObject.tag = "RedGreenMarble";
            }

            if (collision.gameObject.tag == "GreenPin") {
            }

            if (collision.gameObject.tag == "BluePin") {
                gameObject.tag = "GreenBlueMarble";
                transform.localScale = new Vector3(1.5f, 1.5f);
                GetComponent<Rigidbody2D>().mass = 2;
            }
        } else if (gameObject.tag == "BlueMarble") {
            if (collision.gameObject.name == "Player") {
                Main.main.Points = Main.main.Points + 10;
                Main.main.BlueMarblesCollected += 1;
                Destroy(gameObject);
            }

            if (collision.gameObject.tag == "DefaultPin") {

            }

            if (collision.gameObject.tag == "RedPin") {
                gameObject.tag = "RedBlueMarble";
            }

            if (collision.gameObject.tag == "GreenPin") {
                gameObject.tag = "GreenBlueMarble";
            }

            if (collision.gameObject.tag == "BluePin") {

            }
        } else if (gameObject.tag == "GreenBlueMarble") {
            if (collision.gameObject.name == "Player") {
                Main.main.Points = Main.main.Points + 30;
                Main.main.BlueMarblesCollected += 1;
                Destroy(gameObject);
            }

            if (collision.gameObject.tag == "DefaultPin") {

            }

            if (collision.gameObject.tag == "RedPin") {
                gameObject.tag = "RedGreenBlueMarble";
            }

            if (collision.gameObject.tag == "GreenPin") {
                gameObject.tag = "GreenBlueMarble";
            }

            if (collision.gameObject.tag == "BluePin") {

            }
        } else if (gameObject.tag == "RedGreenMarble") {
            if (collision.gameObject.name == "Player") {
                if (CollectableSpawnerScript.collectablespawnerscript.isPacManActive) {
                    Main.main.Points = Main.main.Points + 30;
                    Main.main.RedMarblesCollected += 1;
                } else {
                    PlayerController.playercontroller.PlayerHealth -= 1;
                    Main.main.RedMarblesCollected += 1;
                    EyeScript.script.Damaged = true;
                }
                Destroy(gameObject);
            }

            if (collision.gameObject.tag == "DefaultPin") {
            }

            if (collision.gameObject.tag == "RedPin") {
            }

            if (collision.gameObject.tag == "GreenPin") {
            }

            if (collision.gameObject.tag == "BluePin") {
                gameObject.tag = "RedGreenBlueMarble";
                transform.localScale = new Vector3(1.5f, 1.5f);
                GetComponent<Rigidbody2D>().mass = 2;
            }
        } else if (gameObject.tag == "RedBlueMarble") {
            if (collision.gameObject.name == "Player") {
                if (CollectableSpawnerScript.collectablespawnerscript.isPacManActive) {
                    Main.main.Points = Main.main.Points + 30;
                    Main.main.RedMarblesCollected += 1;
                } else {
                    PlayerController.playercontroller.PlayerHealth -= 1;
                    EyeScript.script.Damaged = true;
                }
                Destroy(gameObject);
            }

            if (collision.gameObject.tag == "DefaultPin") {

            }

            if (collision.gameObject.tag == "RedPin") {

            }

            if (collision.gameObject.tag == "GreenPin") {
                gameObject.tag = "RedGreenBlueMarble";
            }

            if (collision.gameObject.tag == "BluePin") {

            }
        } else if (gameObject.tag == "RedGreenBlueMarble") {
            if (collision.gameObject.name == "Player") {
                if (CollectableSpawnerScript.collectablespawnerscript.isPacManActive) {
                    Main.main.Points = Main.main.Points + 120;
                    Main.main.RedMarblesCollected += 1;
                } else {
                    PlayerController.playercontroller.PlayerHealth -= 1;
                    EyeScript.script.Damaged = true;
                }
                Destroy(gameObject);
            }

            if (collision.gameObject.tag == "DefaultPin") {

            }

            if (collision.gameObject.tag == "RedPin") {

            }

            if (collision.gameObject.tag == "GreenPin") {
                gameObject.tag = "RedGreenBlueMarble";
            }

            if (collision.gameObject.tag == "BluePin") {

            }
        }

        // Ground ends any marble. As with the bottom edge in Update, only a default marble breaks
        // the combo.
        if (collision.gameObject.name == "Ground") {
            if (gameObject.tag == "DefaultMarble") {
                Main.main.ComboBroken = true;
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Each time the marble separates from HullCollision its velocity grows by 25%, so a speed of 4
    /// becomes 5.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision) {
        if (collision.gameObject.name == "HullCollision") {
            GetComponent<Rigidbody2D>().velocity *= 1.25f;
        }
    }

    /// <summary>
    /// Loads the ignition clip into the marble's single AudioSource, replacing the cannon-shot
    /// clip, and plays it louder than the shot.
    /// </summary>
    private void PlayIgnited() {
        gameObject.GetComponent<AudioSource>().clip = IgnitedSFX;
        gameObject.GetComponent<AudioSource>().volume = .1f;
        gameObject.GetComponent<AudioSource>().Play();
    }
}
