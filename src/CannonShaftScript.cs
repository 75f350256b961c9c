/*
 * Keeps the cannon shaft pointed at the player and plays a recoil. Once MarbleLaunched is set from
 * outside, it waits 0.15 seconds and squashes the x scale to ShrinkAmount. It then regrows the
 * scale at RecoverSpeed per second until it reaches 1.
 */
using UnityEngine;

public class CannonShaftScript : MonoBehaviour
{
    [SerializeField] private float ShrinkAmount;
    [SerializeField] private float RecoverSpeed;
    private bool CannonTriggered;
    public bool MarbleLaunched;
    public static CannonShaftScript script;


    // Start is called before the first frame update
    private float AnimationDelay;
    void Start()
    {
        script = this;
    }

    // Update is called once per frame
    void Update()
    {
        // Setting transform.right aims the local x axis along the vector from the shaft to the
        // player.
        transform.right = PlayerController.playercontroller.PlayerPosition - transform.position;
        if (MarbleLaunched == true && CannonTriggered == false)
        {
            AnimationDelay += Time.deltaTime;
            if (AnimationDelay >= 0.15f)
            {
                MarbleLaunched = false;
                CannonTriggered = true;
                transform.localScale = new Vector2(ShrinkAmount, 1);
                AnimationDelay = 0;
            }

            

        }
        if (CannonTriggered == true)
        {
            transform.localScale += new Vector3(RecoverSpeed * Time.deltaTime, 0, 0);
            if (transform.localScale.x >= 1)
            {
                // Snapping to exactly 1 removes any overshoot left by the last frame's growth
                // step.
                transform.localScale = new Vector3(1, 1, 1);
                CannonTriggered = false;
            }
        }
    }


}
