/*
 * Base class for GUI sections that refresh themselves each time they are enabled. Subclasses
 * supply the localized text and the enable logic. The public methods let callers rerun either step
 * without toggling the object. GuiActive is a single static flag shared by all sections.
 */
using UnityEngine;

public abstract class AbstractGuiSection : MonoBehaviour {

    static bool guiActive = true;
    public static bool GuiActive
    {
        get
        {
            return guiActive;
        }
        set
        {
            guiActive = value;
        }
    }

	void Awake () {
	}

	void OnEnable () {
		OnGuiSectionEnabled ();
	}
	
	protected abstract void SetLocalizedTextData ();
	
	protected abstract void OnGuiSectionEnabled ();

    public void UpdateLocalizedText() {
        SetLocalizedTextData();
    }

    public void UpdateCurrentSection() {
        OnGuiSectionEnabled();
    }
}
