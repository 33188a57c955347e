using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FadeUp : MonoBehaviour
{
    public Image Target;
    public float Duration;
    public float Delay;

    // Start is called before the first frame update
    void Start()
    {
        // Fades the image to opaque after Delay; it should start transparent.
        Target.DOFade(1, Duration).SetDelay(Delay);
    }
}
