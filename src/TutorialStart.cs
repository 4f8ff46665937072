using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialStart : MonoBehaviour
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
    /// Resets the level counters too, because the player and display in the tutorial read
    /// GameManager's statics.
    /// </summary>
    public void TutClick()
    {
        GameManager.PlayerHealth = 5;
        GameManager.PlayerAmmo = 0;
        GameManager.EnemiesLeft = 15;
        GameManager.AmmoLeft = 0;
        GameManager.CurrentEnemies = 0;
        SceneManager.LoadScene("Tutorial");
    }
}
