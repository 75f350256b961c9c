/*
 * Scrolls the conveyor sideways at Conveyorspeed units per second and jumps it back to x = 0.25
 * whenever it passes ±0.75, giving a short repeating loop.
 */
using UnityEngine;

public class Conveyor : MonoBehaviour
{
    [SerializeField] public float Conveyorspeed;
    // Start is called before the first frame update
    void Start()
    {
        // Start overrides any Inspector value with 0.8.
        Conveyorspeed = 0.8f;
        transform.position = new Vector3(0.25f, transform.position.y, 0);

    }

    // Update is called once per frame
    void Update()
    {
        if (transform.rotation.z == 180f)
        {
            transform.Translate(-(Conveyorspeed * Time.deltaTime), 0, 0);
        }
        else
        {
            transform.Translate(Conveyorspeed * Time.deltaTime, 0, 0);
        }
                
        // At 0.8 units per second, moving from 0.25 past 0.75 takes about 0.6 seconds before the
        // reset.
        if(transform.position.x > 0.75f || transform.position.x < -0.75f)
        {
            transform.position = new Vector3(0.25f, transform.position.y, 0);
        }
    }
}
