using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using lib;

namespace AddWords
{
    /// <summary>
    /// Shared state of the lesson word list: its rows, the spelling-trap words among them and the
    /// play-all queue that the play, pause and stop buttons work on.
    /// </summary>
    public static class AddWordsVars
    {
        /// <summary>
        /// True while Play All runs; a click on one word or Stop clears it.
        /// </summary>
        public static bool playAllClicked;

        static Transform listParent;
        static List<GameObject> currentActiveList = new List<GameObject>();
        static List<GameObject> spellingTraps = new List<GameObject>();
        /// <summary>
        /// Words still to play; the first one is the word playing now.
        /// </summary>
        static List<GameObject> playAllList = new List<GameObject>();

        /// <summary>
        /// Every child of the shown word list, in hierarchy order. Rows carry a WordContainer;
        /// other children, such as headers, are kept too.
        /// </summary>
        public static List<GameObject> CurrentActiveList
        {
            get
            {
                FindWordList();
                return currentActiveList;
            }
        }

        /// <summary>
        /// The rows of the list that have trap letters, in list order.
        /// </summary>
        public static List<GameObject> SpellingTraps
        {
            get
            {
                FindWordList();
                return spellingTraps;
            }
        }

        /// <summary>
        /// Reads the list from the scene when none is known or the known one is gone or hidden;
        /// the rows are the children of the parent of the first shown WordContainer. Each row's
        /// star then shows whether the word is among the lesson's saved favourites.
        /// </summary>
        public static void FindWordList()
        {
            if (listParent != null && listParent.gameObject.activeInHierarchy)
                return;

            // A list destroyed with its scene is dropped, so no dead rows are handed out.
            if (listParent == null)
            {
                currentActiveList.Clear();
                spellingTraps.Clear();
            }

            WordContainer row = Object.FindObjectOfType<WordContainer>();
            if (row == null)
                return;

            listParent = row.transform.parent;
            currentActiveList.Clear();
            spellingTraps.Clear();
            FavouriteSave favouriteSave = LoadFavourites();

            foreach (Transform child in listParent)
            {
                currentActiveList.Add(child.gameObject);

                WordContainer word = child.GetComponent<WordContainer>();
                if (word == null)
                    continue;
                word.isFavourite = favouriteSave.favouriteList.Exists(f => IsFavouriteOf(f, word));
                ShowStar(word);
                if (word.spellingTrapIndexes != null && word.spellingTrapIndexes.Length > 0)
                    spellingTraps.Add(child.gameObject);
            }
        }

        /// <summary>
        /// Starts a Play All. The queue is filled with the shown rows only when it is empty, so
        /// after a pause the words left play on, starting with the one paused.
        /// </summary>
        public static void SetPlayAllList()
        {
            playAllClicked = true;
            playAllList.RemoveAll(word => word == null);

            if (playAllList.Count == 0)
            {
                foreach (GameObject row in CurrentActiveList)
                {
                    if (row.activeSelf && row.GetComponent<WordContainer>() != null)
                        playAllList.Add(row);
                }
            }
        }

        /// <summary>
        /// Plays the first word of the queue through its play button. An empty queue, at its end
        /// or emptied by a click on one word, ends Play All and puts the buttons back as Stop does.
        /// </summary>
        public static void FindNextWordToPlay()
        {
            if (playAllList.Count == 0)
            {
                playAllClicked = false;
                StopAllBtn stopAll = Object.FindObjectOfType<StopAllBtn>();
                if (stopAll != null)
                    stopAll.StopAllPlayingSounds();
                return;
            }

            if (!playAllClicked)
                return;

            // Invoking onClick plays the word without the pointer click that would leave Play All.
            playAllList[0].GetComponentInChildren<PlayOneWord>().GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>
        /// Drops the word just played from the front of the queue; a word played on its own is
        /// not in it.
        /// </summary>
        public static void RemoveCurrentPlayedSoundFromList()
        {
            if (playAllClicked && playAllList.Count > 0)
                playAllList.RemoveAt(0);
        }

        /// <summary>
        /// A word whose clip has ended loses its highlight.
        /// </summary>
        public static void SetCurrentWordHasPlayed(GameObject word)
        {
            if (word != null)
                word.GetComponent<WordContainer>().highlight.gameObject.SetActive(false);
        }

        public static void EmptyPlayAllList()
        {
            playAllList.Clear();
        }

        /// <summary>
        /// Stars or unstars a row in the favourites the dictionary reads, keyed by English text and
        /// lesson, and saves them at once. The saved list, not the row, says whether it was
        /// starred.
        /// </summary>
        public static void ChangeVocabularyFavouriteValue(GameObject row)
        {
            WordContainer word = row.GetComponent<WordContainer>();
            string lesson = SaveLoadManager.Instance.lessonID;

            FavouriteSave favouriteSave = LoadFavourites();

            int removed = favouriteSave.favouriteList.RemoveAll(f => IsFavouriteOf(f, word));
            word.isFavourite = removed == 0;
            if (word.isFavourite)
            {
                FavouriteSaveContainer fcon = new FavouriteSaveContainer();
                fcon.EnglishWord = word.wordEnglish.text;
                fcon.lesson = lesson;
                favouriteSave.favouriteList.Add(fcon);
            }

            ShowStar(word);

            Storage.Instance.SaveData<FavouriteSave>("FavouriteSave", favouriteSave);
        }

        static FavouriteSave LoadFavourites()
        {
            FavouriteSave favouriteSave = new FavouriteSave();
            Storage.Instance.LoadData<FavouriteSave>("FavouriteSave", favouriteSave);
            return favouriteSave;
        }

        static bool IsFavouriteOf(FavouriteSaveContainer favourite, WordContainer word)
        {
            return favourite.EnglishWord == word.wordEnglish.text && favourite.lesson == SaveLoadManager.Instance.lessonID;
        }

        /// <summary>
        /// The star is shown full when starred and dimmed when not.
        /// </summary>
        static void ShowStar(WordContainer word)
        {
            Color color = word.favourite.color;
            color.a = word.isFavourite ? 1f : 0.5f;
            word.favourite.color = color;
        }
    }
}
