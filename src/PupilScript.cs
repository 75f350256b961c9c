/*
 * Keeps a redeemed count for each marble colour in step with the matching collected count on
 * Main.main, and draws a fresh random value in [-1, 1] into RandomFactor whenever any of them
 * rises. Start resets the counts to 0, the scale to one and the tint to white.
 */
using UnityEngine;

public class PupilScript : MonoBehaviour
{
    //Counts
    int DefaultMarblesRedeemed;
    int BlueMarblesRedeemed;
    int GreenMarblesRedeemed;
    int RedMarblesRedeemed;

    //Misc
    float RandomFactor;

    // Start is called before the first frame update
    void Start()
    {
        DefaultMarblesRedeemed = 0;
        BlueMarblesRedeemed = 0;
        GreenMarblesRedeemed = 0;
        RedMarblesRedeemed = 0;

        RandomFactor = 0;

        GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1f);
        GetComponent<SpriteRenderer>().color = Color.white;
    }

    // Update is called once per frame
    void Update()
    {
        if (Main.main.DefaultMarblesCollected > DefaultMarblesRedeemed)
        {
            RandomFactor = Random.Range(-1f, 1f);
            // Adding the difference makes the redeemed count equal the collected count, so several
            // marbles caught in one frame still cause just one draw.
            DefaultMarblesRedeemed += (Main.main.DefaultMarblesCollected - DefaultMarblesRedeemed);
        }

        if (Main.main.BlueMarblesCollected > BlueMarblesRedeemed)
        {
            RandomFactor = Random.Range(-1f, 1f);
            BlueMarblesRedeemed += (Main.main.BlueMarblesCollected - BlueMarblesRedeemed);
        }

        if (Main.main.GreenMarblesCollected > GreenMarblesRedeemed)
        {
            RandomFactor = Random.Range(-1f, 1f);
            GreenMarblesRedeemed += (Main.main.GreenMarblesCollected - GreenMarblesRedeemed);
        }

        if (Main.main.RedMarblesCollected > RedMarblesRedeemed)
        {
            RandomFactor = Random.Range(-1f, 1f);
            RedMarblesRedeemed += (Main.main.RedMarblesCollected - RedMarblesRedeemed);

        }
    }
}
