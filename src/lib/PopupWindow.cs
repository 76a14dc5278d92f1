using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    /// <summary>
    /// An open popup, as built by the PopupManager. A popup type without a button leaves that field
    /// null; each button's label is the Text of its first child.
    /// </summary>
    public class PopupWindow : MonoBehaviour
    {
        public Text title;
        public Text info;

        public Button yes;
        public Button no;
        public Button cancel;

        public void destroy()
        {
            Destroy(gameObject);
        }
    }
}
