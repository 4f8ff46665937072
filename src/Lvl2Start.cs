using UnityEngine;
using UnityEngine.SceneManagement;

public class Lvl2Start : MonoBehaviour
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
    /// Uses the same reset as level 1 so each run starts fresh.
    /// </summary>
    public void Lvl2Click()
    {
        GameManager.PlayerHealth = 5;
        GameManager.PlayerAmmo = 0;
        GameManager.EnemiesLeft = 15;
        GameManager.AmmoLeft = 0;
        GameManager.CurrentEnemies = 0;
        SceneManager.LoadScene("Level2");
    }
}
