/*
 * Rewrites the points, default-marble count and combo labels from Main.main every frame; a
 * ComboCount of 3 reads "x3 Combo".
 */
using TMPro;
using UnityEngine;

public class ScoreText : MonoBehaviour
{
    //Text objects
    public TextMeshProUGUI DefaultMarblesCollectedText;
    public TextMeshProUGUI PointsText;
    public TextMeshProUGUI ComboText;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        PointsText.text = System.Convert.ToString(Main.main.Points);
        DefaultMarblesCollectedText.text = System.Convert.ToString(Main.main.DefaultMarblesCollected);
        ComboText.text = "x" + System.Convert.ToString(Main.main.ComboCount) + " Combo";
    }
}
