/*
 * Runs a level: it gathers the level tilemap's empty cells as spawn points, places ammo and
 * enemies on random empty cells once a second up to set limits, and loads the Menu scene with a
 * win or loss message when the shared counters allow it. Its static counters are changed by the
 * player, enemies, ammo and score display and outlive the scene, so the level-start buttons reset
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static int PlayerHealth = 5;
    public static int PlayerAmmo = 0;
    public static int EnemiesLeft = 0;
    public static int AmmoLeft = 0;
    public static int CurrentEnemies = 0;

    public Transform Ammo;
    public Transform Enemy;
    public Tilemap LevelMap;
    
    public static string Outcome = "";

    private List<Vector3> OpenTiles;
    private int MaxAmmo;
    private int MaxEnemies;

    // Start is called before the first frame update
    void Start()
    {
       
        MaxAmmo = 15;
        // Enemies to kill in this level, while MaxEnemies caps how many are alive at once.
        EnemiesLeft = 15;
        MaxEnemies = 5;
        CurrentEnemies = 0;
        OpenTiles = new List<Vector3>();

        for (int i = LevelMap.cellBounds.xMin; i < LevelMap.cellBounds.xMax; i++)
        {
            for(int j = LevelMap.cellBounds.yMin; j < LevelMap.cellBounds.yMax; j++)
            {
                Vector3Int position = new Vector3Int(i, j, (int)LevelMap.transform.position.y);
                Vector3 worldPosition = LevelMap.CellToWorld(position);

                // Cells with no tile count as open floor, and spawning needs at least one.
                if (!LevelMap.HasTile(position))
                    OpenTiles.Add(worldPosition);

            }
           
        }

        InvokeRepeating("RepeatSpawn", 0f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        // A counter at or below zero ends the level, even one that stepped past zero in one
        // physics step.
        if (EnemiesLeft <= 0)
        {
            Outcome = "You win";
            SceneManager.LoadScene("Menu");
        }

        if(PlayerHealth <= 0)
        {
            // If both counters reach zero in the same frame, this later assignment leaves "You
            // lose".
            Outcome = "You lose";
            SceneManager.LoadScene("Menu");
        }
    }

    private void RepeatSpawn()
    {
        if(AmmoLeft < MaxAmmo)
        {
            Vector3 tile = OpenTiles[Random.Range(0, OpenTiles.Count)];
            // Shifts the spawn 0.25 units right and up from the cell's world origin.
            Vector3 temp = new Vector3(tile.x + 0.25f, tile.y + 0.25f, 0);
            Instantiate(Ammo, temp, Quaternion.identity);
            AmmoLeft++;
        }
        // The second bound keeps live enemies within the kills still needed: with EnemiesLeft 3
        // and CurrentEnemies 3, nothing spawns.
        if(CurrentEnemies < MaxEnemies && CurrentEnemies < EnemiesLeft)
        {
            Vector3 tile = OpenTiles[Random.Range(0, OpenTiles.Count)];
            Vector3 temp = new Vector3(tile.x + 0.25f, tile.y + 0.25f, 0);
            Instantiate(Enemy, temp, Quaternion.identity);
            CurrentEnemies++;
        }
    }

    
}
