using UnityEngine;
using UnityEngine.SceneManagement;

public class Lvl1Start : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Resets every shared counter before loading, since static values survive scene changes.
    /// </summary>
    public void Lvl1Click()
    {
        GameManager.PlayerHealth = 5;
        GameManager.PlayerAmmo = 0;
        GameManager.EnemiesLeft = 15;
        GameManager.AmmoLeft = 0;
        GameManager.CurrentEnemies = 0;
        SceneManager.LoadScene("Level1");  
    }
}
