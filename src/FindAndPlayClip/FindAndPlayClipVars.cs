using UnityEngine;
using AddWords;

namespace FindAndPlayClip
{
    public static class FindAndPlayClipVars
    {
        /// <summary>
        /// Returns the clip of the word-list row with this name, for the caller's AudioSource to
        /// play; null when no row has that name.
        /// </summary>
        public static AudioClip PlayCurrentSound(string name)
        {
            foreach (GameObject row in AddWordsVars.CurrentActiveList)
            {
                if (row.name == name && row.GetComponent<WordContainer>() != null)
                    return row.GetComponent<WordContainer>().audioClip;
            }
            return null;
        }
    }
}
