using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// This class represent the Button in the DraggablePanel. It sends a Function event on a click.
/// To make this work, you need a Collider on the same GameObject.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class DraggablePanelObject : MonoBehaviour
{
    private static readonly float maxMouseMoveOnPress = 20.0f; //maximum movement on a mouse event
    private static readonly float buttonHoldEventTime = 1.5f;  //send a hold event after 1.5s

    public GameObject eventReceiver; //if you want the function to be called by another class or gameobject, use this, 
    public string functionButtonUp = String.Empty;
    public string functionButtonHold = String.Empty;
    private UILabel buttonLabel;



    private bool MouseDown { get; set; }
    private float MouseDownStartTimeAbs { get; set; }
    private Vector3 MouseDownPos { get; set; }
    private bool AllowMouseClick { get; set; }

    //holds an object, optional
    public object ButtonProperty { get; set; }

    void Awake()
    {
        MouseDownStartTimeAbs = float.MaxValue;
        AllowMouseClick = true;
        MouseDown = false;
        MouseDownPos = Vector3.zero;

        //set the current collider to be a trigger
        this.collider.isTrigger = true;
        this.buttonLabel = this.gameObject.GetComponentInChildren<UILabel>();
    }

    void Update()
    {
        if (MouseDown)
        {
            if (Vector3.Distance(Input.mousePosition, MouseDownPos) > maxMouseMoveOnPress)
            {
                AllowMouseClick = false;
            }

            if (AllowMouseClick)
            {
                float movedFor = Time.time - MouseDownStartTimeAbs;
                if (movedFor > buttonHoldEventTime)
                {
                    SendCustomEvent(functionButtonHold);
                    AllowMouseClick = false;
                }
            }
        }
    }

    private void OnButtonMouseDown()
    {
        MouseDownPos = Input.mousePosition;
        MouseDown = true;
        AllowMouseClick = true;
        MouseDownStartTimeAbs = Time.time;
    }

    private void OnButtonMouseUp()
    {
        MouseDown = false;
        if (AllowMouseClick)
        {
            SendCustomEvent(functionButtonUp);
        }
    }

    private void SendCustomEvent(String function)
    {
        if (eventReceiver != null)
        {
            if (!String.IsNullOrEmpty(function))
            {
                eventReceiver.SendMessage(function, this, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                Debug.LogWarning("function == null or empty. Not sending message.");
            }
        }
        else
        {
            Debug.LogWarning("eventReceiver == null. Not sending message.");
        }
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            OnButtonMouseDown();
        }
        else
        {
            OnButtonMouseUp();
        }
    }

    /// <summary>
    /// sets the visualised button label if existant
    /// </summary>
    /// <param name="text">text to show in button</param>
    public void SetButtonLabelText(String text)
    {
        if (this.buttonLabel != null)
        {
            buttonLabel.text = text;
        }
    }
}
