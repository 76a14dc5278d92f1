/*
 * On click, launches the executable named by pathToExe, joined with a backslash to MainSettings'
 * default path.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Diagnostics;

public class OpenGame : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private string pathToExe; 

    public void OnPointerClick(PointerEventData eventData) {
        Process.Start(MainSettings.Instance.DEFAULT_PATH + @"\" + pathToExe);
    }
}
