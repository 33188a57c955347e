using UnityEngine;

public class MainScreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Returning to the main screen wipes the words rolled in the last session.
        LearningManager.RolledNumbers.Clear();
    }
}
