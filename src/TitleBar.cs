using UnityEngine;
using lib;

public class TitleBar : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The first child must hold a Text. It shows the title LessonSetup stored.
        transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = SaveLoadManager.Instance.lessonTitle;
    }
}
