/*
 * Quits the running application when ExitGame is called.
 */
using UnityEngine;

public class ExitClick : MonoBehaviour
{
    public void ExitGame() 
    {
        Application.Quit();
    }
}
