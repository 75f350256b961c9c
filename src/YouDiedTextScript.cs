/*
 * Once PlayerHealth falls below 1, shows the final score; <br> is a TextMeshPro line break, so
 * "Score:" sits above the number.
 */
using TMPro;
using UnityEngine;

public class YouDiedTextScript : MonoBehaviour
{
    public TextMeshProUGUI YouDiedText;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerController.playercontroller.PlayerHealth < 1)
        {
            YouDiedText.text = "Score:<br>" + Main.main.Points.ToString();
        }
    }
}
