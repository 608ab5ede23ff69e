/*
 * Keeps three integer statuses for the vowel, triple and consonant indicators and copies each
 * write onto the matching panel's IndicatorScript. Each setter stores the value first and then
 * pushes it to the panel, so the getter and the indicator stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPanel2Script : MonoBehaviour
{
    public GameObject VowelPanel;
    public GameObject TriplePanel;
    public GameObject ConsonantPanel;

    private int vowelStatus;
    private int consonantStatus;
    private int tripleStatus;

    public int VowelStatus
    {
        get
        {
            return vowelStatus;
        }

        set
        {
            vowelStatus = value;
            // VowelPanel must be assigned and must carry an IndicatorScript. What each integer
            // means is decided by IndicatorScript.Status.
            VowelPanel.GetComponent<IndicatorScript>().Status = vowelStatus;
        }
    }

    public int ConsonantStatus
    {
        get
        {
            return consonantStatus;
        }

        set
        {
            consonantStatus = value;
            ConsonantPanel.GetComponent<IndicatorScript>().Status = consonantStatus;
        }
    }

    public int TripleStatus
    {
        get
        {
            return tripleStatus;
        }

        set
        {
            tripleStatus = value;
            TriplePanel.GetComponent<IndicatorScript>().Status = tripleStatus;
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
