using UnityEngine;
using UnityEngine.EventSystems;
using AddWords;

public class VocabularyFavouriteClick : MonoBehaviour, IPointerClickHandler
{
    private void Start()
    {
        // Finding the opened list shows the saved favourites on its stars.
        AddWordsVars.FindWordList();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The favourite flag is kept per word row, the parent of this object.
        AddWordsVars.ChangeVocabularyFavouriteValue(transform.parent.gameObject);
    }
}
