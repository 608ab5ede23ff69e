/*
 * A Unity component for an on/off indicator with a label: setting IsOn shows one of two sprite
 * objects and hides the other, and setting Text copies the string into the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class LedScript : MonoBehaviour
{
    public GameObject OnSprite;
    public GameObject OffSprite;
    public Text textLabel;

    private string text;
    private bool isOn;

    public string Text
    {
        get
        {
            return text;
        }

        set
        {
            text = value;
            textLabel.text = text;
        }
    }

    public bool IsOn
    {
        get
        {
            return isOn;
        }

        set
        {
            isOn = value;
            if (isOn)
            {
                TurnOn();
            }
            else
            {
                TurnOff();
            }
        }
    }

    private void TurnOn()
    {
        OnSprite.SetActive(true);
        OffSprite.SetActive(false);
    }

    private void TurnOff()
    {
        OffSprite.SetActive(true);
        OnSprite.SetActive(false);
    }

    private void Start()
    {
        // Assigns through the setters, not the fields, so the off sprite is shown and the label is
        // cleared at startup.
        IsOn = false;
        Text = string.Empty;
    }
}
