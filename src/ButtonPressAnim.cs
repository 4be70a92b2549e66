/*
 * Shrinks a UI element to a fixed scale while it is pressed, plays the menu click sound, and
 * restores its starting scale on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonPressAnim : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private RectTransform rt;
    public float minSize = 0.9f;
    public float normSize = 1f;

    private void Awake()
    {
        rt = GetComponent<RectTransform>();
        // This overwrites the inspector value, and the x scale read here is reused on all three
        // axes.
        normSize = rt.localScale.x;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        rt.localScale = new Vector3(normSize, normSize, normSize);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        SoundController.GetInstance().PlaySingle(SoundController.SingleType.MENU_CLICK);
        rt.localScale = new Vector3(minSize, minSize, minSize);
    }
}
