// Plain stand-in for the Unity engine UI widgets (UnityEngine.UI): Graphic, Image, Text, Selectable, Button, Dropdown, Slider.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Graphic : UIBehaviour
{
    Material m;
    public Color color = Color.white;
    public bool raycastTarget = true;
    public virtual Material material { get => m ??= new Material { name = "Default UI Material" }; set => m = value; }
    public RectTransform rectTransform => (RectTransform)transform;
}

public class MaskableGraphic : Graphic { }

public class Image : MaskableGraphic
{
    public enum Type { Simple, Sliced, Tiled, Filled }
    float fill = 1f;
    public Sprite sprite;
    public Type type;
    public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    public void SetNativeSize()
    {
        if (sprite?.texture != null) rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
    }
}

public class Text : MaskableGraphic
{
    public string text = "";
    public int fontSize = 14;
}

public class Selectable : UIBehaviour
{
    public bool interactable = true;
    public Graphic targetGraphic;
    public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
    public virtual bool IsInteractable() => interactable;
}

public class Button : Selectable, IPointerClickHandler
{
    [Serializable]
    public class ButtonClickedEvent : UnityEvent { }
    public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) onClick.Invoke();
    }
}

// Setting a different value fires onValueChanged; with options, the value is kept within them.
public class Dropdown : Selectable
{
    [Serializable]
    public class OptionData
    {
        public string text;
        public OptionData() { }
        public OptionData(string text) { this.text = text; }
    }
    [Serializable]
    public class DropdownEvent : UnityEvent<int> { }
    int v;
    public List<OptionData> options = new List<OptionData>();
    public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
    public int value
    {
        get => v;
        set
        {
            value = options.Count > 0 ? Mathf.Clamp(value, 0, options.Count - 1) : value;
            if (value == v) return;
            v = value;
            onValueChanged.Invoke(v);
        }
    }
    /// <summary>
    /// The empty body means no caption is updated from the selected option, unlike Unity, where
    /// this refreshes the shown text and image.
    /// </summary>
    public void RefreshShownValue() { }
}

public class Slider : Selectable
{
    [Serializable]
    public class SliderEvent : UnityEvent<float> { }
    float v;
    public float minValue = 0f, maxValue = 1f;
    public SliderEvent onValueChanged { get; set; } = new SliderEvent();
    public float value
    {
        get => v;
        set
        {
            value = Mathf.Clamp(value, minValue, maxValue);
            if (value == v) return;
            v = value;
            onValueChanged.Invoke(v);
        }
    }
}
