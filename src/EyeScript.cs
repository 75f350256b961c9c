/*
 * Tints this object's sprite red for about 0.4 seconds whenever another script sets Damaged, then
 * turns it back to white. Main's RESTART flag clears the effect early.
 */
using UnityEngine;

public class EyeScript : MonoBehaviour
{
    public bool Damaged;

    public float DamagedTime;
    public bool DamageTriggered;

    /// <summary>
    /// Static handle set in Start, so other scripts, such as MarbleScript when a marble hits the
    /// player, can set Damaged.
    /// </summary>
    public static EyeScript script;

    // Start is called before the first frame update
    void Start()
    {
        script = this;

        DamagedTime = 0;
        DamageTriggered = false;
        Damaged = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Main.main.RESTART) {
            Damaged = false;
            DamageTriggered = false;
            DamagedTime = 0;
            GetComponent<SpriteRenderer>().color = Color.white;
        }


        if (Damaged) {
            if (!DamageTriggered) {
                GetComponent<SpriteRenderer>().color = Color.red;
                DamageTriggered = true;
            }

            DamagedTime = DamagedTime + (1*Time.deltaTime);
            // Time builds up in seconds, so at 60 frames per second the red tint lasts about 24
            // frames.
            if (DamagedTime >= 0.4f) {
                GetComponent<SpriteRenderer>().color = Color.white;
                DamagedTime = 0;
                Damaged = false;
                DamageTriggered = false;
            }
        }
    }
}
