/*
 * An empty MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;
using lib;

public class CorrectKnob : MonoBehaviour
{
}
