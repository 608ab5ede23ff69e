/*
 * Shows one sprite by index: setting Status activates that sprite and hides the rest, and an index
 * out of range hides them all.
 */
using UnityEngine;

public class IndicatorScript : MonoBehaviour
{
    public GameObject[] StatusSprites;

    private int status;

    public int Status
    {
        get
        {
            return status;
        }

        set
        {
            status = value;
            for (int i = 0; i < StatusSprites.Length; i++)
            {
                StatusSprites[i].SetActive(i == status);
            }
        }
    }
}
