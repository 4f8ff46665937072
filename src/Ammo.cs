using UnityEngine;

public class Ammo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Each spawned pickup lives 20 seconds; expiring frees its slot in the global ammo count
        // so the manager can spawn another.
        Invoke("Expired", 20f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Expired()
    {
        GameManager.AmmoLeft--;
        Destroy(gameObject);
    }
}
