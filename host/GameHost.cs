// The start: does Unity's part for the game's scripts and no more. It packs assets/ as an APK,
// builds what the first scene and the main menu hold, sends Start, then delivers button presses
// read from standard input, one a line: <object> <method> [argument], each followed by one frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Press and Frame reach the game only through the objects stored in Objects under their names and
/// through GameManager2D.Instance.
/// </summary>
public class GameHost
{
    public readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
    public readonly SceneLoadingBarScript LoadingBar;

    public GameHost(int width, int height, string persistentDataPath)
    {
        Screen.width = width;
        Screen.height = height;
        Application.persistentDataPath = persistentDataPath;
        Directory.CreateDirectory(persistentDataPath);
        // The game reads its data from the archive at Application.dataPath, so the assets folder
        // is zipped there on each start. The old archive is deleted first because
        // CreateFromDirectory throws when the target exists. Passing true keeps the folder name,
        // so entries are stored under assets/.
        Application.dataPath = Path.Combine(AppContext.BaseDirectory, "WordPuzzle.apk");
        File.Delete(Application.dataPath);
        ZipFile.CreateFromDirectory(Path.Combine(AppContext.BaseDirectory, "assets"), Application.dataPath, CompressionLevel.Optimal, true);

        // AddComponent runs Awake at once, so GameManager2D.Instance is already set before any
        // Start is sent.
        GameObject manager = Objects["SceneManager"] = new GameObject("SceneManager");
        manager.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
        manager.AddComponent<SceneManager2D>();
        manager.AddComponent<GameManager2D>();
        manager.AddComponent<PuzzleManagerScript>();

        LoadingBar = (Objects["LoadingBar"] = new GameObject("LoadingBar")).AddComponent<SceneLoadingBarScript>();
        LoadingBar.LoadingScreenBG = new GameObject("LoadingScreenBG");
        LoadingBar.progressBar = new GameObject("ProgressBar").AddComponent<Slider>();
        LoadingBar.LoadingText = new GameObject("LoadingText").AddComponent<Text>();

        // Start goes out only after both objects and their fields are fully built, so a Start
        // method can rely on everything set above.
        foreach (GameObject gameObject in Objects.Values) gameObject.SendMessage("Start");
    }

    public void Press(string line)
    {
        // For example, "LoadingBar LoadScene PuzzleScene" calls LoadScene on LoadingBar with
        // "PuzzleScene". Words after the third are ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2 || !Objects.ContainsKey(words[0])) Debug.LogError("Press <object> <method> [argument], object: " + string.Join(" or ", Objects.Keys));
        else Objects[words[0]].SendMessage(words[1], words.Length > 2 ? words[2] : null);
    }

    public string Frame()
    {
        // Only the loading bar gets Update: this is the single frame that follows each press.
        LoadingBar.gameObject.SendMessage("Update");
        return Show();
    }

    public string Show()
    {
        GameManager2D game = GameManager2D.Instance;
        return "Scene: " + SceneManager.GetActiveScene().name + " | Round: " + game.Round + " | Spins: " + game.Spins
            + " | Category: " + game.selectedCategory + " | Puzzle: " + game.selectedPuzzle + " | Loading: " + LoadingBar.LoadingText.text;
    }

    public static void Main(string[] args)
    {
        // The size counts only when both arguments are given; a single argument falls back to 1920
        // by 1080.
        GameHost host = new GameHost(args.Length > 1 ? int.Parse(args[0]) : 1920, args.Length > 1 ? int.Parse(args[1]) : 1080,
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WordPuzzle"));
        Console.WriteLine(host.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines neither press nor advance a frame.
            if (line.Trim() == string.Empty) continue;
            host.Press(line);
            Console.WriteLine(host.Frame());
        }
    }
}
