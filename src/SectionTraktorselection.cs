/*
 * Builds the tractor selection GUI lazily, either when the section is enabled or when localized
 * text is set, as long as the initialisation flag is still false.
 */
using UnityEngine;

public class SectionTraktorselection : AbstractGuiSection
{
    private bool initialisationDone = false;

    protected override void SetLocalizedTextData()
    {
        if (!this.initialisationDone)
        {
            this.InitialiseGui();
        }      
    }

    protected override void OnGuiSectionEnabled()
    {
        if (!this.initialisationDone)
        {
            this.InitialiseGui();
        }  
    }

    private void InitialiseGui()
    {
    }
}
