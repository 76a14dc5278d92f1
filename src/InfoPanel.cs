using System.Collections;
using System.Collections.Generic;
using lib;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Shows and hides an info bubble through the animator's first parameter and hides it automatically
/// after four seconds. When a SceneData exists, it shows the activity's name. On the first visit it
/// opens the bubble once and records this in infoShow.
/// </summary>
public class InfoPanel : MonoBehaviour, IPointerClickHandler
{
	public SceneData SD { get; set; }		
	public AudioClip clickSound;

	private Animator animator;
	private string paramName;
	private bool isRevealed;

	private int autoHideTime = 4;
	
	public void OnPointerClick(PointerEventData eventData)
	{
		EventManager.Instance.Dispatch(new SoundClipEvent {audioClip = clickSound});
		ToggleInfoBubble();
	}

	void Start()
	{
		if (FindObjectOfType(typeof(SceneData)))
		{
			SD = (SceneData)FindObjectOfType(typeof(SceneData));
			transform.GetChild(1).GetChild(0).GetComponent<Text>().text = SD.activityData.name;
		}
		
		
		animator = GetComponent<Animator>();
		// Assumes the bubble's bool is the animator's first parameter.
		paramName = animator.parameters[0].name;
		animator.SetBool(paramName, false);

		if (SD && !SD.activityData.infoShow)
		{
			ToggleInfoBubble();
			SD.activityData.infoShow = true;
		}
	}

	void ToggleInfoBubble()
	{
		animator.SetBool(paramName, !animator.GetBool(paramName));
		
		if (animator.GetBool(paramName))
		{
			StartCoroutine(AutoHide());
		}
		else
		{
			// Stops the pending auto-hide; otherwise it could close a reopened bubble before that
			// bubble's own four seconds pass.
			StopAllCoroutines();
		}
	}

	IEnumerator AutoHide()
	{
		yield return new WaitForSeconds(autoHideTime);
		animator.SetBool(paramName, false);
	}
}
