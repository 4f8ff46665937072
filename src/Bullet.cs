/*
 * Moves a fired projectile along one axis at a fixed speed and destroys it on its first trigger
 * contact, passing a hit to an enemy. The code that creates it must call SetDirection, and Update
 * reapplies the chosen velocity every frame.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public Rigidbody2D rbBullet;
    private float ShootSpeed = 3f;

    private float xVelocity;
    private float yVelocity;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        rbBullet.velocity = new Vector2(xVelocity, yVelocity);
    }

    public void SetDirection(int Direction)
    {
        xVelocity = 0; yVelocity = 0;
        // Codes match Player's: 0 left, 1 up, 2 right, and anything else down.
        switch (Direction)
        {
            case 0:
                xVelocity = -ShootSpeed;
                break;
            case 1:
                yVelocity = ShootSpeed;
                break;
            case 2:
                xVelocity = ShootSpeed;
                break;
            default:
                yVelocity = -ShootSpeed;
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Enemy")
        {
            // The tutorial's enemy carries EnemyTut, a level's Enemy.
            collision.transform.GetComponent<Enemy>()?.Hit();
            collision.transform.GetComponent<EnemyTut>()?.Hit();
        }
        // Runs after any trigger contact, not only with enemies.
        Destroy(gameObject);
    }
}
