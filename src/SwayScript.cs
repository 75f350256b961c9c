/*
 * Rotates this object each frame by its own x movement since the last frame, times deltaTime times
 * 1000 degrees, while PlayerController reports Left or Right, and resets it upright when idle.
 * Unlike the cart's tilt, this rotation has no angle cap.
 */
using UnityEngine;

public class SwayScript : MonoBehaviour
{
    //Misc
    private float MovementSinceLastFrame;
    private Vector3 PreviousPlayerPositonLocal;

    // Start is called before the first frame update
    void Start()
    {
        // Starting at the origin makes the first frame count this object's whole x as movement.
        PreviousPlayerPositonLocal = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        MovementSinceLastFrame = transform.position.x - PreviousPlayerPositonLocal.x;

        //Rotate suspension
        if (PlayerController.playercontroller.PlayerDirection == "Left")
        {
            transform.Rotate(0, 0, MovementSinceLastFrame * Time.deltaTime * 1000);
        }
        else if (PlayerController.playercontroller.PlayerDirection == "Right")
        {
            transform.Rotate(0, 0, MovementSinceLastFrame * Time.deltaTime * 1000);
        }
        else
        {
            transform.rotation = Quaternion.identity;
        }

        if (transform.rotation.z / PlayerController.playercontroller.MovingTimer < transform.rotation.z)
        {
        }

        PreviousPlayerPositonLocal = transform.position;
    }
}
