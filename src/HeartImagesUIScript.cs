/*
 * Shows or hides one heart by its object name: HeartImageN stays active while PlayerHealth is at
 * least N, so health 2 shows hearts 1 and 2. Objects with other names are left alone.
 */
using UnityEngine;

public class HeartImagesUIScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        #region heartImages
        if (gameObject.name == "HeartImage1")
        {
            if (PlayerController.playercontroller.PlayerHealth < 1)
            {
                // Deactivating the object also stops its Update, so a hidden heart stays hidden
                // until something else activates it.
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        if (gameObject.name == "HeartImage2")
        {
            if (PlayerController.playercontroller.PlayerHealth < 2)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        if (gameObject.name == "HeartImage3")
        {
            if (PlayerController.playercontroller.PlayerHealth < 3)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }
        }
        #endregion
    }
}
