/*
 * Marks a multiple-choice panel as correct or not through a settable flag.
 */
using UnityEngine;
using DentedPixel;
using UnityEngine.UI;

public class McPanel : MonoBehaviour
{
    public bool isCorrect { get; set; }
}
