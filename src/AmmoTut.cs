using UnityEngine;

/// <summary>
/// Has no behaviour of its own; only the prefab it sits on distinguishes tutorial ammo.
/// </summary>
public class AmmoTut : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
