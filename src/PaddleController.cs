using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class PaddleController : MonoBehaviour
{
    /// <summary>
    /// Lives, score and the game state are static, so bricks, bearings and pickups reach them
    /// through the static methods. Start resets them for each level.
    /// </summary>
    [NonSerialized]
    public static int paddleLives = 3;

    [NonSerialized]
    public static float ScreenBorder = 55;

    public int paddleSpeed;

    public Rigidbody paddleBearing;

    public GUISkin scoreboardSkin;

    private float marginLeft;

    private float marginRight;

    private float marginTop;

    private float marginBottom;

    private float amountToMoveHorizontally;

    private Rigidbody attachedBearing;

    [NonSerialized]
    public static int score;

    private float timer;

    private string playerName;

    private int TopScore;

    private int count;

    private bool scoreSaved;

    [NonSerialized]
    public static bool gameOver;

    [NonSerialized]
    public static bool gameWon;

    public virtual void Start()
    {
        //Settingup Margins
        CalculateMargins();
        LoadPlayer();
        LoadPastHighScore();

        //Set bools for playering Game
        gameOver = false;
        gameWon = false;

        //Carry over score from last level 
        if (PlayerPrefs.GetInt("LevelScore") != 0)
            score = PlayerPrefs.GetInt("LevelScore");
        else score = 0;

        //reset lives
        paddleLives = 3;
    }

    public virtual void CalculateMargins()
    {
        // The one-unit inset from each wall keeps the paddle's edges clear of the wall colliders.
        marginLeft = GameObject.FindGameObjectWithTag("LeftWall").transform.position.x + 1;
        marginRight = GameObject.FindGameObjectWithTag("RightWall").transform.position.x - 1;
        marginBottom = Camera.main.ScreenToWorldPoint(new Vector3(0, ScreenBorder, 0)).y;
        marginTop = Camera.main.ScreenToWorldPoint(new Vector3(0, (Screen.height - ScreenBorder * 2), 0)).y;
    }

    public virtual void SpawnBearing()
    {
        //check if a prefab has been assigned assigned to Ball Prefab
        if (paddleBearing != null)
        {
            //create a new ball and assign it to the ball object
            attachedBearing = (Rigidbody)Instantiate(paddleBearing, transform.position + new Vector3(0, 0.75f), Quaternion.identity);
        }
    }
    /// <summary>
    /// Add 0's at start of number depending on width passed in eg 000
    /// </summary>
    public virtual string zeroFill(int number, int width)
    {
        // An Array of width+1 empty elements joined by "0" gives width zeros, e.g. width 2 gives
        // "00".
        string pad = new Array(1 + width).join("0");
        // The padded number keeps its last width digits, or all the digits of a longer number.
        string padded = pad + number;
        return padded.Substring(Math.Min(padded.Length - width, width));
    }

    public virtual void Update()
    {
        checkGameOver();
        checkLevelComplete();
        //Saves the current high score if the escape key is pressed.
        if (Input.GetKeyDown("escape"))
        {
            SaveScore();
            if (!gameWon)
                gameOver = true;
        }

        //If game is not over or won move the paddle
        if (!gameOver && !gameWon)
        {
            //check to see if there is a ball in the scene 
            if (GameObject.FindWithTag("Bearing") == null)
                //spawn a ball
                SpawnBearing();
            amountToMoveHorizontally = Input.GetAxis("Horizontal") * paddleSpeed * Time.deltaTime;
            transform.Translate(Vector3.right * amountToMoveHorizontally);
            // Clamping uses half the rendered width so the whole paddle stays inside the margins.
            // For example, with marginLeft -9 and width 2, the centre stays at -8 or more.
            if (transform.position.x - renderer.bounds.size.x / 2 < marginLeft)
            {
                Vector3 leftPosition = transform.position;
                leftPosition.x = marginLeft + renderer.bounds.size.x / 2;
                transform.position = leftPosition;
            }
            if (transform.position.x + renderer.bounds.size.x / 2 > marginRight)
            {
                Vector3 rightPosition = transform.position;
                rightPosition.x = marginRight - renderer.bounds.size.x / 2;
                transform.position = rightPosition;
            }
            if (attachedBearing)
            {
                // A held bearing follows the paddle every frame until space is pressed.
                attachedBearing.position = transform.position + new Vector3(0, 0.75f);
                if (Input.GetKeyDown("space"))
                {
                    // On release the bearing becomes physics-driven and gets 300 upward plus up to
                    // ±300 sideways from the horizontal axis. It is then no longer tracked.
                    attachedBearing.isKinematic = false;
                    attachedBearing.AddRelativeForce(300 * Input.GetAxis("Horizontal"), 300, 0);
                    attachedBearing = null;
                }
            }
        }
        //If game is over save score and return to the main menu after 5 secs
        if (gameOver && !gameWon)
        {
            SaveScore();
            // The timer is an instance field, so each freshly loaded scene starts counting from 0.
            timer += UnityEngine.Time.deltaTime;
            if (timer > 5)
                Application.LoadLevel(0);
        }
        //If game is won save score and load the next level after 5 secs
        if (gameWon && !gameOver)
        {
            //Save score to be used again next level
            PlayerPrefs.SetInt("LevelScore", score);
            SaveScore();

            //Checks if player is at last level and redirect to main menu if they complete level
            if (Application.loadedLevel + 1 < Application.levelCount)
            {
                timer += UnityEngine.Time.deltaTime;
                if (timer > 5)
                    Application.LoadLevel(Application.loadedLevel + 1);
            }
            else
            {
                timer += UnityEngine.Time.deltaTime;
                if (timer > 5)
                    Application.LoadLevel(0);
            }
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Only in scene 2, the bearing gets a sideways push in proportion to how far from the
        // paddle centre it struck. For example, 0.5 to the right gives a force of 150 to the
        // right.
        if (Application.loadedLevel == 2)
        {
            ContactPoint[] contacts = collision.contacts;
            for (int i = 0; i < contacts.Length; i++)
            {
                if (contacts[i].thisCollider == collider)
                {
                    float offset = contacts[i].point.x - transform.position.x;
                    contacts[i].otherCollider.rigidbody.AddForce(300 * offset, 0, 0);
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        GUI.skin = scoreboardSkin;
        float centerX = Camera.main.WorldToScreenPoint(new Vector3(0, 0, 0)).x;
        // Labels are positioned from the top wall, so a "TopWall" object must exist in every level
        // scene.
        float topWallY = GameObject.FindGameObjectWithTag("TopWall").transform.position.y;
        if (!gameOver && !gameWon)
        {
            //Score Label 
            GUI.Label(new Rect(centerX - 170, topWallY + 50, 200, 100), zeroFill(score, 2));
            //Lives Label
            GUI.Label(new Rect(centerX + 15, topWallY + 50, 200, 100), zeroFill(paddleLives, 0));
            //Level Label
            GUI.Label(new Rect(centerX + 170, topWallY + 50, 200, 100), zeroFill(Application.loadedLevel, 0));
        }

        if (gameOver && !gameWon)
        {
            GUI.Label(new Rect(centerX - 210, topWallY + 50, 500, 100), "GAME OVER");
        }

        if (gameWon && !gameOver)
        {
            GUI.Label(new Rect(centerX - 320, topWallY + 50, 1500, 500), "LEVEL " + Application.loadedLevel + " COMPLETE");
        }
    }
    /// <summary>
    /// Add to paddle lives and save to player pref
    /// </summary>
    public static void addLives()
    {
        // The "Lives" pref is written here, but Start always resets lives to 3.
        paddleLives++;
        PlayerPrefs.SetInt("Lives", paddleLives);
    }
    /// <summary>
    /// Remove a paddle life and check whether the game is over
    /// </summary>
    public static void decrementLives()
    {
        paddleLives--;
        checkGameOver();
    }
    /// <summary>
    /// Add score when brick destroyed
    /// </summary>
    public static void incrementScore()
    {
        score++;
    }

    public static bool getGameOver()
    {
        return gameOver;
    }

    public static void checkGameOver()
    {
        // The game ends only at exactly zero lives. This is checked both from decrementLives and
        // every Update.
        if (paddleLives == 0)
        {
            gameOver = true;
            gameWon = false;
        }
    }

    public static void checkLevelComplete()
    {
        // A level is won once no "Brick"-tagged objects remain.
        GameObject[] bricks = GameObject.FindGameObjectsWithTag("Brick");
        if (bricks.Length == 0)
        {
            gameWon = true;
            gameOver = false;
        }
    }

    public virtual void SaveScore()
    {
        // Update calls this on every frame of a game's end, so the score goes into the table once.
        if (scoreSaved)
            return;
        scoreSaved = true;
        // This reads slots score0 to score4 (a missing key reads as 0) and appends the current
        // score. After sorting and reversing, all six values are written back to score0 to score5.
        Array myScores = new Array();
        int i = 0;
        for (; i < 5; i++)
        {
            myScores[i] = PlayerPrefs.GetInt("score" + i);
        }
        myScores.Push(score);
        myScores.Sort().Reverse();
        // The high score is the first element of the reordered list, the highest.
        PlayerPrefs.SetInt("highscore", (int)myScores[0]);
        int counter = 0;
        foreach (int savedScore in myScores)
        {
            print(myScores[i]);
            PlayerPrefs.SetInt("score" + counter, savedScore);
            counter++;
        }
    }

    public virtual void LoadPastHighScore()
    {
        TopScore = PlayerPrefs.GetInt("highscore");
    }

    public virtual void LoadPlayer()
    {
        playerName = PlayerPrefs.GetString("PlayerName");
    }

    public virtual void Main()
    {
    }
}
