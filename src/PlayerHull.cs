/*
 * Swaps the hull sprite every frame from PlayerController.PlayerRotation: Middle while z is within
 * ±0.15, about 17 degrees of tilt, Left below -0.15 and Right above 0.15. The three ranges never
 * overlap, so exactly one sprite is set per frame.
 */
using UnityEngine;

public class PlayerHull : MonoBehaviour
{
    [SerializeField] private Sprite Left = null;
    [SerializeField] private Sprite Middle = null;
    [SerializeField] private Sprite Right = null;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerController.playercontroller.PlayerRotation.z >= -.15 && PlayerController.playercontroller.PlayerRotation.z <= .15)
        {
            GetComponent<SpriteRenderer>().sprite = Middle;
        }

        if (PlayerController.playercontroller.PlayerRotation.z < -.15)
        {
            GetComponent<SpriteRenderer>().sprite = Left;
        }

        if (PlayerController.playercontroller.PlayerRotation.z > .15)
        {
            GetComponent<SpriteRenderer>().sprite = Right;
        }
    }
}
