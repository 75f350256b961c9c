/*
 * Spawns a marble at the origin once the cannon's cooldown reaches 0.25 and nothing is loaded.
 * Each frame it also turns the cannon's direction and acceleration into a signed velocity term.
 * Nothing in this class sets CannonLoaded back to false.
 */
using UnityEngine;

public class CannonLoaderScript : MonoBehaviour
{
    [SerializeField] public GameObject MarblePrefab;
    public static CannonLoaderScript cannonloaderscript;
    public bool CannonLoaded;
    public float CannonVelocityInfluence;

    // Start is called before the first frame update
    void Start()
    {
        cannonloaderscript = this;
        CannonLoaded = false;
        CannonVelocityInfluence = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(CannonLoaded == false && CannonScript.cannonscript.CannonCooldown >= 0.25f)
        {
            Instantiate(MarblePrefab, new Vector2(0, 0), Quaternion.identity);
            CannonLoaded = true;
        }
        if(CannonScript.cannonscript.CannonDirection == "left")
        {
            // Left gives a negative value: an acceleration of 0.2 yields -0.3 and right yields
            // 0.3. "none" or any other string yields 0.
            CannonVelocityInfluence = -(CannonScript.cannonscript.CannonXccel * 1.5f);
        } else if(CannonScript.cannonscript.CannonDirection == "right")
        {
            CannonVelocityInfluence = CannonScript.cannonscript.CannonXccel * 1.5f;
        } else
        {
            CannonVelocityInfluence = 0;
        }

    }
}
