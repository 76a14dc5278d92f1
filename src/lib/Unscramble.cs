/*
 * Runs a sentence-unscrambling activity. Each entry of Data.listOfSentences is split on "|" into a
 * sentence object. Word children hold the pieces, and one non-Word child, kept last, holds the
 * final piece. The words are shuffled by sibling order for the player to reorder. A check compares
 * the joined child texts with stringText and locks solved sentences. It also rebuilds Save with
 * one entry per sentence in ActivityObjects order; Start reads this back and OnDestroy writes it
 * when saving is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace lib {
public class Unscramble : MainManager {
	[HideInInspector]
	public int wordSpaceH;
	public UnscrambleSave Save = new UnscrambleSave();
	public GameObject sentencePrefab;
	public GameObject wordPrefab;
	public GameObject mainContainer;
	public UnscrambleData Data;
	public SceneData SD;
	public GameObject extraPanel;
	public override void Start () {	
		SD = (SceneData) FindObjectOfType(typeof(SceneData));
		activityData = SD.activityData;
		Data = (UnscrambleData) FindObjectOfType(typeof(UnscrambleData));
		SaveLoadManager.Instance.Load<UnscrambleSave>(SD.lessonID+SD.sceneID, Save);
		// The prefab's word padding is kept so ResetSentences can restore it after DisableObjects
		// sets it to 7.
		wordSpaceH = wordPrefab.GetComponent<HorizontalLayoutGroup>().padding.right;
		base.Start();
		CreateSentences();
		LoadActivity();
		FindObjectOfType<SwitchPanel>().Init(ActivityObjects);
		Shuffle();

		if(extraPanel != null && Data.extraSentences.Count == 0)
			extraPanel.SetActive(false);

		if(activityData.isChecked){
			EventManager.Instance.Dispatch(new ColorKnobEvent());
		}
	}

	public override void OnSwitch(SwitchEvent e) {
		base.OnSwitch(e);
		// Shows the extra sentence at the index of the active object, so ActivityObjects needs at
		// least as many entries as extraSentences.
		for(int i = 0; i < Data.extraSentences.Count; i++) {
			if(ActivityObjects[i].activeSelf)
				extraPanel.transform.GetChild(0).GetComponent<Text>().text = Data.extraSentences[i];
		}
	}


	public virtual void CreateSentences() {
		foreach(string text in Data.listOfSentences) {
			GameObject sentence = Instantiate(sentencePrefab);
			List<string> sentenceString = new List<string>(text.Split(new string[]{"|"}, System.StringSplitOptions.None));
			bool firstWord = true;
			foreach(string word in sentenceString){
				// Every piece but the last becomes a Word. Example: "The|cat|sat|." gives the
				// Words "the", "cat" and "sat", writes "." into the prefab's first child, and sets
				// stringText to "Thecatsat.".
				if(word != sentenceString[sentenceString.Count-1]){
					GameObject childWord = Instantiate(wordPrefab);
					childWord.transform.GetChild(0).GetComponent<Text>().text = word;
					// Lowercases the first word, not a later repeat of it, unless the sentence index is
					// in nonCapitalized; UppercaseFirst restores it on a correct check.
					if(!Data.nonCapitalized.Contains(Data.listOfSentences.IndexOf(text)) && firstWord){
						childWord.transform.GetChild(0).GetComponent<Text>().text = childWord.transform.GetChild(0).GetComponent<Text>().text.LowercaseFirst();
					}
					firstWord = false;
					childWord.transform.SetParent(sentence.transform, false);
					continue;
				}
				sentence.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = word;	
			}
			foreach(string word in sentenceString){
				sentence.GetComponent<Sentence>().stringText += word;
			}		
			sentence.transform.SetParent(mainContainer.transform, false);
			ActivityObjects.Add(sentence);
		}
		// The ending child, index 0 when created, is moved after the words. The layout is then
		// rebuilt at once so positions are current.
		foreach(GameObject stanza in ActivityObjects) {
			foreach(Transform child in stanza.transform){
				if(!child.GetComponent<Word>())
					child.SetSiblingIndex(stanza.transform.childCount-1);
			}
			LayoutRebuilder.ForceRebuildLayoutImmediate(stanza.GetComponent<RectTransform>());
		}
	}

	public void LoadActivity() {
		if (Save.sentences.Count != 0) {
			ActivityObjects.ForEach (LoadSentencesSave);
		}

		ActivityObjects.ForEach (DisableObjects);
	}

	public virtual void LoadSentencesSave(GameObject obj) {
		// Only isCorrect is restored. A solved sentence still shows its creation order, which is
		// the right order, because Shuffle skips solved sentences.
		obj.GetComponent<Sentence> ().isCorrect = Save.sentences [ActivityObjects.IndexOf (obj)].isCorrect;
		if (obj.GetComponent<Sentence> ().isCorrect == true) {
			obj.AddComponent<CorrectKnob> ();
		}
	}

	public override void OnCheck (CheckEvent e)
	{	
		// Solved sentences still match, so the score counts every solved sentence, not just the
		// new ones.
		activityData.score = 0;
		ActivityObjects.ForEach (CheckIfCorrect);
		ActivityObjects.ForEach (DisableObjects);
		Save.sentences.Clear ();
		ActivityObjects.ForEach (SaveSentences);
	}

	public virtual void SaveSentences(GameObject obj) {
		SentenceSave sentence = new SentenceSave ();
		sentence.stringText = obj.GetComponent<Sentence> ().stringText;
		sentence.isCorrect = obj.GetComponent<Sentence> ().isCorrect;
		Save.sentences.Add (sentence);
	}

	public virtual void DisableObjects(GameObject obj) {
		if(obj.GetComponent<Sentence> ().isCorrect == true){
			obj.GetComponent<HorizontalLayoutGroup> ().spacing = 0;
			foreach(Transform child in obj.transform) {
				if(child.gameObject.GetComponent<Word>() != null){
					child.gameObject.GetComponent<Word>().enabled = false;
					child.gameObject.SetAlpha(0);		
				}
				child.gameObject.GetComponent<HorizontalLayoutGroup>().padding.right = 7;
				child.gameObject.GetComponent<HorizontalLayoutGroup>().padding.left = 7;
				// The last child, the ending, gets a negative left padding that closes the gap
				// before it.
				if(child.transform.GetSiblingIndex() == obj.transform.childCount-1){
					child.gameObject.GetComponent<HorizontalLayoutGroup>().padding.left = -5;
				}

			}
			obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text.UppercaseFirst();
			}
			else {
				// This lock is applied on load and after each check; ResetSentences leaves it in
				// place.
				if(Data.staticFirst.Contains(ActivityObjects.IndexOf(obj))){
					obj.transform.GetChild(0).gameObject.GetComponent<Word>().enabled = false;
					obj.transform.GetChild(0).gameObject.SetAlpha(0);
				}
			}
		LayoutRebuilder.ForceRebuildLayoutImmediate(obj.GetComponent<RectTransform>());
	}

	public virtual void CheckIfCorrect(GameObject obj) {
		string tempString = "";
		foreach(Transform child in obj.transform) {
			tempString += child.GetChild(0).GetComponent<Text>().text;
			// The upper-cased form is accepted because the first word was lowercased at creation.
			// Example: stringText "Thecatsat." matches when the children join to "thecatsat.".
			if(obj.GetComponent<Sentence>().stringText == tempString || obj.GetComponent<Sentence>().stringText == tempString.UppercaseFirst()){
				obj.GetComponent<Sentence>().isCorrect = true;
				obj.AddComponent<CorrectKnob>();
				activityData.score++;
			}
		}
	}

	public override void OnRestart (RestartEvent e){
		// Sentences are reset before shuffling, since Shuffle skips any sentence still flagged
		// correct.
		ActivityObjects.ForEach(ResetSentences);
		Shuffle();
		Save.sentences.Clear();
		ActivityObjects.ForEach (SaveSentences);
	}

	public virtual void ResetSentences(GameObject obj) {
		List<string> sentenceString = new List<string>(Data.listOfSentences[ActivityObjects.IndexOf(obj)].Split(new string[]{"|"}, System.StringSplitOptions.None));
		// The capitalised first word is matched against the first original piece and lowercased
		// again.
		if(!Data.nonCapitalized.Contains(ActivityObjects.IndexOf(obj)) && obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text == sentenceString[0]){
			obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = obj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text.LowercaseFirst();
		}
		obj.GetComponent<HorizontalLayoutGroup>().spacing = 7;
		obj.GetComponent<Sentence>().isCorrect = false;
		foreach(Transform child in obj.transform) {
			if(child.gameObject.GetComponent<Word>() != null) {
				// In staticFirst sentences the first word, never moved from index 0, stays locked and
				// hidden.
				if(!(Data.staticFirst.Contains(ActivityObjects.IndexOf(obj)) && child.GetSiblingIndex() == 0)){
					child.gameObject.GetComponent<Word>().enabled = true;
					child.gameObject.SetAlpha(255);	
				}
				child.gameObject.GetComponent<HorizontalLayoutGroup>().padding.right = wordSpaceH;
				child.gameObject.GetComponent<HorizontalLayoutGroup>().padding.left = wordSpaceH;
			}
			else {
				child.gameObject.GetComponent<HorizontalLayoutGroup>().padding.right = 15;
				child.gameObject.GetComponent<HorizontalLayoutGroup>().padding.left = 15;
			}
		}
		LayoutRebuilder.ForceRebuildLayoutImmediate(obj.GetComponent<RectTransform>());
	}

	public virtual void Shuffle() {
		foreach(GameObject child in ActivityObjects){
			if(!child.GetComponent<Sentence>().isCorrect)
				swapWords(child);
		}
	}
	
	/// <summary>
	/// Swaps the words.
	/// switch siblings
	/// </summary>
	/// <param name="sentence">Sentence.</param>
	private void swapWords(GameObject sentence) {
		foreach(Transform word in sentence.transform) {
			// Random.Range with int bounds excludes the upper bound. For a staticFirst sentence
			// with 4 children the range is 1 to 3, so nothing is moved into index 0.
			if(Data.staticFirst.Contains(ActivityObjects.IndexOf(sentence))){
				if(word.GetSiblingIndex() != 0)
					word.transform.SetSiblingIndex(UnityEngine.Random.Range(1, sentence.transform.childCount));
				
			}
			else{
				word.transform.SetSiblingIndex(UnityEngine.Random.Range(0, sentence.transform.childCount));
			}
		}
		string tempS = string.Empty;
		// The random pass also moves the ending, so non-Word children are put back last before the
		// text is joined.
		foreach(Transform child in sentence.transform) {
			if(!child.GetComponent<Word>())
				child.SetSiblingIndex(sentence.transform.childCount-1);
		}
		foreach(Transform child in sentence.transform) {
			
					tempS += child.GetChild(0).GetComponent<Text>().text;
		}
		// Reshuffles whenever the result already spells the answer, if there are two words to
		// move; with one, every shuffle spells it.
		int movable = sentence.GetComponentsInChildren<Word>(true).Length - (Data.staticFirst.Contains(ActivityObjects.IndexOf(sentence)) ? 1 : 0);
		if(movable > 1 && sentence.GetComponent<Sentence>().stringText == tempS.UppercaseFirst()){
			swapWords(sentence);
		}

	}
	private void OnDestroy() {
		if(SD.enableSave) {
				SaveLoadManager.Instance.Save<UnscrambleSave>(SD.lessonID+SD.sceneID, Save);
		}
	}
}
}
