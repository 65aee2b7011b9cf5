using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button of the menus and the level gui. NGUI's press and hover events are sent on as the
/// function names set here, to the eventReceiver, with the object passed to the receiver (or this
/// button when none was set). Children named like *idle* show at rest, *down* and *over* while
/// pressed or hovered. A disabled button does nothing; no press is handed on while the gui is
/// locked (AbstractGuiSection.GuiActive false, while something moves).
/// </summary>
public class ButtonController : MonoBehaviour
{
    public static bool buttonAction = false; //set on every press, read as "a button was used"

    public GameObject eventReceiver;
    public string functionButtonDown = String.Empty;
    public string functionButtonUp = String.Empty;
    public string functionButtonOver = String.Empty;
    public string functionButtonOut = String.Empty;

    private object objectPassedToReceiver;
    private List<GameObject> texturesIdle = new List<GameObject>();
    private List<GameObject> texturesActive = new List<GameObject>();

    void Awake()
    {
        UpdateTextures();
    }

    /// <summary>
    /// reads the idle and down/over children again, e.g. after children were added
    /// </summary>
    public void UpdateTextures()
    {
        texturesIdle.Clear();
        texturesActive.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.name.Contains("idle"))
            {
                texturesIdle.Add(child);
            }
            else if (child.name.Contains("down") || child.name.Contains("over"))
            {
                texturesActive.Add(child);
            }
        }
        ShowTextures(false);
    }

    private void ShowTextures(bool active)
    {
        foreach (GameObject texture in texturesIdle)
        {
            texture.SetActive(!active);
        }
        foreach (GameObject texture in texturesActive)
        {
            texture.SetActive(active);
        }
    }

    public void SetObjectPassedToReceiver(object obj)
    {
        objectPassedToReceiver = obj;
    }

    private void OnPress(bool isPressed)
    {
        if (!enabled || !AbstractGuiSection.GuiActive)
        {
            return;
        }
        if (isPressed)
        {
            buttonAction = true;
        }
        ShowTextures(isPressed);
        SendCustomEvent(isPressed ? functionButtonDown : functionButtonUp);
    }

    private void OnHover(bool isOver)
    {
        if (!enabled)
        {
            return;
        }
        ShowTextures(isOver);
        SendCustomEvent(isOver ? functionButtonOver : functionButtonOut);
    }

    private void SendCustomEvent(String function)
    {
        if (eventReceiver != null && !String.IsNullOrEmpty(function))
        {
            eventReceiver.SendMessage(function, objectPassedToReceiver ?? this, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// sets the label among the button's children, shown or not
    /// </summary>
    /// <param name="text">text to show in button</param>
    public void SetButtonLabelText(String text)
    {
        UILabel[] labels = GetComponentsInChildren<UILabel>(true);
        if (labels.Length > 0)
        {
            labels[0].text = text;
        }
    }
}
