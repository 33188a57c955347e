/*
 * Slides the object in from three units right of its position, over Duration after Delay.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ComeRightLeft : MonoBehaviour
{
    public float Duration;
    public float Delay;

    private void Start()
    {
        transform.DOMove(transform.position + new Vector3(3f, 0, 0), Duration).From().SetDelay(Delay);
    }
}
