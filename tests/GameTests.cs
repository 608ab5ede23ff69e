using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets an empty folder and a fresh log.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "WordPuzzleTests", Guid.NewGuid().ToString());
    private readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // The singletons are static and would outlive the previous test; left set, Awake in the
        // new host would destroy the new managers instead.
        SceneManager2D.Instance = null;
        GameManager2D.Instance = null;
        // The stub's Debug.Log and Debug.LogError both write to the console, so this log collects
        // every game message.
        Console.SetOut(log);
        Console.SetError(log);
    }

    private GameHost Start(int width = 1024, int height = 768)
    {
        return new GameHost(width, height, folder);
    }

    private static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    private static List<PuzzlesList> Assets()
    {
        List<PuzzlesList> lists = new List<PuzzlesList>();
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "assets")))
        {
            lists.Add(JsonUtility.FromJson<PuzzlesList>(File.ReadAllText(file)));
        }
        return lists;
    }

    private string UsedPuzzlesFile()
    {
        return Path.Combine(folder, "UsedPuzzles.txt");
    }

    // Scene navigation: each load takes the suffix of the screen's aspect ratio.
    [Theory]
    [InlineData(1024, 768, "0403", "0403")]
    [InlineData(1280, 1024, "0504", "0504")]
    [InlineData(1920, 1080, "", "")]
    [InlineData(2214, 1080, "", "1909")]
    public void ScenesLoadWithTheSuffixOfTheScreen(int width, int height, string suffix, string boosterSuffix)
    {
        // The suffix follows the screen ratio: 1024/768 is 4:3 and 1280/1024 is 5:4. At 1920/1080
        // (16:9) no suffix is expected, and at 2214/1080 (about 2.05) only the boosters scene
        // expects 1909.
        Start(width, height);
        Assert.Equal("MainScene" + suffix, Scene());
        SceneManager2D.Instance.LoadPuzzleScene();
        Assert.Equal("PuzzleScene" + suffix, Scene());
        SceneManager2D.Instance.LoadGiftScene();
        Assert.Equal("BoostersScene" + boosterSuffix, Scene());
        // The async load keeps the current scene until allowSceneActivation is set, and the stub
        // then loads at once.
        SceneManager2D.Instance.LoadSceneAsync("PuzzleScene");
        Assert.Equal("BoostersScene" + boosterSuffix, Scene());
        SceneManager2D.Instance.ao.allowSceneActivation = true;
        Assert.Equal("PuzzleScene" + suffix, Scene());
        SceneManager2D.Instance.LoadJackpotScene();
        Assert.Equal("JackpotScene" + suffix, Scene());
    }

    [Fact]
    public void SoundPlaysOnlyWhenItIsOn()
    {
        Start();
        // Starting already plays the click once, so the log is cleared below and only sounds after
        // sound is turned off are checked.
        Assert.Contains("Playing click", log.ToString());
        GameManager2D.Instance.IsSoundOn = false;
        log.GetStringBuilder().Clear();
        SceneManager2D.Instance.LoadGiftScene();
        Assert.DoesNotContain("Playing", log.ToString());
    }

    [Fact]
    public void ASecondSceneManagerIsDestroyed()
    {
        Start();
        SceneManager2D first = SceneManager2D.Instance;
        // AddComponent runs Awake at once, so the second manager has destroyed its own object
        // before the asserts and converts to false.
        SceneManager2D second = new GameObject("Second").AddComponent<SceneManager2D>();
        Assert.Same(first, SceneManager2D.Instance);
        Assert.False(second);
        Assert.True(first);
    }

    [Fact]
    public void GameStateIsSavedAndLoaded()
    {
        Start();
        Assert.Equal(0, SaveLoadScript.LoadGameState().Round);
        GameManager2D.Instance.Round = 3;
        GameManager2D.Instance.GlobalScore = 1200;
        SaveLoadScript.SaveGameState();
        GameState state = SaveLoadScript.LoadGameState();
        Assert.Equal(3, state.Round);
        Assert.Equal(1200, state.GlobalScore);
        // A save file that is not valid JSON gives a state with round 0 instead of an exception.
        File.WriteAllText(Path.Combine(folder, "SavedGame.txt"), "{corrupt");
        Assert.Equal(0, SaveLoadScript.LoadGameState().Round);
    }

    [Fact]
    public void UsedPuzzleLogIsSavedAndLoaded()
    {
        Start();
        // usedPuzzles is static, so it is emptied before saving and again before loading; the
        // assert then sees only what came back from the file.
        SaveLoadScript.usedPuzzles = new List<string>();
        SaveLoadScript.SavePuzzles("PLAN B");
        SaveLoadScript.usedPuzzles = new List<string>();
        SaveLoadScript.LoadPuzzles();
        Assert.Equal(new[] { "PLAN B" }, SaveLoadScript.usedPuzzles);
    }

    [Fact]
    public void LedShowsItsTextAndState()
    {
        GameObject led = new GameObject("Led");
        LedScript script = led.AddComponent<LedScript>();
        script.OnSprite = new GameObject("On");
        script.OffSprite = new GameObject("Off");
        script.textLabel = new GameObject("Label").AddComponent<Text>();
        script.Text = "A";
        script.IsOn = true;
        Assert.Equal("A", script.textLabel.text);
        Assert.True(script.OnSprite.activeSelf);
        Assert.False(script.OffSprite.activeSelf);
        // Start resets the LED to empty text with the off sprite shown.
        led.SendMessage("Start");
        Assert.Equal(string.Empty, script.textLabel.text);
        Assert.False(script.OnSprite.activeSelf);
        Assert.True(script.OffSprite.activeSelf);
    }

    private static GameObject Panel()
    {
        GameObject panel = new GameObject("Panel");
        panel.AddComponent<IndicatorScript>().StatusSprites = new[] { new GameObject("0"), new GameObject("1"), new GameObject("2") };
        return panel;
    }

    private static void AssertShows(GameObject panel, int status)
    {
        IndicatorScript indicator = panel.GetComponent<IndicatorScript>();
        Assert.Equal(status, indicator.Status);
        for (int i = 0; i < 3; i++) Assert.Equal(i == status, indicator.StatusSprites[i].activeSelf);
    }

    [Fact]
    public void BoosterPanelsShowEachStatus()
    {
        PlayerPanelScript panel = new GameObject("Panel").AddComponent<PlayerPanelScript>();
        PlayerPanel2Script panel2 = new GameObject("Panel2").AddComponent<PlayerPanel2Script>();
        panel.JackpotPanel = Panel(); panel.DoublePanel = Panel(); panel.LifePanel = Panel();
        panel2.VowelPanel = Panel(); panel2.ConsonantPanel = Panel(); panel2.TriplePanel = Panel();
        // Each panel gets a status different from its neighbour's, so a setter wired to the wrong
        // panel fails an assert.
        panel.JackpotStatus = 1; panel.DoubleStatus = 2; panel.LifeStatus = 0;
        panel2.VowelStatus = 2; panel2.ConsonantStatus = 0; panel2.TripleStatus = 1;
        AssertShows(panel.JackpotPanel, 1); AssertShows(panel.DoublePanel, 2); AssertShows(panel.LifePanel, 0);
        AssertShows(panel2.VowelPanel, 2); AssertShows(panel2.ConsonantPanel, 0); AssertShows(panel2.TriplePanel, 1);
    }

    [Fact]
    public void RepositionMovesOnlyOnA4To3Screen()
    {
        foreach (int width in new[] { 1024, 1920 })
        {
            // No host is built here, so the screen size is set directly: 1024 by 768 is 4:3, and
            // 1920 by 768 is not.
            Screen.width = width;
            Screen.height = 768;
            GameObject element = new GameObject("Element");
            element.transform.position = new Vector3(1, 2, 0);
            element.AddComponent<RepositionScript>().offset = new Vector3(10, 20, 0);
            element.SendMessage("Start");
            // On 4:3 the expected position is the start plus the offset with z at 1, so (1,2,0)
            // and (10,20,0) give (11,22,1); otherwise the element stays where it was.
            Assert.Equal(width == 1024 ? new Vector3(11, 22, 1) : new Vector3(1, 2, 0), element.GetComponent<RectTransform>().position);
        }
    }

    // Rounds: a new game and the next ones, through the start's objects.
    [Fact]
    public void NewGameLoadsAnUnusedPuzzleOfAChosenCategory()
    {
        GameHost host = Start();
        host.Press("LoadingBar StartNewGame");
        // StartNewGame only begins loading and shows 0%; the frame's Update finishes it, reaching
        // 100% and the puzzle scene.
        Assert.Equal("0%", host.LoadingBar.LoadingText.text);
        host.Frame();
        Assert.Equal("100%", host.LoadingBar.LoadingText.text);
        Assert.Equal("PuzzleScene0403", Scene());
        GameManager2D game = GameManager2D.Instance;
        Assert.Equal(1, game.Round);
        Assert.Equal(5, game.Spins);
        Assert.Contains(Assets(), list => list.Category == game.selectedCategory && Array.IndexOf(list.Puzzles, game.selectedPuzzle) >= 0);
        // The chosen puzzle must belong to the chosen category in the assets and must be written
        // to the used-puzzles log.
        Assert.Contains(game.selectedPuzzle, File.ReadAllText(UsedPuzzlesFile()));
    }

    [Fact]
    public void NextRoundsKeepSpinsAndTheFifthGoesToTheJackpot()
    {
        GameHost host = Start();
        // Spins set before the rounds must survive all of them, unlike a new game, which gives 5.
        GameManager2D.Instance.Spins = 2;
        for (int round = 1; round <= 4; round++)
        {
            host.Press("LoadingBar LoadScene PuzzleScene");
            host.Frame();
            Assert.Equal(round, GameManager2D.Instance.Round);
            Assert.Equal("PuzzleScene0403", Scene());
        }
        // The fifth load goes to the jackpot scene straight away, with no frame needed.
        host.Press("LoadingBar LoadScene PuzzleScene");
        Assert.Equal("JackpotScene0403", Scene());
        Assert.Equal(2, GameManager2D.Instance.Spins);
    }

    // The rules that the rounds rest on.
    [Fact]
    public void UsedPuzzlesAreRefusedAndACorruptLogCountsAsEmpty()
    {
        Start();
        PuzzleManagerScript puzzles = GameManager2D.Instance.GetComponent<PuzzleManagerScript>();
        // A log that is not JSON counts as empty: the first save succeeds, a repeat of the same
        // puzzle is refused, and the log then holds only that one.
        File.WriteAllText(UsedPuzzlesFile(), "not json");
        Assert.True(puzzles.SaveUsedPuzzles("PLAN B"));
        Assert.False(puzzles.SaveUsedPuzzles("PLAN B"));
        Assert.Equal(new[] { "PLAN B" }, puzzles.LoadUsedPuzzles().Puzzles);
    }

    [Fact]
    public void WhenEveryPuzzleIsUsedOneIsTakenAfterTenTries()
    {
        GameHost host = Start();
        UsedPuzzlesList used = new UsedPuzzlesList();
        // Every puzzle in the assets is marked used; the game must still start a round with one of
        // them and leave the log unchanged.
        foreach (PuzzlesList list in Assets()) used.Puzzles.AddRange(list.Puzzles);
        string text = JsonUtility.ToJson(used);
        File.WriteAllText(UsedPuzzlesFile(), text);
        host.Press("LoadingBar StartNewGame");
        Assert.Equal(1, GameManager2D.Instance.Round);
        Assert.Contains(GameManager2D.Instance.selectedPuzzle, used.Puzzles);
        Assert.Equal(text, File.ReadAllText(UsedPuzzlesFile()));
    }

    [Fact]
    public void AMissingCategoryFileLeavesTheRoundAsItWas()
    {
        GameHost host = Start();
        // This points the game at an empty archive, so no category file can be read; the error is
        // logged, and the round and the scene stay as they were.
        Application.dataPath = Path.Combine(folder, "empty.apk");
        ZipFile.Open(Application.dataPath, ZipArchiveMode.Create).Dispose();
        host.Press("LoadingBar StartNewGame");
        host.Frame();
        Assert.Contains("Can not load game data!", log.ToString());
        Assert.Equal(0, GameManager2D.Instance.Round);
        Assert.Equal("MainScene0403", Scene());
    }
}
