/*
 * Holds the round's global state in static fields and raises the start and game-over events that
 * other components subscribe to. Missiles add to money and call GameOver when the player is hit.
 * GameUI reacts to both events, and Restart reactivates the player and raises OnGameStarted again.
 * The best score is stored in PlayerPrefs under "best".
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


public class Game : MonoBehaviour {
    public static bool isStarted;
    public static bool isOver;
    public static int money;
    public static int share_money;
    public static int best_money;

    private static PlayerController _player;
    public static PlayerController player {
        get {
            // The player is looked up lazily and cached; the search repeats on each access while
            // none has been found.
            if( Game._player == null ) {
                Game._player = GameObject.FindObjectOfType<PlayerController>();
            }
            return Game._player;
        }
    }
    
    public static int sessions = 0;
    
    public static event GameEventDelegate OnGameStarted;
    public static event GameEventDelegate OnGameOver;
    
    void Start () {
        isOver = false;
        Game.money = 0;
        best_money = PlayerPrefs.HasKey("best") ? PlayerPrefs.GetInt("best") : 0;
    }
    
    public static void GameOver() {
        isOver = true;
        share_money = money;
        if( money > best_money ) {
            PlayerPrefs.SetInt("best", money);
        }
        OnGameOver();
    }

    void Update () {
    }
    
    public static void ShakeCamera(float t, float i) {
        FollowTarget cam = FindObjectOfType<FollowTarget>();
        if( cam != null ) {
            cam.Shake(t, i);
        }
    }

    public void StartGame() {
        if( OnGameStarted != null ) {
            OnGameStarted();
        }
    }
        
    public static void Restart() {
        Game.money = 0;
        Game.sessions++;
        // Once 15 restarts have been counted, achievement progress is reported as complete on
        // every further restart.
        if( sessions >= 15 ) {
            Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f, 
		        (bool status) => {
            });
        }
        Game.isOver = false;
        player.gameObject.SetActive(true);
        if( OnGameStarted != null ) {
            OnGameStarted();
        }
    }
}
