using UnityEngine;
using DG.Tweening;

public class FadeMusic : MonoBehaviour
{
    public AudioSource Source;
    public float Duration;

    // Start is called before the first frame update
    void Start()
    {
        if(Source == null)
        {
            // Falls back to an AudioSource on the same object when none is assigned in the
            // inspector.
            Source = GetComponent<AudioSource>();
        }

        // Ramps volume to 1, so the source should start at volume 0.
        Source.DOFade(1, Duration);
    }
}
