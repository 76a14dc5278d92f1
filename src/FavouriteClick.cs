/*
 * Clicking the star toggles favourite on the word object that is the star's parent.
 */
using lib;
using lib.MenuSwitch;
using UnityEngine;
using UnityEngine.EventSystems;

public class FavouriteClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        AddWordsWordList.AddWordsWordListVars.ChangeFavouriteValue(transform.parent.gameObject);
    }
}
