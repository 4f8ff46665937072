using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.SceneManagement;

/// <summary>
/// Tutorial controller; its rules run on GameManager's counters, which the player, the tutorial
/// enemy and the on-screen counters share.
/// </summary>
public class GameManagerTut : MonoBehaviour
{
    private int PlayerHealth = 5;
    private int PlayerAmmo;
    public static int EnemiesLeft;
    private int AmmoLeft;
    public static int CurrentEnemies;

    public Transform Ammo;
    public Tilemap LevelMap;

    private List<Vector3> OpenTiles;
    private int MaxAmmo;


    // Start is called before the first frame update
    void Start()
    {
        MaxAmmo = 15;
        // A single enemy must be defeated to win the tutorial.
        GameManager.EnemiesLeft = 1;
        GameManager.CurrentEnemies = 0;
        OpenTiles = new List<Vector3>();

        for (int i = LevelMap.cellBounds.xMin; i < LevelMap.cellBounds.xMax; i++)
        {
            for (int j = LevelMap.cellBounds.yMin; j < LevelMap.cellBounds.yMax; j++)
            {
                Vector3Int position = new Vector3Int(i, j, (int)LevelMap.transform.position.y);
                Vector3 worldPosition = LevelMap.CellToWorld(position);

                if (!LevelMap.HasTile(position))
                    OpenTiles.Add(worldPosition);

            }
                
        }

        InvokeRepeating("RepeatSpawn", 0f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        // EnemyTut decrements this counter; reaching zero sends the player back to the menu with a
        // win.
        if (GameManager.EnemiesLeft <= 0)
        {
            GameManager.Outcome = "You win";
            SceneManager.LoadScene("Menu");
        }

        // The player loses health on each new contact with the enemy.
        if(GameManager.PlayerHealth <= 0)
        {
            GameManager.Outcome = "You lose";
            SceneManager.LoadScene("Menu");
        }
    }

    private void RepeatSpawn()
    {
        // Pickups lower this count and tutorial ammo never expires, so at most 15 lie on the map at
        // once.
        if(GameManager.AmmoLeft < MaxAmmo)
        {
            Vector3 tile = OpenTiles[Random.Range(0, OpenTiles.Count)];
            Vector3 temp = new Vector3(tile.x + 0.25f, tile.y + 0.25f, 0);
            Instantiate(Ammo, temp, Quaternion.identity);
            GameManager.AmmoLeft++;
        }
    }
}
