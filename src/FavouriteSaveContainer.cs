/// <summary>
/// One starred word: its English text and the lesson node it belongs to, such as "L3".
/// </summary>
[System.Serializable]
public class FavouriteSaveContainer
{
    public string EnglishWord;
    public string lesson;
}
