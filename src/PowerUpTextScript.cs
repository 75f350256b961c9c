/*
 * Shows the name of one active power-up from CollectableSpawnerScript's flags, checked in a fixed
 * order: ground value, then zero gravity, then PacMan.
 */
using TMPro;
using UnityEngine;

public class PowerUpTextScript : MonoBehaviour
{
    public TextMeshProUGUI PowerUpText;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (CollectableSpawnerScript.collectablespawnerscript.isGroundValueActive)
        {
            PowerUpText.text = "Cannon Overclocked";
        }
        else if (CollectableSpawnerScript.collectablespawnerscript.isZeroGravityActive)
        {
            PowerUpText.text = "Low Gravity";
        }
        else if (CollectableSpawnerScript.collectablespawnerscript.isPacManActive)
        {
            PowerUpText.text = "Burning Hunger";
        }
        else
        {
            // The text is cleared when no flag is set; when several are set, only the first in
            // that order is shown.
            PowerUpText.text = "";
        }
    }
}
