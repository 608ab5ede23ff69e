/*
 * Picks a weighted random puzzle category, reads that category's JSON from the Android package,
 * chooses a puzzle from it and then starts the next round's scene. LoadPuzzles drives the loop: it
 * skips categories among the last five played, SelectCategory draws one, GetDataInAndroid loads
 * and parses the file, and SelectPuzzle checks the pick against the saved used-puzzle list.
 * SaveUsedPuzzles and LoadUsedPuzzles keep that list in UsedPuzzles.txt under the persistent data
 * path. The counter field, shared across these calls, limits retries to ten draws before a
 * repeated puzzle is accepted.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.IO;
using UnityEngine.Advertisements;

public class PuzzleManagerScript : MonoBehaviour
{
    /// <summary>
    /// Counts category draws since the last accepted puzzle. SelectPuzzle resets it to zero
    /// whenever it commits a round.
    /// </summary>
    private int counter = 0;
    private string filename;
    /// <summary>
    /// Holds the most recent categories, oldest first. LoadPuzzles trims it so that no more than
    /// five are kept.
    /// </summary>
    private List<string> playedCategories = new List<string>();

    private string SelectCategory()
    {
        counter++;

        // The integer Range excludes its upper bound, so rnd runs from 1 to 763 and each band's
        // width is its weight. For example, 100 falls in 49–178 and picks countries, while 633 to
        // 763 fall through to actors.
        int rnd = UnityEngine.Random.Range(1, 764);

        string file = "ENActorsDefaults";

        if (rnd >= 1 && rnd <= 48)
        {
            file = "ENAnimalsDefaults";
        }
        else if (rnd >= 49 && rnd <= 178)
        {
            file = "ENCountriesDefaults";
        }
        else if (rnd >= 179 && rnd <= 231)
        {
            file = "ENFruitsDefaults";
        }
        else if (rnd >= 232 && rnd <= 285)
        {
            file = "ENGeographyDefaults";
        }
        else if (rnd >= 286 && rnd <= 392)
        {
            file = "ENMoviesDefaults";
        }
        else if (rnd >= 393 && rnd <= 442)
        {
            file = "ENStateCapitalDefaults";
        }
        else if (rnd >= 443 && rnd <= 562)
        {
            file = "ENUnbrellaDefaults";
        }
        else if (rnd >= 563 && rnd <= 611)
        {
            file = "ENVegetableSpicesDefaults";
        }
        else if (rnd >= 612 && rnd <= 632)
        {
            file = "ENInsteadDefaults";
        }
        else
        {
            file = "ENActorsDefaults";
        }

        return file;
    }

    private void DebugShowCategories()
    {
    }

    public void LoadPuzzles()
    {
        // Dropping the oldest entry before drawing lets a category come back once five newer ones
        // have been played.
        if (playedCategories.Count >= 5)
        {
            playedCategories.RemoveAt(0);
        }

        filename = SelectCategory();

        // A recently played category triggers a fresh draw by recursion, and each draw also
        // increments counter.
        if (playedCategories.Contains(filename))
        {
            LoadPuzzles();
            return;
        }


        // Points into the assets folder inside the APK through a jar URL, which WWW can read on
        // Android.
        string filePath = "jar:file://" + Application.dataPath
        + "!/assets/" + filename + ".json";

        StartCoroutine(GetDataInAndroid(filePath));
    }

    IEnumerator GetDataInAndroid(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.text != null)
        {
            PuzzlesList data = JsonUtility.FromJson<PuzzlesList>(www.text);
            SelectPuzzle(data);
        }
        else
        {
            Debug.LogError("Can not load game data!");
        }
    }

    public void SelectPuzzle(PuzzlesList data)
    {
        int rndIndex = UnityEngine.Random.Range(0, data.Puzzles.Length);
        string selectedPuzzle = data.Puzzles[rndIndex];
        string selectedCategory = data.Category;

        if (SaveUsedPuzzles(selectedPuzzle))
        {
            playedCategories.Add(filename);
            GameManager2D.Instance.Round += 1;
            GameManager2D.Instance.selectedPuzzle = selectedPuzzle;
            GameManager2D.Instance.selectedCategory = selectedCategory;

            counter = 0;

            // Every fifth round goes to the jackpot scene, for example when Round moves from 9 to
            // 10.
            if (GameManager2D.Instance.Round % 5 == 0)
            {
                SceneManager2D.Instance.LoadJackpotScene();
            }
            else
            {
                SceneManager2D.Instance.LoadSceneAsync("PuzzleScene");
            }
        }
        else
        {
            // A repeated puzzle triggers a fresh category draw until ten draws have passed. After
            // that, the repeat is used anyway.
            if (counter < 10)
            {
                LoadPuzzles();
            }
            else
            {
                playedCategories.Add(filename);
                DebugShowCategories();
                GameManager2D.Instance.Round += 1;
                GameManager2D.Instance.selectedPuzzle = selectedPuzzle;
                GameManager2D.Instance.selectedCategory = selectedCategory;

                counter = 0;

                if (GameManager2D.Instance.Round % 5 == 0)
                {
                    SceneManager2D.Instance.LoadJackpotScene();
                }
                else
                {
                    SceneManager2D.Instance.LoadSceneAsync("PuzzleScene");
                }
            }
        }
    }

    public bool SaveUsedPuzzles(string puzzle)
    {
        UsedPuzzlesList list = LoadUsedPuzzles();

        // IsValidPuzzle appends a new puzzle to the loaded list, so the file is rewritten only
        // when the puzzle was unused.
        if (list.IsValidPuzzle(puzzle))
        {
            File.WriteAllText(Application.persistentDataPath + "/UsedPuzzles.txt", JsonUtility.ToJson(list));

            return true;
        }

        return false;


    }

    public UsedPuzzlesList LoadUsedPuzzles()
    {
        if (File.Exists(Application.persistentDataPath + "/UsedPuzzles.txt"))
        {
            try
            {
                UsedPuzzlesList data = JsonUtility.FromJson<UsedPuzzlesList>(File.ReadAllText(Application.persistentDataPath + "/UsedPuzzles.txt"));

                if (data != null) return data;
            }
            catch (ArgumentException)
            {
            }
        }

        return new UsedPuzzlesList();

    }
}

[Serializable]
public class UsedPuzzlesList
{
    public List<string> Puzzles = new List<string>();

    public bool IsValidPuzzle(string puzzle)
    {
        if (Puzzles.Contains(puzzle))
        {
            return false;
        }

        Puzzles.Add(puzzle);
        return true;
    }
}

[Serializable]
public class PuzzlesList
{
    public string Category;
    public string[] Puzzles;
}

[Serializable]
public class AppSettings
{
    public int Best;
}
