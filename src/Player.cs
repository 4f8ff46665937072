/*
 * Moves the player from the arrow keys, one direction at a time, and turns the sprite to match. It
 * keeps the last direction moved as the facing, so Space fires a bullet that way when ammo is
 * held, then throws the player 2.5 units back, kept inside fixed bounds. Ammo pickups and enemy
 * contacts change the shared GameManager counters.
 */
using UnityEngine;


public class Player : MonoBehaviour
{
    public Rigidbody2D rbPlayer;

    public GameObject Bullet;
    private float MoveSpeed = 1.5f;
    private float BulletSpawn = 0.7f;

    private int Direction;
    private float xPos;
    private float yPos;

    private float xVelocity;
    private float yVelocity;
    private float PlayerRotation;

    private int FacingDirection;
    // Start is called before the first frame update

    void Start()
    {
        // Starts at a fixed spot, standing still and facing down (3).
        transform.position = new Vector3(-8.05f, 0, 0);
        Direction = -1;
        FacingDirection = 3;
        PlayerRotation = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
        // Checks run in order, so with Left and Up both held, Left wins.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            Direction = 0; //Left
        }
        else if (Input.GetKey(KeyCode.UpArrow))
        {
            Direction = 1; //Up
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            Direction = 2; //Right
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            Direction = 3; //Down
        }
        else
        {
            Direction = -1; //Not moving
        }

        // When no key is held the facing is kept, so shooting while standing still fires in the
        // last direction moved.
        if(Direction != -1)
        {
            FacingDirection = Direction;
        }

        // GetKeyDown fires once per press, and ammo is checked before the decrement, so the count
        // never goes below zero.
        if (Input.GetKeyDown(KeyCode.Space) && GameManager.PlayerAmmo > 0)
        {
            GameManager.PlayerAmmo--;

            Shoot(FacingDirection);
        }

        MovePlayer(Direction);
        
    }

    /// <summary>
    /// Places the bullet 0.7 units ahead in the shot direction, for example at x 0.7 when facing
    /// right from x 0, and then moves the player the opposite way as recoil.
    /// </summary>
    private void Shoot(int ShootDir)
    {
        xPos = transform.position.x;
        yPos = transform.position.y;

        switch (ShootDir)
        {
            case 0:
                xPos -= BulletSpawn;
                break;
            case 1:
                yPos += BulletSpawn;
                break;
            case 2:
                xPos += BulletSpawn;
                break;
            default:
                yPos -= BulletSpawn;
                break;
        }

        Instantiate(Bullet, new Vector3(xPos, yPos, 0), Quaternion.identity).GetComponent<Bullet>().SetDirection(ShootDir);

        xPos = transform.position.x;
        yPos = transform.position.y;

        // Recoil runs opposite to the shot: a shot to the right from x 0 moves the player to x
        // -2.5.
        switch (ShootDir)
        {
            case 0:
                xPos += 2.5f;
                break;
            case 1:
                yPos -= 2.5f;
                break;
            case 2:
                xPos -= 2.5f;
                break;
            default:
                yPos += 2.5f;
                break;
        }

        // Clamping keeps the recoil inside the play area: at x -7, a shot to the right gives -9.5,
        // which becomes -8.25.
        transform.position = new Vector3(Mathf.Clamp(xPos, -8.25f, 8.25f), Mathf.Clamp(yPos, -4.25f, 4.25f), 0);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Ammo")
        {
            GameManager.PlayerAmmo++;
            // Lowering AmmoLeft lets GameManager's spawner place a replacement pickup.
            GameManager.AmmoLeft--;
            Destroy(collision.gameObject);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.tag == "Enemy")
        {
            // The player loses one point of health on each new contact, while staying in contact
            // costs nothing more.
            GameManager.PlayerHealth--;
        }
    }

    private void MovePlayer(int CurrentDirection)
    {
        // Direction -1 matches no case, so the velocity stays zero and PlayerRotation keeps its
        // last value, leaving the sprite turned the same way.
        xVelocity = 0; yVelocity = 0;
        
        switch(CurrentDirection)
        {
            case 0:
                PlayerRotation = -90;
                xVelocity = -MoveSpeed;
                break;
            case 1:
                PlayerRotation = 180;
                yVelocity = MoveSpeed;
                break;
            case 2:
                PlayerRotation = 90;
                xVelocity = MoveSpeed;
                break;
            case 3:
                PlayerRotation = 0;
                yVelocity = -MoveSpeed;
                break;
        }

        transform.rotation = Quaternion.Euler(new Vector3(0, 0, PlayerRotation));

        rbPlayer.velocity = new Vector2(xVelocity, yVelocity);
        
    }
}
