using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Keeps this object alive across scene loads; other scenes look it up by the name "Audio".
        DontDestroyOnLoad(gameObject);
    }
}
