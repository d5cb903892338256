using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Central state machine. It switches canvases per GameState, keeps score and gems, and schedules
/// ads between rounds.
/// </summary>
public class GameController : MonoBehaviour
{

    public static GameController Instance;

    public GameObject ShopBtn;

    public GameOver gameOver;

    public enum GameState
    {
        MENU,
        SHOP,
        GAME,
        SETTINGS,
        PAUSE,
        STATS,
        DEAD,
        TUTORIAL
    }

    public delegate void LifeCircleCallback();
    public event LifeCircleCallback onApplicationQuit;
    public event LifeCircleCallback onUpdate;
    public event LifeCircleCallback onGUI;


    [Header("Controllers / Managers")]

    public CanvasManager CM;
    public ChunkManager ChM;
    public FunnyFactsController FFC;
    public AdManager adManager;
    public TextManager TM;
    public PlayerPrefsManager PPM;
    public StatsManager SM;

    /********** Important Values **********/

    [Header("Player Values")]
    public Transform PlayerInitialPos;
    private GameObject Player;					//Player prefab reference

    [Header("Score Management")]
    public static int SCORE;			//Core State Variables, that are shared across scripts
    public static int bestScore;
    public static int GEMS;
    public static int CURR_GEMS;
    public static int COUNT;
    private int previousGEMS;

    /// <summary>
    /// Static, so the state outlives this instance. It is reset to MENU in Start through SetMenu.
    /// </summary>
    public static GameState gameState = GameState.MENU;							//Defines whether we are using the MENU, SHOP or OUTGAME

    public UserData userDatas;

    public bool IsShowLog;

    private float currTimer;

