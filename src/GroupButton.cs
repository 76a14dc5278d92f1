using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Opens one group of lesson buttons. It records itself as the static active group and shows the
/// align panel. It gathers every button's DLC files into one SetGroupEvent and pops its buttons in
/// with staggered scale tweens. At Start, the group whose groupID matches activeGroup opens itself.
/// </summary>
public class GroupButton : MonoBehaviour, IPointerClickHandler {

	public int groupID;
	
	[Space, Range(0, 1)] 
	public float speed;
	public bool autoOpening;
	public GameObject alignPanel;
	
	public List<GameObject> buttonList = new List<GameObject>();
	
	/// <summary>
	/// Static, so the last opened group is the one reopened when the scene starts again.
	/// </summary>
	public static int activeGroup = 1;
	private SetGroupEvent setGroupEvent = new SetGroupEvent();
	
	void Start() 
	{
		if (groupID == activeGroup)
		{
			openGroup();
		}
	}

	void openGroup()
	{
		activeGroup = groupID;
		
		alignPanel.SetActive(true);
		setDownloadGroup();

		// Tweens start only when none are running, so opening during a running tween skips hiding
		// and re-showing the panel's children.
		if (iTween.Count() == 0)
		{
			foreach (Transform c in alignPanel.transform)
			{
				c.gameObject.SetActive(false);
			}
			
			buttonList.ForEach(showButtons);
		}
	}

	void setDownloadGroup()
	{
		setGroupEvent.packageName = transform.GetChild(0).GetComponent<Text>().text;
		setGroupEvent.DLCList.Clear();
		
		buttonList.ForEach(getDLC);
	}

	void getDLC(GameObject button)
	{
		foreach (DLC dlc in button.GetComponent<LessonDownloader>().files)
		{
			setGroupEvent.DLCList.Add(dlc);
		}

		// Dispatched once per button with the list so far; listeners see the full list only after
		// the last button.
		EventManager.Instance.Dispatch(setGroupEvent);
	}
	
	public void OnPointerClick (PointerEventData eventData)
	{
		if (GetComponent<Button>().interactable)
		{
			EventManager.Instance.Dispatch(new SoundClipEvent());
			openGroup();
		}
	}

	void showButtons(GameObject button)
	{
		button.SetActive(true);
		// The delay is index times speed; with speed 0.1 the third button starts growing from zero
		// at 0.2 seconds.
		iTween.ScaleFrom (button, iTween.Hash ("scale", new Vector3(0,0,0), "time", .2, "delay", buttonList.IndexOf(button) * speed));
	}
	
	void OnDestroy()
	{
		iTween.Stop();
	}
}
