/*
 * Holds grey and coloured sprites for a gem, with no behaviour.
 */
using UnityEngine;

public class Gem : MonoBehaviour
{
    public Sprite greyGem;
    public Sprite colorGem;
}
