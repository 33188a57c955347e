using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;

public class MoveUpAndFade : MonoBehaviour
{
    public float Delay;

    // Start is called before the first frame update
    void Start()
    {
        // From(false) moves it up 1 unit from below into place after Delay.
        transform.DOMove(transform.position - new Vector3(0, 1, 0), 1).From(false).SetDelay(Delay);
       
        // Needs a CanvasGroup; the group fades in from transparent together with the rise.
        GetComponent<CanvasGroup>().DOFade(0f, 1).From(false).SetDelay(Delay);
    }
}
