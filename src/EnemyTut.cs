using UnityEngine;

/// <summary>
/// Tutorial enemy that patrols back and forth horizontally, reversing every 5 seconds.
/// </summary>
public class EnemyTut : MonoBehaviour
{
    public Rigidbody2D rbEnemy;
    private int Health;
    private float MoveSpeed = 1.5f;
    private float xVelocity;
    private float yVelocity;

    // Start is called before the first frame update
    void Start()
    {
        Health = 3;
        // Starts moving right; Move only flips the sign, so vertical speed stays 0.
        xVelocity = MoveSpeed;
        Invoke("Move", 5f);
    }

    // Update is called once per frame
    void Update()
    {
        rbEnemy.velocity = new Vector2(xVelocity, yVelocity);
    }

    private void Move()
    {
        xVelocity *= -1;
        Invoke("Move", 5f);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            // Touching the player restarts the reversal timer with a 2 second delay.
            CancelInvoke();
            Invoke("Move", 2f);
        }
    }

    public void Hit()
    {
        Health--;
        if (Health <= 0)
        {
            // Reports to GameManager's counters, which the tutorial manager and the display read.
            GameManager.EnemiesLeft--;
            GameManager.CurrentEnemies--;
            Destroy(gameObject);
        }

    }
}
