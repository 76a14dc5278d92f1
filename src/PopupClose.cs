/*
 * Clicking this object destroys the assigned popup GameObject, if one is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PopupClose : MonoBehaviour, IPointerClickHandler
{
    public GameObject popup;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (popup != null)
            Destroy(popup);
    }
}
