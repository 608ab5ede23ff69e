/*
 * Keeps the game's shared state (round, score, spins, sound, chosen category and puzzle) on the
 * one instance held in Instance; Awake destroys the object of any later copy, and
 * SelectRandomPuzzle hands off to the PuzzleManagerScript on the same object.
 */
using UnityEngine;

public class GameManager2D : MonoBehaviour {

    public static GameManager2D Instance;

    public int Round;
    public int GlobalScore;
    public int Spins;
    public bool IsSoundOn = true;
    public string selectedPuzzle;
    public string selectedCategory;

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
    }

    public void SelectRandomPuzzle()
    {
        GetComponent<PuzzleManagerScript>().LoadPuzzles();
    }
}
