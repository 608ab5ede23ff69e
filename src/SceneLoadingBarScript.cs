/*
 * Drives the loading overlay for scene changes started through SceneManager2D. StartNewGame and
 * LoadScene reveal the overlay and ask GameManager2D for a random puzzle. Update then polls
 * SceneManager2D.Instance.ao each frame and shows its progress on the slider and the percentage
 * text. Because loads begin with activation held, progress stops at 0.9. At that point
 * ActivateWithDelay fills the bar and releases the scene after a pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoadingBarScript : MonoBehaviour {

    public GameObject LoadingScreenBG;
    public Slider progressBar;
    public Text LoadingText;

    public bool IsFakeLoadingBar;
    public float FakeIncrement;
    public float FakeTime;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        if ((SceneManager2D.Instance.ao != null) && !SceneManager2D.Instance.ao.isDone)
        {
            progressBar.value = SceneManager2D.Instance.ao.progress;

            // Unity reports 0.9 as the ceiling while allowSceneActivation is false, so this value
            // signals that loading has finished.
            if (SceneManager2D.Instance.ao.progress== 0.9f)
            {
                StartCoroutine(ActivateWithDelay());
            }
            else
            {
                // For example, a progress of 0.45 shows as 45%.
                LoadingText.text = Mathf.RoundToInt(progressBar.value * 100).ToString() + "%";
            }
        }

    }

    void enableObject()
    {
        LoadingScreenBG.SetActive(true);
        progressBar.gameObject.SetActive(true);
        LoadingText.gameObject.SetActive(true);
        LoadingText.text = "0%";
    }

    public void StartNewGame()
    {
        enableObject();
        // A new game starts with five spins before the puzzle is chosen.
        GameManager2D.Instance.Spins = 5;
        GameManager2D.Instance.SelectRandomPuzzle();
    }

    public void LoadScene(string name)
    {
        enableObject();
        GameManager2D.Instance.SelectRandomPuzzle();       
    }

    IEnumerator ActivateWithDelay()
    {
        progressBar.value = 1;
        LoadingText.text = Mathf.RoundToInt(progressBar.value * 100).ToString() + "%";
        // Holds the full bar on screen for 1.1 seconds before letting the loaded scene replace
        // this one.
        yield return new WaitForSeconds(1.1f);
        SceneManager2D.Instance.ao.allowSceneActivation = true;

    }

    IEnumerator LoadSceneWithFakeProgress()
    {
        yield return new WaitForSeconds(1);
        while (progressBar.value != 1)
        {
            progressBar.value += FakeIncrement;
            yield return new WaitForSeconds(FakeTime);
        }

        while(progressBar.value == 1)
        {
            SceneManager.LoadScene("PuzzleScene");
            yield return null;
        }
    }

    IEnumerator LoadSceneWithRealProgress(string name)
    {
        yield return new WaitForSeconds(1);

        SceneManager2D.Instance.LoadSceneAsync(name);
        while (!SceneManager2D.Instance.ao.isDone)
        {
            progressBar.value = SceneManager2D.Instance.ao.progress;

            if (SceneManager2D.Instance.ao.progress == 0.9f)
            {
                progressBar.value = 1;
                 SceneManager2D.Instance.ao.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
