/*
 * Shifts a UI element by offset on screens whose long-to-short side ratio is 1.33 to 1.34, such as
 * 1024×768, and sets its z to 1.
 */
using UnityEngine;

public class RepositionScript : MonoBehaviour
{
    public Vector3 offset;
    void Start()
    {
        float ratio;
        if (Screen.width > Screen.height) ratio = (float)Screen.width / Screen.height;
        else ratio = (float)Screen.height / Screen.width;

        if (ratio >= 1.33f && ratio <= 1.34f)
        {
            Vector3 p = GetComponent<RectTransform>().position;
            GetComponent<RectTransform>().position = new Vector3(p.x + offset.x, p.y + offset.y, 1.0f);
        }
    }
}
