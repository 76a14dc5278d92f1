using System.Collections.Generic;

/// <summary>
/// The starred words, stored under "FavouriteSave"; the dictionary and the lesson word list share
/// it.
/// </summary>
[System.Serializable]
public class FavouriteSave
{
    public List<FavouriteSaveContainer> favouriteList = new List<FavouriteSaveContainer>();
}
