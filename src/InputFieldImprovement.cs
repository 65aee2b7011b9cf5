/*
 * Gives the UIInput on the same object placeholder text. Pressing the field clears it when it
 * still holds the placeholder, and losing selection with an empty field puts the placeholder back.
 * SetDefaultText stores a new placeholder and shows it at once. Each change writes the same value
 * to three places: the input's text, its label, and a child object named "label".
 */
using UnityEngine;

public class InputFieldImprovement : MonoBehaviour
{
    public string defaultText = string.Empty;

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            Debug.Log("IS PRESSED: " + isPressed + " " + this.defaultText);
            // The comparison is exact, so typed text that happens to equal the placeholder is
            // cleared too.
            if (this.GetComponent<UIInput>().text == this.defaultText)
            {
                this.GetComponent<UIInput>().text = string.Empty;
                this.GetComponent<UIInput>().label.text = string.Empty;

                // FindChild looks only among direct children; if none is named "label", the
                // chained GetComponent call fails.
                this.GetComponent<UIInput>().transform.FindChild("label").GetComponent<UILabel>().text = string.Empty;
            }
        }
    }

    private void OnSelect(bool selected)
    {
        // Only an empty field gets the placeholder back on deselect; any typed text is kept.
        if (!selected && this.GetComponent<UIInput>().text == string.Empty)
        {
            this.GetComponent<UIInput>().text = defaultText;
            this.GetComponent<UIInput>().label.text = defaultText;

            this.GetComponent<UIInput>().transform.FindChild("label").GetComponent<UILabel>().text = defaultText;
        }
    }

    public void SetDefaultText(string text)
    {
        defaultText = text;

        this.GetComponent<UIInput>().text = text;
        this.GetComponent<UIInput>().label.text = text;
        this.GetComponent<UIInput>().transform.FindChild("label").GetComponent<UILabel>().text = text;
    }
}
