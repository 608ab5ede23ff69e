/*
 * Static helpers that save and load a used-puzzle list and a game snapshot as JSON in the
 * persistent data path. The used-puzzle list lives in a static field that SavePuzzles appends to
 * and LoadPuzzles replaces from disk. LoadPuzzles needs to run before the first save, or the file
 * is rewritten with only the in-memory entries.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;


public static class SaveLoadScript
{
     public static List<string> usedPuzzles = new List<string>();

    public static void SavePuzzles(string puzzle)
    {
        usedPuzzles.Add(puzzle);

        // The wrapper holds the static list itself, so each write stores every puzzle added since
        // the last load.
        UsedPuzzlesList list = new UsedPuzzlesList() { Puzzles = usedPuzzles };
        File.WriteAllText(Application.persistentDataPath + "/usedPuzzles.txt", JsonUtility.ToJson(list));

    }

    public static void LoadPuzzles()
    {
        if (File.Exists(Application.persistentDataPath + "/usedPuzzles.txt"))
        {
            try
            {
                UsedPuzzlesList data = JsonUtility.FromJson<UsedPuzzlesList>(File.ReadAllText(Application.persistentDataPath + "/usedPuzzles.txt"));

                // A missing file, unparseable JSON or a null list leaves the in-memory list as it
                // was.
                if (data != null && data.Puzzles != null) usedPuzzles = data.Puzzles;
            }
            catch (ArgumentException)
            {
            }
        }
    }


    public static void SaveGameState()
    {
        GameState state = CreateGameState();
        File.WriteAllText(Application.persistentDataPath + "/SavedGame.txt", JsonUtility.ToJson(state));
        Debug.Log(Application.persistentDataPath + "/SavedGame.txt");
    }



    public static GameState LoadGameState()
    {
        if (File.Exists(Application.persistentDataPath + "/SavedGame.txt"))
        {
            try
            {
                GameState data = JsonUtility.FromJson<GameState>(File.ReadAllText(Application.persistentDataPath + "/SavedGame.txt"));

                if (data != null) return data;
            }
            catch (ArgumentException)
            {
            }
        }

        // Falls back to a fresh GameState with default values when the file is missing, is not
        // valid JSON or parses as null.
        return new GameState();
    }

    static GameState CreateGameState()
    {
        // Only Round and GlobalScore are copied from GameManager2D; every other GameState field
        // keeps its default.
        GameState data = new GameState()
        {
            Round = GameManager2D.Instance.Round,
            GlobalScore = GameManager2D.Instance.GlobalScore
        };

        return data;
    }
}

[Serializable]
public class GameState
{
    public int Round;
    public int GlobalScore;
    public int LocalScore;
    public int Spins;
    public int JackpotStatus;
    public int SecondChangeStatus;
    public int DoubleScoreStatus;
    public int TripleScoreStatus;
    public int FreeVowelStatus;
    public int FreeConsonantStatus;
    public string Category;
    public string Puzzle;
    public List<string> usedLetters;
    public float WheelRotation;
}
