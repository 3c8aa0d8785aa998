/*
 * Holds the game's shared state: the period, the scrolling speed, the score and the coins. It
 * raises static events for start, main menu, death, pause and resume, which other components
 * subscribe to. Each Call method sets the period first, and changes the speed and raises its event
 * only if the event has subscribers. During Play, Update adds time-based score. Coins arrive
 * through PlayerController's event and also count as score. On death, records are updated and
 * saved.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class GameController : MonoBehaviour
{
    public static GameController instance = null;

    public bool CheatMod;
    public GamePeriod currentGamePeriod;
    public SaveLoadData.Location currentLocation;
    public int locationsCount;
    public float layerMovementSpeed;
    public float increscentSpeed;
    public bool isMovementIncrescent=false;
    public float multiplier;
    public int score;
    public Text scoreText;
    public ZoomingAnimation scoreTextAnim;
    public int coins = 0;
    public Text coinsText;
    public ZoomingAnimation coinsTextAnim;

    public GameObject helpPanel;
    public GameObject facebookLoginButton;
    public Text endMenuScoreText;                       // For End menu activation

    public GameObject[] players;
    private GameObject currentPlayer;
    public Vector3 startPlayerPosition;

    [HideInInspector]
    public float curTimeScore;

    public int balloonsCount;
    
    private float startLayerMovement;
    private float gameLayerMovementSpeed;

    public GameObject HelpArrow;
    public Button pauseButton;

    public delegate void StartGameHandler();
    public static event StartGameHandler StartGameEvent;

    public delegate void MainMenuHandler();
    public static event MainMenuHandler MainMenuEvent;

    public delegate void PauseHandler();
    public static event PauseHandler PauseEvent;

    public delegate void DeathEventHandler();
    public static event DeathEventHandler DeathEvent;

    public delegate void ResumeEventHandler();
    public static event ResumeEventHandler ResumeEvent;

    void Awake()
    {
        Application.targetFrameRate = 60;
        if (instance == null)
            instance = this; // Need for GameController 

        currentLocation = SaveLoadData.Location.FieldsLoc;

        scoreTextAnim = scoreText.gameObject.GetComponent<ZoomingAnimation>();
        coinsTextAnim = coinsText.gameObject.GetComponent<ZoomingAnimation>();

        currentGamePeriod = GamePeriod.MainMenu;
        // Saved so that starting a round or returning to the menu resets the speed.
        startLayerMovement = this.layerMovementSpeed;
        curTimeScore = 0;

        coins = 0;

        // These counts let the sprite components check their array sizes against the enums.
        locationsCount = Enum.GetNames(typeof(SaveLoadData.Location)).Length;
        balloonsCount = Enum.GetNames(typeof(SaveLoadData.Balloon)).Length;

        FacebookLoginHandler();
    }

    void OnEnable()
    {
        PlayerController.PickCoinsEvent += AddCoins;

    }

    void OnDisable()
    {
        PlayerController.PickCoinsEvent -= AddCoins;
    }

    void Update()
    {
        // The speed ramps up by a fixed amount per frame, so the ramp depends on frame rate. For
        // example, 0.001 a frame from 1 reaches 3 after 2000 frames, about 33 s at 60 fps.
        if (isMovementIncrescent && layerMovementSpeed < 3)
        {
            layerMovementSpeed += increscentSpeed;
        }

        if (currentGamePeriod == GamePeriod.Play)
        {
            
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CallPauseEvent();
            }
            AddScore();     //Add score if there are not added coins
        }

       
    }

    public void CallStartGameEvent()
    {
        currentGamePeriod = GamePeriod.Play;
        if (StartGameEvent != null)
        {
            if (currentPlayer != null)
                Destroy(currentPlayer);
            // The new player is created before StartGameEvent, so the handlers run after it
            // exists.
            NewPlayer();
            StartGameEvent();
            layerMovementSpeed = startLayerMovement;
            isMovementIncrescent = true;
            score = 0;
            coins = 0;
            coinsText.text = coins.ToString();
        }
        // The help panel only appears while the saved total distance is 0.
        if (SaveLoadData.instance.data.distance == 0)
        {
            ShowHelpPanel();
        }
    }

    public void CallMainMenuEvent()
    {
        currentGamePeriod = GamePeriod.MainMenu;
        FacebookLoginHandler();

        if (MainMenuEvent != null)
        {
            layerMovementSpeed = startLayerMovement;
            isMovementIncrescent = false;
            MainMenuEvent();
            if (currentPlayer != null)
                Destroy(currentPlayer);
        }
    }

    public void CallDeathEvent()
    {
        currentGamePeriod = GamePeriod.GameOver;
        if (DeathEvent != null)
        {
            // Zero speed halts enemies and layers until the next start.
            layerMovementSpeed = 0;
            isMovementIncrescent = false;
            // The whole round's score counts toward this mission only when no coins were
            // collected.
            if (coins == 0)
            {
                MissionsController.instance.AddProgress(MissionsController.MissionType.DistanceWithoutCoins, score);
            }
            if (score < 22)
            {
                MissionsController.instance.AddProgress(MissionsController.MissionType.BlowupIn5Second, 1);
            }
  
            // A new record for this location goes to GameOverUpdate and the leaderboard. Otherwise
            // only the coins are stored.
            if (score > SaveLoadData.instance.data.records[currentLocation])
            {
                endMenuScoreText.text ="New Highscore";
                SaveLoadData.instance.GameOverUpdate(coins, new KeyValuePair<SaveLoadData.Location, int>(currentLocation, score));
                LeaderboardData.instance.NewPlayerRecord(currentLocation, score);
                MissionsController.instance.AddProgress(MissionsController.MissionType.BeatHighscore, 1);
            }
            else
            {
                endMenuScoreText.text = "Score";
                SaveLoadData.instance.GameOverUpdate(coins);
            }
            // Handlers run after the save data is updated and before it is written.
            DeathEvent();
            SaveLoadData.instance.Save();
        }
    }

    public void CallPauseEvent()
    {
        currentGamePeriod = GamePeriod.Pause;
        if (PauseEvent != null)
        {
            isMovementIncrescent = false;
            PauseEvent();
            // The speed is stored after the pause handlers run, then zeroed. CallResumeEvent
            // restores it.
            gameLayerMovementSpeed = layerMovementSpeed;
            layerMovementSpeed = 0;
        }
    }

    public void CallResumeEvent()
    {
        currentGamePeriod = GamePeriod.Play;
        if (PauseEvent != null)
        {
            isMovementIncrescent = true;
            ResumeEvent();
            // Without a previous pause this restores whatever was last stored, 0 by default.
            layerMovementSpeed = gameLayerMovementSpeed;
        }
    }

    /// <summary>
    /// With 0, the score rises by one once at least multiplier seconds have passed since the last
    /// tick, and the saved distance goes up too. For example, a multiplier of 0.5 gives about two
    /// points a second. A nonzero amount is added at once and leaves the timer and the distance
    /// unchanged.
    /// </summary>
    public void AddScore(int addScore = 0)
    {
        if(addScore == 0 && (Time.time - curTimeScore) >= multiplier )
        {
            score++;
            SaveLoadData.instance.data.distance++;
            MissionsController.instance.AddProgress(MissionsController.MissionType.Distance, 1);
            MissionsController.instance.AddProgress(MissionsController.MissionType.ScoreInRound, 1);
            scoreText.text = score.ToString();
            curTimeScore = Time.time;
            
            
        }
        else if(addScore != 0)
        {
            score += addScore;
            scoreText.text = score.ToString();
            MissionsController.instance.AddProgress(MissionsController.MissionType.ScoreInRound, addScore);
            
        }
    }

    public void AddCoins(int sumOfCoin = 1)
    {
        MissionsController.instance.AddProgress(MissionsController.MissionType.PickCoins, sumOfCoin);
        MissionsController.instance.AddProgress(MissionsController.MissionType.PickCoinsInRound, sumOfCoin);
        coins += sumOfCoin;
        coinsText.text = coins.ToString();
        coinsTextAnim.Play();
        scoreTextAnim.Play();
        // Each coin adds the same amount to the score. A sum of 0 would fall into the time-based
        // branch.
        AddScore(sumOfCoin);
    }

    /// <summary>
    /// Runs on both pause and resume of the app. On resume the period is already Pause, so nothing
    /// happens.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (currentGamePeriod == GamePeriod.Play)
            CallPauseEvent();
    }

    void ShowHelpPanel()
    {
        helpPanel.SetActive(true);
    }

    private void NewPlayer()                // Create a new player. And if there are any player in the scene, destroy it.
    {
        GameObject Player = GameObject.FindGameObjectWithTag("Player");
        if (Player != null)
            Destroy(Player);
        // The players array must follow the order of the Balloon enum.
        currentPlayer = Instantiate(players[(int)SaveLoadData.instance.data.currentBalloon], startPlayerPosition, Quaternion.identity) as GameObject;
    }

    public void FacebookLoginHandler()
    {
        if (GS.GSPlatform == null)
        {
            Debug.Log("FacebookLoginHandler: GSPlatform is null");
            facebookLoginButton.SetActive(true);
            return;
        }

        // The login button shows when the platform is missing or its token is "0" or empty.
        if ((GS.GSPlatform.AuthToken == "0" || GS.GSPlatform.AuthToken == string.Empty))
        {
            Debug.Log("FacebookLoginHandler: AuthToken is empty");
            facebookLoginButton.SetActive(true);
        }
        else
        {
            Debug.Log("FacebookLoginHandler: AuthToken is \""+GS.GSPlatform.AuthToken+"\"");
            facebookLoginButton.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the help only once, tracked by a PlayerPrefs key. It freezes time, blocks the pause
    /// button, enters Pause and shows the arrow, then returns whether it did so. HideShieldHelp
    /// reverses this and is called when HelpArrow is disabled.
    /// </summary>
    public bool ShowShieldHelp()
    {
        if (!PlayerPrefs.HasKey("ShieldHelpWasShown"))
        { 
            PlayerPrefs.SetInt("ShieldHelpWasShown", 1);
            pauseButton.interactable = false;
            Time.timeScale = 0;
            currentGamePeriod = GamePeriod.Pause;
            this.HelpArrow.SetActive(true);
            return true;
        }
        return false;
    }

    public void HideShieldHelp()
    {
        Time.timeScale = 1;
        currentGamePeriod = GamePeriod.Play;
        pauseButton.interactable = true;
    }

    public enum GamePeriod { MainMenu, Pause, Play, GameOver }
}
