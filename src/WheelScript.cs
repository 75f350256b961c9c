/*
 * Spins the wheel by -200 degrees per world unit the cart moved since the last frame, so 0.1 units
 * right gives -20 degrees. The turn depends on distance moved, not on frame time.
 */
using UnityEngine;

public class WheelScript : MonoBehaviour
{
    private float PlayerPositionTracker;
    public Vector3 WheelPosition;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.Rotate(0, 0, -(PlayerController.playercontroller.PlayerPosition.x - PlayerPositionTracker) * 200);

        PlayerPositionTracker = PlayerController.playercontroller.PlayerPosition.x;
    }
}
