/*
 * Holds integer statuses for the jackpot, double and life indicators, in the same way
 * PlayerPanel2Script does for its own panels. Writing a property saves the value in its backing
 * field and forwards it to that panel's IndicatorScript.Status; reading returns only the stored
 * field.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPanelScript : MonoBehaviour
{
    public GameObject JackpotPanel;
    public GameObject DoublePanel;
    public GameObject LifePanel;

    private int jackpotStatus;
    private int doubleStatus;
    private int lifeStatus;

    public int JackpotStatus
    {
        get
        {
            return jackpotStatus;
        }

        set
        {
            jackpotStatus = value;
            JackpotPanel.GetComponent<IndicatorScript>().Status = jackpotStatus;
        }
    }

    public int DoubleStatus
    {
        get
        {
            return doubleStatus;
        }

        set
        {
            doubleStatus = value;
            DoublePanel.GetComponent<IndicatorScript>().Status = doubleStatus;
        }
    }

    public int LifeStatus
    {
        get
        {
            return lifeStatus;
        }

        set
        {
            lifeStatus = value;
            // Every setter fetches the component on each write, so the panel must keep an
            // IndicatorScript attached.
            LifePanel.GetComponent<IndicatorScript>().Status = lifeStatus;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
