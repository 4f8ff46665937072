using UnityEngine;
using TMPro;

/// <summary>
/// One component serves all three counters; the tag on the text object selects which value is
/// shown.
/// </summary>
public class ShowScore : MonoBehaviour
{
    public TextMeshProUGUI Output;
    private string BaseString = "";
    private string Score = "";
    private int Type;

    // Start is called before the first frame update
    void Start()
    {
        // Any tag other than H or A falls through to the enemy counter.
        if (Output.transform.tag == "H")
        {
            BaseString = "Health: ";
            Type = 0;
        }
        else if (Output.transform.tag == "A")
        {
            BaseString = "Ammo: ";
            Type = 1;
        }
        else
        {
            BaseString = "Enemies: ";
            Type = 2;
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (Type)
        {
            case 0:
                Score = GameManager.PlayerHealth.ToString();
                break;
            case 1:
                Score = GameManager.PlayerAmmo.ToString();
                break;
            default:
                // GameManager's count, which level and tutorial kills both lower.
                Score = GameManager.EnemiesLeft.ToString();
                break;
        }
        Output.SetText(BaseString + Score);
    }
}
