/*
 * A persistent singleton that classifies the screen's aspect ratio once and loads scenes whose
 * names carry a matching suffix, playing its own AudioSource clip on each load when sound is on.
 * Awake keeps the first instance across scene loads and destroys later copies, and Start opens the
 * main scene after a one-second delay. LoadSceneAsync keeps the returned AsyncOperation in ao with
 * activation held, leaving SceneLoadingBarScript to release it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManager2D : MonoBehaviour {

    public static SceneManager2D Instance;
    /// <summary>
    /// Set by LoadSceneAsync and polled by SceneLoadingBarScript.
    /// </summary>
    public AsyncOperation ao;
    public bool IsLoadingNewScene = false;


    private AspectRatio aspectRatio;
    private void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }

        // This runs on duplicates too, before Destroy takes effect at the end of the frame.
        FindAspectRatio();

    }

    // Use this for initialization
    void Start () {
        Invoke("LoadMainScene", 1.0f);
	}

    void FindAspectRatio()
    {
        float ratio;
        // Dividing the longer side by the shorter one makes the ratio the same in portrait and
        // landscape.
        if (Screen.width > Screen.height) ratio = (float)Screen.width / Screen.height;
        else ratio = (float)Screen.height / Screen.width;

        // The bands are narrow, and values between them become AR_OTHER. For example, 1920×1080
        // gives about 1.778, which is AR_16_9, and 1024×768 gives about 1.333, which is AR_4_3.
        if (ratio >= 1.24f && ratio <= 1.25f) aspectRatio = AspectRatio.AR_5_4;
        else if (ratio >= 1.32f && ratio <= 1.34f) aspectRatio = AspectRatio.AR_4_3;
        else if (ratio >= 1.49f && ratio <= 1.51f) aspectRatio = AspectRatio.AR_3_2;
        else if (ratio >= 1.53f && ratio <= 1.55f) aspectRatio = AspectRatio.AR_5_4;
        else if (ratio >= 1.59f && ratio <= 1.63f) aspectRatio = AspectRatio.AR_16_10;
        else if (ratio >= 1.65f && ratio <= 1.67f) aspectRatio = AspectRatio.AR_5_3;
        else if (ratio >= 1.69f && ratio <= 1.71f) aspectRatio = AspectRatio.AR_16_9;
        else if (ratio >= 1.76f && ratio <= 1.78f) aspectRatio = AspectRatio.AR_16_9;
        else if (ratio >= 1.82f && ratio <= 1.84f) aspectRatio = AspectRatio.AR_16_9;
        else if (ratio >= 2.04f && ratio <= 2.06f) aspectRatio = AspectRatio.AR_19_9;
        else if (ratio >= 2.15f && ratio <= 2.17f) aspectRatio = AspectRatio.AR_19_9;
        else aspectRatio = AspectRatio.AR_OTHER;

        print("------------------------------> AspectRatio: " + aspectRatio.ToString());
    }
    public void PlaySound(AudioSource audioSource, Vector3 position)
    {

        if (GameManager2D.Instance.IsSoundOn)
        {
            AudioSource.PlayClipAtPoint(audioSource.clip, position);
        }
    }


    private string suffix()
    {
        // Only the 4:3, 3:2 and 5:4 classes get a suffix, so 1024×768 loads "MainScene0403" while
        // 16:9 loads plain "MainScene".
        if (aspectRatio == AspectRatio.AR_4_3 || aspectRatio == AspectRatio.AR_3_2)
        {
            return "0403";
        }
        else if (aspectRatio == AspectRatio.AR_5_4)
        {
            return "0504";
        }
        else
        {
            return string.Empty;
        }
    }

    private string suffixBooster()
    {
        // Uses the same mapping as suffix plus a 19:9 variant, and serves only the boosters scene.
        if (aspectRatio == AspectRatio.AR_4_3 || aspectRatio == AspectRatio.AR_3_2)
        {
            return "0403";
        }
        else if (aspectRatio == AspectRatio.AR_19_9)
        {
            return "1909";
        }
        else if (aspectRatio == AspectRatio.AR_5_4)
        {
            return "0504";
        }
        else
        {
            return string.Empty;
        }
    }

    public void LoadSceneAsync(string name)
    {
        IsLoadingNewScene = true;
        PlaySound(this.GetComponent<AudioSource>(), this.transform.position);
        ao = SceneManager.LoadSceneAsync(name+ suffix());        
        // The load pauses at 0.9 progress until allowSceneActivation is set true elsewhere.
        ao.allowSceneActivation = false;
    }

    public void LoadMainScene()
    {
        PlaySound(this.GetComponent<AudioSource>(), this.transform.position);
        SceneManager.LoadScene("MainScene" + suffix());
    }

    public void LoadPuzzleScene()
    {
        PlaySound(this.GetComponent<AudioSource>(), this.transform.position);
        SceneManager.LoadScene("PuzzleScene"+ suffix());
    }

    public void LoadJackpotScene()
    {
        PlaySound(this.GetComponent<AudioSource>(), this.transform.position);
        SceneManager.LoadScene("JackpotScene" + suffix());
    }
    public void LoadGiftScene()
    {
        PlaySound(this.GetComponent<AudioSource>(), this.transform.position);
        SceneManager.LoadScene("BoostersScene" + suffixBooster());
    }
}
