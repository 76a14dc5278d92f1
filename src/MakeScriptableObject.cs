/*
 * Declares an empty plain class with no members.
 */
using UnityEngine;


public class MakeScriptableObject
{
    
}
