using UnityEngine;
using UnityEngine.EventSystems;
using AddWords;

public class VocabularyFavouriteClick : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        // The favourite flag is kept per word row, the parent of this object.
        AddWordsVars.ChangeVocabularyFavouriteValue(transform.parent.gameObject);
    }
}
