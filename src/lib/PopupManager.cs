using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    /// <summary>
    /// Singleton that opens popups by type name. Each popup is a child of this object's canvas,
    /// named after its type, with a title, an info text and the buttons its type offers:
    /// actionPopup yes and cancel, actionPopup2 yes and no, settingsPopup the sound settings and
    /// cancel, acknowPopup and manualPopup cancel; infoPopup, bootPopup and notifyPopup only text.
    /// </summary>
    public class PopupManager : Singleton<PopupManager>
    {
        void Awake()
        {
            if (!claimInstance())
                return;

            if (GetComponent<Canvas>() == null)
                gameObject.AddComponent<Canvas>();
        }

        public PopupWindow popUp(string type)
        {
            return popUp(type, null, 0f);
        }

        public PopupWindow popUp(string type, string text)
        {
            return popUp(type, text, 0f);
        }

        /// <summary>
        /// Shows text in the info field. With seconds above 0 the popup closes itself after that
        /// time; with 0 it stays until destroyed.
        /// </summary>
        public PopupWindow popUp(string type, string text, float seconds)
        {
            PopupWindow popup = createPopup(type, null, text);

            if (seconds > 0f)
                popup.StartCoroutine(closeAfter(popup, seconds));

            return popup;
        }

        public PopupWindow popUp(string type, string title, string message, Action yes, bool closeOnAnswer)
        {
            return popUp(type, title, message, yes, null, closeOnAnswer);
        }

        /// <summary>
        /// Yes and no call their actions; with closeOnAnswer the popup closes first. Cancel only
        /// closes it.
        /// </summary>
        public PopupWindow popUp(string type, string title, string message, Action yes, Action no, bool closeOnAnswer)
        {
            PopupWindow popup = createPopup(type, title, message);

            if (popup.yes != null)
                popup.yes.onClick.AddListener(() => answer(popup, yes, closeOnAnswer));
            if (popup.no != null)
                popup.no.onClick.AddListener(() => answer(popup, no, closeOnAnswer));

            return popup;
        }

        private void answer(PopupWindow popup, Action action, bool close)
        {
            if (close)
                popup.destroy();
            if (action != null)
                action();
        }

        private IEnumerator closeAfter(PopupWindow popup, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            popup.destroy();
        }

        private PopupWindow createPopup(string type, string title, string message)
        {
            GameObject view = new GameObject(type);
            view.transform.SetParent(transform, false);

            PopupWindow popup = view.AddComponent<PopupWindow>();
            popup.title = createText(view.transform, "Title", title);
            popup.info = createText(view.transform, "Info", message);

            switch (type)
            {
                case "actionPopup":
                    popup.yes = createButton(view.transform, "Yes", "Yes");
                    popup.cancel = createButton(view.transform, "Cancel", "Cancel");
                    break;
                case "actionPopup2":
                    popup.yes = createButton(view.transform, "Yes", "Yes");
                    popup.no = createButton(view.transform, "No", "No");
                    break;
                case "settingsPopup":
                    createSoundSettings(popup);
                    popup.cancel = createButton(view.transform, "Cancel", "Close");
                    break;
                case "acknowPopup":
                case "manualPopup":
                    popup.cancel = createButton(view.transform, "Cancel", "Close");
                    break;
            }

            if (popup.cancel != null)
                popup.cancel.onClick.AddListener(popup.destroy);

            return popup;
        }

        /// <summary>
        /// The music and sound effects volumes, each a slider with a mute button. Their handlers
        /// close the popup after a while unused.
        /// </summary>
        private void createSoundSettings(PopupWindow popup)
        {
            Slider musicSlider = createSlider(popup.transform, "MusicSlider");
            MusicHandler musicHandler = musicSlider.gameObject.AddComponent<MusicHandler>();
            musicHandler.popup = popup.gameObject;
            musicHandler.slider = musicSlider;
            musicHandler.delay = 5f;

            Button musicMute = createButton(popup.transform, "MusicMute", "Mute");
            musicMute.gameObject.AddComponent<ToggleGameMusic>().slider = musicSlider;

            // The SFXHandler sits on its mute button, since a click on it mutes.
            Slider sfxSlider = createSlider(popup.transform, "SFXSlider");
            Button sfxMute = createButton(popup.transform, "SFXMute", "Mute");
            SFXHandler sfxHandler = sfxMute.gameObject.AddComponent<SFXHandler>();
            sfxHandler.popup = popup.gameObject;
            sfxHandler.slider = sfxSlider;
            sfxHandler.mute = sfxMute;
            sfxHandler.delay = 5f;
        }

        private Slider createSlider(Transform parent, string name)
        {
            GameObject sliderObject = new GameObject(name);
            sliderObject.transform.SetParent(parent, false);
            return sliderObject.AddComponent<Slider>();
        }

        private Text createText(Transform parent, string name, string text)
        {
            GameObject textObject = new GameObject(name);
            textObject.transform.SetParent(parent, false);

            Text label = textObject.AddComponent<Text>();
            label.text = text != null ? text : "";
            return label;
        }

        private Button createButton(Transform parent, string name, string label)
        {
            GameObject buttonObject = new GameObject(name);
            buttonObject.transform.SetParent(parent, false);

            Button button = buttonObject.AddComponent<Button>();
            createText(buttonObject.transform, "Text", label);
            return button;
        }
    }
}
