/*
 * Controls one pin. On spawn it picks a type by a weighted random draw that favours special pins
 * as time alive and points grow, then it grows from near-zero scale to full size. Pins drift right
 * on the top and bottom rows and left on the middle row, and are destroyed past the row ends. When
 * a marble hits a homing pin or a lava drill, that pin activates and a replacement pin is spawned
 * in its place. A homing pin then steers at the player, and a drill falls, then sinks slowly once
 * it is on the ground.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class Pin : MonoBehaviour{
    [SerializeField]
    private GameObject PinPrefab;

    private Animator anim;

    public Sprite HomingPin;
    public Sprite HomingPinActiveStillFrame;
    public Vector3 PlayerCollectionPosition;

    private Vector3 PinFixedLocation;

    private string PinType;
    private int DefaultPinWeight;
    private int RedPinWeight;
    private int HomingPinWeight;
    private int LavaDrillPinWeight;
    private int RandomWeightInt;
    private int MaxWeight;

    private float ScaleX;
    private float ScaleY;
    private float PinScale = 1;

    /// <summary>
    /// Started when a marble leaves a non-default pin; Update uses it to make the pin swell
    /// briefly.
    /// </summary>
    private Stopwatch ScaleTimer = new Stopwatch();

    private bool HomingActivated;
    private bool DrillActivated;
    private bool Inflate;
    private bool Die;
    private int TimesHit = 0;

    [SerializeField]
    private float RotateFaceStrength;

    [SerializeField]
    private float HomingSpeed;
    [SerializeField]
    private float HomingAcceleration;

    [SerializeField]
    private float DrillFallSpeed;
    [SerializeField]
    private float DrillAcceleration;
    [SerializeField]
    private float DrillDetectionTime;
    private bool isLavaDrillDetecting;
    private float DrillDetectionTicker;
    private bool TouchingGround;

    public bool isSpeedChangeAllowed1;
    public bool isSpeedChangeAllowed2;


    private Quaternion targetRotation;
    private float str;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        SetPinType();
        // A pin starts at 1% scale, and Update grows it by one unit per second until x reaches 1,
        // so it takes about one second to reach full size.
        transform.localScale = new Vector3(0.01f, 0.01f, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.localScale.x < 1) {
            transform.localScale = transform.localScale + new Vector3(1.0f * Time.deltaTime, 1.0f * Time.deltaTime, 0);
        }

        // For the first 100 ms the pin swells by one unit per second. Between 100 and 250 ms the
        // scale holds, and from 250 ms on it is forced back to 1 and the timer is reset.
        if (ScaleTimer.IsRunning && ScaleTimer.ElapsedMilliseconds < 100) {
            ScaleX = transform.localScale.x;
            ScaleY = transform.localScale.y;

            ScaleX = ScaleX + (1f * Time.deltaTime);
            ScaleY = ScaleY + (1f * Time.deltaTime);

            transform.localScale = new Vector3(ScaleX, ScaleY);
        } else if (ScaleTimer.ElapsedMilliseconds >= 250) {
            transform.localScale = new Vector3(1, 1);
            ScaleTimer.Reset();
        }

        // The top and bottom rows move right and the middle row moves left, at PinSpeed/10 units
        // per second, so PinSpeed 20 gives 2. Activated homing and drill pins stop drifting.
        if (transform.position.y > 1.5 || transform.position.y < 0.5f) {
            if (!HomingActivated && !DrillActivated)
                transform.Translate((Main.main.PinSpeed / 10f) * Time.deltaTime, 0f, 0f);

            if (transform.position.x >= 11f)
                Destroy(gameObject);
        } else {
            if (!HomingActivated && !DrillActivated)
                transform.Translate(-(Main.main.PinSpeed / 10f) * Time.deltaTime, 0f, 0f);

            if (transform.position.x <= -10.5f)
                Destroy(gameObject);
        }

        if (transform.position.y < -6 || transform.position.x < -12 || transform.position.x > 12)
            Destroy(gameObject);

        if (HomingActivated) {
            if (transform.position.y > -1) {
                anim.SetBool("isActiveHomingRedPin", true);
                // Above y = -1 the pin turns its right axis toward the player each frame. Below
                // that it keeps its last heading and only plays the ending animation.
                transform.right = PlayerController.playercontroller.PlayerPosition - transform.position;
            } else {
                anim.SetBool("isEndingActiveHomingRedPin", true);
            }
            // The pin moves along its own right axis. HomingAcceleration is multiplied by 1 +
            // deltaTime each frame, about 1.017 at 60 fps, so it nearly triples each second.
            transform.Translate(HomingAcceleration * HomingSpeed * Time.deltaTime, 0f, 0f);
            HomingAcceleration *= (1 + Time.deltaTime);
        }

        if (DrillActivated) {
            anim.SetBool("isLavaDrillActive", true);
            if (!TouchingGround) {
                // Space.World makes the drill fall straight down whatever its rotation. On the
                // ground it sinks at one fifteenth of that speed.
                transform.Translate(0f, -(DrillFallSpeed * DrillAcceleration) * Time.deltaTime, 0f, Space.World);
            } else {
                transform.Translate(0f, -(DrillFallSpeed * DrillAcceleration * Time.deltaTime) / 15, 0f, Space.World);
            }
            DrillAcceleration *= (1 + Time.deltaTime);
        } else if (!DrillActivated && gameObject.tag == "LavaDrillPin" && Math.Abs(PlayerController.playercontroller.PlayerPosition.x - transform.position.x) < 1) {
            anim.SetBool("isLavaDrillNoLongerDetecting", false);
            isLavaDrillDetecting = true;
            anim.SetBool("isLavaDrillDetecting", true);
           
            DrillDetectionTicker = DrillDetectionTicker + (Time.deltaTime);
            if (DrillDetectionTicker > DrillDetectionTime) {
                Instantiate(PinPrefab, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y), Quaternion.identity);
                DrillDetectionTicker = 0;
                DrillActivated = true;
                anim.SetBool("isLavaDrillActive", true);
            }
        }

        // Leaving the one-unit range cancels detection and resets the ticker, so the time in range
        // must be unbroken.
        if (isLavaDrillDetecting && Math.Abs(PlayerController.playercontroller.PlayerPosition.x - transform.position.x) >= 1) {
            isLavaDrillDetecting = false;
            anim.SetBool("isLavaDrillNoLongerDetecting", true);
            anim.SetBool("isLavaDrillDetecting", false);
            DrillDetectionTicker = 0;
        }
    }

    /// <summary>
    /// A special type's weight is 0 until TimeAlive passes its threshold (5, 35 or 65). After that
    /// it is 1 plus Points divided by 240, 120 or 80, rounded up. Until a type has been introduced
    /// its weight is 999999, so it is almost sure to be drawn, and drawing it sets its introduced
    /// flag in Main.
    /// </summary>
    private void SetPinType()
    {
        if (PlayerController.playercontroller.TimeAlive > 5)
        {
            RedPinWeight = 1 + ((int)Math.Ceiling(Main.main.Points / 240f));
            if (!Main.main.RedIntroduced)
            {
                RedPinWeight = 999999;
            }
        } else
        {
            RedPinWeight = 0;
        }

        if (PlayerController.playercontroller.TimeAlive > 35) {
            LavaDrillPinWeight = 1 + ((int)Math.Ceiling(Main.main.Points / 120f));
            if (!Main.main.LavaDrillIntroduced) {
                LavaDrillPinWeight = 999999;
            }
        } else
        {
            LavaDrillPinWeight = 0;
        }
        
        

        if (PlayerController.playercontroller.TimeAlive > 65)
        {
            HomingPinWeight = 1 + ((int)Math.Ceiling(Main.main.Points / 80f));
            if (!Main.main.HomingPinIntroduced)
            {
                HomingPinWeight = 999999;
            }
            
        } else
        {
            HomingPinWeight = 0;
        }







        DefaultPinWeight = 50;
        // With TimeAlive 40, Points 480, and red and drill introduced: red is 3, drill 5, homing
        // 0, so MaxWeight is 58. Range returns 0 to 57: 0 to 50 gives default, 51 to 53 red, and
        // 54 to 57 drill.
        MaxWeight = DefaultPinWeight + RedPinWeight + HomingPinWeight + LavaDrillPinWeight;

        RandomWeightInt = UnityEngine.Random.Range(0, MaxWeight);

        if (RandomWeightInt <= DefaultPinWeight) {
            PinType = "DefaultPin";
            gameObject.tag = "DefaultPin";
        } else if (RandomWeightInt > DefaultPinWeight && RandomWeightInt <= RedPinWeight + DefaultPinWeight) {
            PinType = "RedPin";
            gameObject.tag = "RedPin";
            Main.main.RedIntroduced = true;
            anim.SetBool("isRedPin", true);
        } else if (RandomWeightInt > RedPinWeight + DefaultPinWeight && RandomWeightInt <= HomingPinWeight + RedPinWeight + DefaultPinWeight) {
            PinType = "HomingRedPin";
            gameObject.tag = "HomingRedPin";
            Main.main.HomingPinIntroduced = true;

            anim.SetBool("isHomingRedPin", true);

            // A homing pin is raised 0.1 units here and lowered by the same amount when it
            // activates in OnCollisionEnter2D.
            transform.Translate(0f, 0.1f, 0f);
        } else if (RandomWeightInt > RedPinWeight + DefaultPinWeight + HomingPinWeight && RandomWeightInt < LavaDrillPinWeight + HomingPinWeight + RedPinWeight + DefaultPinWeight) {
            PinType = "LavaDrillPin";
            gameObject.tag = "LavaDrillPin";
            Main.main.LavaDrillIntroduced = true;

            anim.SetBool("isLavaDrillInactive", true);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision) {
        // Marbles are matched by their clone name. Each pin activates only once, and the spawned
        // prefab fills the row slot the activated pin leaves.
        if (collision.gameObject.name == "Marble(Clone)" && gameObject.tag == "HomingRedPin" && !HomingActivated) {
            transform.Translate(0f, -0.1f, 0f);
            Instantiate(PinPrefab, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y), Quaternion.identity);
            HomingActivated = true;
        } else if (collision.gameObject.name == "Marble(Clone)" && gameObject.tag == "LavaDrillPin" && !DrillActivated) {
            Instantiate(PinPrefab, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y), Quaternion.identity);
            DrillActivated = true;
        }

        // Any pin that reaches the hull is destroyed and costs one health.
        if (collision.gameObject.name == "HullCollision") {
            Destroy(gameObject);
            PlayerController.playercontroller.PlayerHealth--;
        }

        // Ground destroys every pin except the drill, which switches to its slow sinking speed
        // instead.
        if (collision.gameObject.name == "Ground" && gameObject.tag != "LavaDrillPin") {
            Destroy(gameObject);
        } else if (collision.gameObject.name == "Ground" && gameObject.tag == "LavaDrillPin") {
            TouchingGround = true;
            UnityEngine.Debug.Log("Touching ground drill");
        }
    }

    void OnCollisionStay2D(Collision2D collision) {
    }

    void OnCollisionExit2D(Collision2D collision) {
        if (collision.gameObject.name == "Marble(Clone)") {
            if (gameObject.tag != "DefaultPin") {
                ScaleTimer.Start();
                Inflate = true;
            }
        }
    }
}
