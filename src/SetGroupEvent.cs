/*
 * Carries a group's package name and its combined DLC list from GroupButton to GroupDownloader.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using lib;

public class SetGroupEvent : CustomEvent 
{
	public string packageName;
	public List<DLC> DLCList = new List<DLC>();
}