    public BuildVersion CurrVersion = BuildVersion.VersionNumber;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
        userDatas = new UserData();
    }

    void Start()
    {
        TM = GetComponent<TextManager>();
        PPM = GetComponent<PlayerPrefsManager>();
        Player = GameObject.FindGameObjectWithTag("Player");					//Gets the player prefab

        Invoke("SetTimeScale", 0.5f);

        SCORE = 0;
        bestScore = PPM.LoadBestScore();
        GEMS = PPM.LoadGems();															//Load stored and persistent values

        SetMenu();

    }

    //Changes the state of the game to menu
    public void SetMenu()
    {
        gameState = GameState.MENU;

        CM.SetMenuCG();
        TM.UpdateMenuTexts();
    }

    //Changes the state of the game to game
    public void SetGame()
    {
        Player.Get<PlayerController>().SetKinematic(false);

        // The first launch routes to the tutorial with time frozen (timeScale 0). The flag is
        // saved first, so the tutorial shows only once per install.
        if (PlayerPrefs.GetInt("FIRSTLAUNCH") == 1)
        {
            gameState = GameState.GAME;
            CM.SetGameCG();
            SCORE = 0;
            // Rounds run 30% faster than real time.
            Time.timeScale = 1.0f + 0.3f;
        }
        else
        {
            PlayerPrefs.SetInt("FIRSTLAUNCH", 1);
            gameState = GameState.TUTORIAL;
            TutorialManager.tutorialPhase = TutorialManager.tutoPhase.THROTTLE;
            CM.SetTutorialCG();
            Time.timeScale = 0.0f;
        }
    }

    void TimeScaleOne()
    {
        Time.timeScale = 1.0f + 0.3f;
    }

    //Changes the state of the game to shop
    public void SetShop()
    {
        gameState = GameState.SHOP;

        CM.SetShopCG();
        ShopManager.Instance.UpdateItemList();
        // Gems are saved after UpdateItemList has reloaded them into the shop, so the shop shows
        // the previously saved value.
        PPM.SaveGems(GEMS);

    }

    public void SetSettings()
    {
        gameState = GameState.SETTINGS;

        CM.SetSettingsCG();
    }

    public void SetStats()
    {
        gameState = GameState.STATS;

        CM.SetStatsCG();
    }

    //Changes the state of the game to pause
    public void SetPause()
    {
        gameState = GameState.PAUSE;

        CM.SetPauseCG();
    }

    public void SetMenuFromPause()
    {
        gameState = GameState.MENU;

        CM.SetMenuCG();
        ResetPlayerAndRoad();
        TM.UpdateMenuTexts();
        PPM.SaveBestScore(bestScore);
        PPM.SaveGems(GEMS);
        FFC.NewFunnyFact();
    }

    public void Replay()
    {
        ResetPlayerAndRoad();
        TM.UpdateMenuTexts();
        PPM.SaveBestScore(bestScore);
        PPM.SaveGems(GEMS);
        FFC.NewFunnyFact();
        SetGame();
    }

    

    int GameCount = 0;
    bool InterFlag;
    bool VideoFlag;
    //Changes the state of the game to game over
    public void SetGameOver()
    {
        // Ad schedule by round count: a video on rounds 10, 20 and so on, and an interstitial on
        // rounds 5, 15 and so on.
        GameCount++;
        Debug.Log("次数"+GameCount);
        if (GameCount%10==0)
        {
            Debug.Log("进入视频判断");
            ShowVideo();
        }
        else if (GameCount % 10 == 5)
        {
            Debug.Log("进入插屏判断");
            ShowInter();
        }
        
        CM.SetGameOverCG();
        gameOver.UpdateNum();
        ResetPlayerAndRoad();
    }

    private void ShowInter()
    {
        if (!Ad.AdsSystem.GetInstance().IsInterFlag)
        {
            if (!InterFlag)
            {
                InterFlag = true;
                // If no ad is ready the first time, the count is stepped back, so the next game
                // over lands on the same ad slot. A second failure in a row falls back to the
                // other ad type.
                GameCount--;
                Ad.AdsSystem.GetInstance().Log("插屏失败," + GameCount);
              
            }
            else
            {
                Ad.AdsSystem.GetInstance().Log("插屏失败,展示视频");
                if (Ad.AdsSystem.GetInstance().IsVideoFlag)
                {
                    Ad.AdsSystem.GetInstance().ShowVideo();
                }
            }
        }
        else
        {
            InterFlag = false;
            Ad.AdsSystem.GetInstance().ShowInter();
        }
    }

    private void ShowVideo()
    {
        if (!Ad.AdsSystem.GetInstance().IsVideoFlag)
        {
            if (!VideoFlag)
            {
                VideoFlag = true;
                GameCount--;

                Ad.AdsSystem.GetInstance().Log("视频失败," + GameCount);
            }
            else
            {
                if (Ad.AdsSystem.GetInstance().IsInterFlag)
                {
                    Ad.AdsSystem.GetInstance().ShowInter();
                }
            }
        }
        else
        {
            VideoFlag = false;
            // The listener removes itself on the first "VIDEO_INFO" event, so each shown video
            // handles exactly one result.
            EventManager.Instance.AddEventListener("VIDEO_INFO", GameOverVideo);
            Ad.AdsSystem.GetInstance().ShowVideo();
        }
    }

    private void GameOverVideo(object param)
    {
        EventManager.Instance.RemoveEventListener("VIDEO_INFO", GameOverVideo);

        switch (param.ToString())
        {
            case "SUCCEED":
                Debug.Log("视频显示成功");
                break;

            case "FAILURE":
                // A failed video is treated like an unavailable one: the retry flag is set and the
                // count is stepped back.
                VideoFlag = true;
                GameCount--;
                Debug.Log("视频显示失败");
                break;

            default: break;
        }
    }

    private void SetTimeScale()
    {
    }


    void Update()
    {
        if (this.onUpdate != null)
            this.onUpdate();
        // Distance score is the player's x position divided by 3. Example: x = 31.5 gives a score
        // of 10.
        float x = Player.transform.position.x / 3;

        if (gameState == GameState.MENU || gameState == GameState.SETTINGS || gameState == GameState.STATS)
        {
            // This check runs only while the bike is tilted. It snaps the bike back to its start
            // pose on the menu, settings and stats screens.
            if (Player.transform.localEulerAngles != Vector3.zero)
            {
                Player.transform.position = PlayerInitialPos.position; 				//We don't want the player to move when we are on the menu.
                Player.transform.localEulerAngles = Vector3.zero;
            }

        }
        else if (gameState == GameState.GAME)
        {
            // The score only ever rises, and rolling backwards keeps it. It drops to 0 when x falls
            // to 0 or below.
            if((int)x > 0 && SCORE <= (int)x)
            {
                SCORE = (int)x;
            }
            else if ((int)x <= 0)
            {
                SCORE = 0;
            }

            if (bestScore<SCORE)
            {
                bestScore = SCORE;
            }



        // Saves only when the gem count changed, which avoids a PlayerPrefs write every frame.
        if (previousGEMS != GEMS)
            {
                PPM.SaveGems(GEMS);
                previousGEMS = GEMS;
            }															//When playing the game we want to update the values of our score and gems prefab for when we return to the SHOP or MENU.

        }
        else if (gameState == GameState.SHOP)
        {
            TM.UpdateShopTexts();															//Update amount of gems text on the shop scene
        }
    }

    /// <summary>
    /// True shows the Light and point children and false hides them.
    /// </summary>
    public void SetShopLight(bool isShow)
    {
        ShopBtn.transform.Find("Light").gameObject.SetActive(isShow);
        ShopBtn.transform.Find("point").gameObject.SetActive(isShow);
    }

    //Resets the player to his initial position.
    public void ResetPlayerAndRoad()
    {
        Player.transform.position = PlayerInitialPos.position;
        Player.transform.localEulerAngles = Vector3.zero;

        ChM.ResetRoad();
    }

    public void ExitApp()
    {
        Application.Quit();
    }



    void OnGUI()
    {
        if (this.onGUI != null)
            this.onGUI();
    }
    public void OnApplicationQuit()
    {
    }

}
