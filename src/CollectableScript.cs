/*
 * Gives each spawned collectable one of three random power-up types, then drifts it rightwards
 * until it leaves the play area. When a marble clone touches it, it switches on the matching
 * effect in the spawner's shared flags with a ten-second timer, which the spawner then counts
 * down. Every collectable destroys itself while any effect is active, so one pickup clears the
 * others on screen.
 */
using UnityEngine;

public class CollectableScript : MonoBehaviour
{
    private string CollectableType;
    private int CollectableTypePicker; //Type and color of the collectable are chosen based on this randomly generated number
    private float ScaleTimer; //The cooldown involved in scaling the collectable 
    private float ScaleX;
    private float ScaleY;
    // Start is called before the first frame update
    void Start()
    {
        ScaleTimer = 0;
        // Random.Range with integers excludes the upper bound, so the picker is 1, 2 or 3, one
        // value per branch.
        CollectableTypePicker = Random.Range(1, 4);
        if(CollectableTypePicker == 1)
        {
            CollectableType = "GroundValue";
            gameObject.tag = "GroundValue";
            gameObject.GetComponent<SpriteRenderer>().color = Color.red;
        } else if(CollectableTypePicker == 2)
        {
            CollectableType = "ZeroGravity";
            gameObject.tag = "ZeroGravity";
            gameObject.GetComponent<SpriteRenderer>().color = Color.blue;
        } else
        {
            CollectableType = "PacMan";
            gameObject.tag = "PacMan";
            gameObject.GetComponent<SpriteRenderer>().color = Color.yellow;
        }
    }

    // Update is called once per frame
    void Update()
    {
        ScaleTimer += Time.deltaTime;
        if(CollectableSpawnerScript.collectablespawnerscript.isGroundValueActive == true || CollectableSpawnerScript.collectablespawnerscript.isZeroGravityActive == true || CollectableSpawnerScript.collectablespawnerscript.isPacManActive == true)
        {
            Destroy(gameObject);
        }
        // Moves 2 units per second along its local x. From the spawn point at x = -11, it reaches
        // the x = 11 limit in about 11 seconds.
        transform.Translate(2 * Time.deltaTime, 0, 0);
        if(transform.position.x >= 11)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Matches on the instantiated object's name, so only clones of an object named Marble
        // trigger the effect.
        if(collision.gameObject.name == "Marble(Clone)"){
        if (CollectableType == "GroundValue")
        {
            CollectableSpawnerScript.collectablespawnerscript.isGroundValueActive = true;
            CollectableSpawnerScript.collectablespawnerscript.GroundValueTimer = 10;
        } else if(CollectableType == "ZeroGravity")
        {
            CollectableSpawnerScript.collectablespawnerscript.isZeroGravityActive = true;
            CollectableSpawnerScript.collectablespawnerscript.ZeroGravityTimer = 10;
        } else
        {
            CollectableSpawnerScript.collectablespawnerscript.isPacManActive = true;
            CollectableSpawnerScript.collectablespawnerscript.PacManTimer = 10;
        }
            // In the first 0.1 seconds of its life the collectable only grows slightly, and after
            // that a hit destroys it at once. Either way, the effect flag set above makes Update
            // destroy it on the next frame.
            if(ScaleTimer < 0.1f)
            {
                ScaleX = transform.localScale.x;
                ScaleY = transform.localScale.y;
                ScaleX += 1 * Time.deltaTime;
                ScaleY += 1 * Time.deltaTime;
                transform.localScale = new Vector3(ScaleX, ScaleY);
            } else if(ScaleTimer >= 0.1f)
            {
                Destroy(gameObject);
            }

        }
    }
}
