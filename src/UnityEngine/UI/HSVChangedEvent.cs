/*
 * UnityEvent passing three float arguments to each listener when invoked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class HSVChangedEvent : UnityEvent<float, float, float> { }
}
