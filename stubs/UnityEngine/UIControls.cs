// Plain stand-in for Unity's UnityEngine.UI controls: Selectable, Button, Slider, Scrollbar,
// Dropdown and InputField keep their state and raise their events as Unity does.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        [SerializeField] Graphic m_TargetGraphic;

        // A control that stops being interactable loses the selection.
        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                if (!value && IsSelected()) EventSystem.current.SetSelectedGameObject(null);
            }
        }

        // The target graphic as an Image; without one set, the Graphic on the same object.
        public Image image
        {
            get
            {
                if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
                return m_TargetGraphic as Image;
            }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        // Does nothing when the scene has no EventSystem.
        public void Select()
        {
            if (EventSystem.current == null) return;
            EventSystem.current.SetSelectedGameObject(gameObject);
        }

        internal bool IsSelected()
        {
            return EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            // Unity selects a button when the pointer goes down; a click here comes alone, so the
            // button selects itself before its listeners run.
            Select();
            m_OnClick.Invoke();
        }
    }

    // The value stays within Unity's default range of 0 to 1.
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float newValue = Mathf.Clamp01(value);
                if (m_Value == newValue) return;
                m_Value = newValue;
                m_OnValueChanged.Invoke(newValue);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    // Picking an item sets value; the caption shows the chosen option's text.
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            [SerializeField] string m_Text;

            public OptionData(string text)
            {
                m_Text = text;
            }

            public string text
            {
                get { return m_Text; }
            }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        [SerializeField] Text m_CaptionText;
        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;
        [SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();

        public Text captionText
        {
            get { return m_CaptionText; }
            set { m_CaptionText = value; RefreshShownValue(); }
        }

        public List<OptionData> options
        {
            get { return m_Options; }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        // Choosing the option already shown changes nothing and raises no event.
        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public void SetValueWithoutNotify(int input)
        {
            Set(input, false);
        }

        void Set(int input, bool notify)
        {
            if (input == m_Value || m_Options.Count == 0) return;
            m_Value = Mathf.Clamp(input, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (notify) m_OnValueChanged.Invoke(m_Value);
        }

        protected override void Start()
        {
            base.Start();
            RefreshShownValue();
        }

        void RefreshShownValue()
        {
            if (m_CaptionText == null) return;
            OptionData data = m_Options.Count > 0 ? m_Options[Mathf.Clamp(m_Value, 0, m_Options.Count - 1)] : null;
            m_CaptionText.text = data != null && data.text != null ? data.text : "";
        }

        public void AddOptions(List<string> options)
        {
            foreach (string option in options)
            {
                m_Options.Add(new OptionData(option));
            }
            RefreshShownValue();
        }
    }

    // The typed text; its Text component shows it. Focus follows the selection.
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] Text m_TextComponent;
        [SerializeField] string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        int caretPosition;

        public Text textComponent
        {
            get { return m_TextComponent; }
            set { m_TextComponent = value; UpdateLabel(); }
        }

        // A longer text is cut to characterLimit (0 means no limit).
        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value) return;
                string newText = value ?? "";
                if (m_CharacterLimit > 0 && newText.Length > m_CharacterLimit) newText = newText.Substring(0, m_CharacterLimit);
                m_Text = newText;
                UpdateLabel();
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = Mathf.Max(0, value); }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }

        public bool isFocused
        {
            get { return IsActive() && IsInteractable() && IsSelected(); }
        }

        // Puts the caret after the last character; nothing here draws a selection for shift.
        public void MoveTextEnd(bool shift)
        {
            caretPosition = m_Text.Length;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        void UpdateLabel()
        {
            if (m_TextComponent != null) m_TextComponent.text = m_Text;
        }
    }
}
