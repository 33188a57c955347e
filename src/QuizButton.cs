/*
 * Forwards a pointer press on this object to Quiz.Instance.ProcessHit with its button type and
 * slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(BoxCollider))]
public class QuizButton : MonoBehaviour, IPointerDownHandler {
    public ButtonType type;
    public int Pos;

    public Vector3 ogScale;

    public void OnPointerDown(PointerEventData eventData)
    {
        Quiz.Instance.ProcessHit(type, Pos);
    }
}
