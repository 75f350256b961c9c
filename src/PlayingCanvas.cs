/*
 * Activates the assigned game-over menu once PlayerHealth drops below 1; nothing here hides it
 * again.
 */
using UnityEngine;

public class PlayingCanvas : MonoBehaviour
{
    [SerializeField] GameObject GameOverMenu = null;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerController.playercontroller.PlayerHealth < 1)
        {
            GameOverMenu.SetActive(true);
        }
    }
}
