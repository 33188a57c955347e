using UnityEngine;
using DG.Tweening;

public class ScaleUp : MonoBehaviour
{
    public float Duration;
    public float Delay;

    // Start is called before the first frame update
    void Start()
    {
        // Grows from zero scale up to the object's placed scale after Delay.
        transform.DOScale(Vector3.zero, Duration).From().SetDelay(Delay);
    }
}
