/*
 * Draws the main menu from saved player prefs. It shows a name field or the stored name with the
 * last high score. START saves the name and loads scene 1, and RESET deletes every pref and
 * reloads scene 0.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MainMenuController : MonoBehaviour
{
    public MainMenuController()
    {
        scores = new Array();
    }
    public virtual void Start()
    {
        LoadPlayer();
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        GUI.skin = theme;
        // Every rect is offset from the world origin's screen point; with that point at (400,
        // 300), the title rect starts at (310, 200).
        positionX = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0)).x;
        positionY = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0)).y;
        GUI.Label(new Rect(positionX - 90, positionY - 100, 500, 100), "BREAKOUT");
        // With no stored name, as on first launch or after RESET, a 40-character field edits
        // tempPlayerName. Otherwise that field keeps the loaded name, which START saves again.
        if (playerName.Length == 0)
        {
            tempPlayerName = GUI.TextField(new Rect(positionX - 65, positionY - 50, 100, 25), tempPlayerName, 40);
        }
        else
        {
            GUI.Label(new Rect(positionX - 300, positionY - 60, 2000, 100), playerName + ": Last High Score was " + PlayerPrefs.GetInt("highscore"));
        }
        if (GUI.Button(new Rect(positionX - 65, positionY - 15, 100, 100), "START"))
        {
            PlayerPrefs.SetString("PlayerName", tempPlayerName);
            // A new game starts from 0, not from the score a past game carried between levels.
            PlayerPrefs.SetInt("LevelScore", 0);
            Application.LoadLevel(1);
        }
        if (GUI.Button(new Rect(positionX - 65, positionY + 115, 100, 100), "RESET"))
        {
            PlayerPrefs.DeleteAll();
            Application.LoadLevel(0);
        }
    }

    public virtual void LoadPlayer()
    {
        playerName = PlayerPrefs.GetString("PlayerName");
        tempPlayerName = playerName;
    }

    public GUISkin theme;

    private float positionX;

    private float positionY;

    private string topScoreDisplay;

    public string tempPlayerName;

    public string playerName;

    public Array scores;

    public virtual void Main()
    {
    }
}
