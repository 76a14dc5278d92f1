/*
 * Holds one word row's UI references and data; spellingTrapIndexes are 1-based letter positions in
 * wordEnglish, stored as strings and parsed where used.
 */
using UnityEngine;
using UnityEngine.UI;

public class WordContainer : MonoBehaviour
{
    public Button GreekFlag;
    public Button exampleBtn;
    public Text wordNumber;
    public Text wordEnglish;
    public Text wordGreek;
    public string exampleText;
    public Image highlight;
    public AudioClip audioClip;
    public Image favourite;
    public bool isFavourite;
    public string[] spellingTrapIndexes;
}
