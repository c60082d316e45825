/*
 * Each ToggleName call switches the sibling UILabel between otherName and the text it held at
 * Start.
 */
using UnityEngine;

public class ToggleLabelName : MonoBehaviour
{
    public string otherName;
    string szName;
    UILabel label;

    bool bToggled = false;

    void Start()
    {
        label = GetComponent<UILabel>();

        if (label)
        {
            // Captured once, so text changes made elsewhere are overwritten when toggling back.
            szName = label.text;
        }
    }

    void ToggleName()
    {
        bToggled = !bToggled;

        if (bToggled)
        {
            if (label)
            {
                label.text = otherName;
            }
        }
        else
        {
            if (label)
            {
                label.text = szName;
            }
        }
    }
}
