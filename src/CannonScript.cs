using UnityEngine;

public class CannonScript : MonoBehaviour
{
    
    public bool IsCannonMoving;  
    
    public float CannonXccel; 
    public float CannonSpeed;
    public float CannonX; //The position of the cannon
    public static CannonScript cannonscript;
    public int Ammo;
    public float CannonCooldown; //The Cooldown since Cannon last loaded something
    public float InitialFireRate;
    public float FireRate; //How often the Cannon loads something
    public float CollectableFireRate;
    private int PointsForFireRate;
    private int PointsForFireRateRedeemed;
    public float CannonMaxPatience; //How long the Cannon waits to load something
    public float CannonPatience;
    public float CannonProximity; //How far the Cannon is from the player
    public string CannonDirection; //The Direction the Cannon is Moving in. "left", "right" or "none"
    // Start is called before the first frame update
    void Start()
    {
        CannonDirection = "none";
        CannonSpeed = 1;
        FireRate = 3000;
        InitialFireRate = FireRate;
        PointsForFireRate = 0;
        PointsForFireRateRedeemed = 0;
        CannonMaxPatience = 5;
        CannonPatience = CannonMaxPatience;
        cannonscript = this;
        Ammo = 5;
        transform.position = new Vector2(0, 5.6f);
        CannonXccel = 0.2f;
        IsCannonMoving = false; 
    }

    // Update is called once per frame
    void Update()
    {
        CannonCooldown += Time.deltaTime;
        if(FireRate > 500)
        {
            FireRate = (int)System.Math.Ceiling(InitialFireRate - (PlayerController.playercontroller.TimeAlive * 100)); 
        }
        else
        {
            FireRate = 500;
        }
        if (PlayerController.playercontroller.TimeAlive < 1)
        {
            FireRate = 600;
        }
        CannonX = transform.position.x;
        CannonProximity = CannonX - PlayerController.playercontroller.PlayerPosition.x;
        if(CannonProximity < 0)
        {
            CannonProximity = CannonProximity - (CannonProximity * 2);
        }
        CannonPatience -= Time.deltaTime;
        if(CannonX < PlayerController.playercontroller.PlayerPosition.x && CannonProximity > 0.1f)
        {
            Main.main.Input2 = "right";
            
           
        }
        if (CannonX > PlayerController.playercontroller.PlayerPosition.x && CannonProximity > 0.1f)
        {
            Main.main.Input2 = "left";
            

        }
        if(CannonProximity < 0.1f)
        {
            CannonXccel = 0.2f;
        }
        
        

        
    }
}
