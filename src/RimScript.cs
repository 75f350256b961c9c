/*
 * Plays the rim-shot clip quietly, at volume 0.05, whenever the colliding object is named exactly
 * "Marble(Clone)"; any other name is ignored.
 */
using UnityEngine;

public class RimScript : MonoBehaviour
{
    //Audio
    public AudioClip RimShotSFX;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "Marble(Clone)")
        {
            gameObject.GetComponent<AudioSource>().clip = RimShotSFX;
            gameObject.GetComponent<AudioSource>().volume = .05f;
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
