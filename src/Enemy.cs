/*
 * Drives a level enemy that wanders by picking a random axis direction every third of a second,
 * keeps its heading for two seconds after touching the player, and dies after three hits. On death
 * it lowers GameManager's total and live enemy counts, which lets GameManager's spawner place a
 * replacement while kills remain.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Rigidbody2D rbEnemy;
    private int Health;
    private float MoveSpeed = 1.5f;
    private float xVelocity;
    private float yVelocity;
    private int Direction;

    

    // Start is called before the first frame update
    void Start()
    {
        // Each Hit takes one, so three bullets kill it.
        Health = 3;
        Invoke("Move", 0.33f);
    }

    // Update is called once per frame
    void Update()
    {
        rbEnemy.velocity = new Vector2(xVelocity, yVelocity);
    }

    private void Move()
    {
        for(bool isBlocked = false; !isBlocked; isBlocked = true)
        {
            float tempXVel = 0; float tempYVel = 0;
            // The integer overload excludes the upper bound, giving 0 to 3, and 3 falls to the
            // default case and moves down.
            Direction = Random.Range(0, 4);
            switch (Direction)
            {
                case 0:
                    RaycastHit2D left = Physics2D.Raycast(transform.position, Vector2.left);
                    Vector3 LeftMove = left.collider.transform.position;

                    tempXVel = -MoveSpeed;
                    break;
                case 1:
                    RaycastHit2D up = Physics2D.Raycast(transform.position, Vector2.up);
                    Vector3 UpMove = up.collider.transform.position;

                    tempYVel = MoveSpeed;
                    break;
                case 2:
                    RaycastHit2D right = Physics2D.Raycast(transform.position, Vector2.right);
                    Vector3 RightMove = right.collider.transform.position;

                    tempXVel = MoveSpeed;
                    break;
                default:
                    RaycastHit2D down = Physics2D.Raycast(transform.position, Vector2.down);
                    Vector3 DownMove = down.collider.transform.position;

                    tempYVel = -MoveSpeed;
                    break;
            }
            xVelocity = tempXVel;
            yVelocity = tempYVel;

        }
        // Move reschedules itself, so a new direction is chosen every 0.33 seconds until the
        // pending call is cancelled.
        Invoke("Move", 0.33f);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.tag == "Player")
        {
            // Dropping the pending Move keeps the current velocity, which Update keeps reapplying,
            // until wandering resumes two seconds later.
            CancelInvoke();
            Invoke("Move", 2f);
        }
    }

    public void Hit()
    {
        Health--;
        if(Health <= 0)
        {
            // EnemiesLeft ends the level at zero, and CurrentEnemies frees a slot for
            // GameManager's spawner.
            GameManager.EnemiesLeft--;
            GameManager.CurrentEnemies--;
            Destroy(gameObject);
        }

    }

}
