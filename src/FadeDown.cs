using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class FadeDown : MonoBehaviour
{
    public Image Target;
    public float Duration;
    public float Delay;

    // Start is called before the first frame update
    void Start()
    {
        // Fades the image to transparent after Delay; it should start visible.
        Target.DOFade(0, Duration).SetDelay(Delay);
    }
}
