/*
 * Shows the running score while a round is live and swaps it for a game-over panel when Game
 * raises OnGameOver. It also sets Game.isStarted when the start event fires.
 */
using UnityEngine;

public class GameUI : MonoBehaviour {
    public GameObject game_over;
    public UILabel GameScore;
    public UISprite GameScoreSprite;
    private int prev_score = 0;

    void Start () {
        Game.OnGameOver += ShowGameOver;
        Game.OnGameStarted += OnGameStarted;
        GameScore.enabled = GameScoreSprite.enabled = Game.isStarted;
    }

    void OnGameStarted() {
        Game.isStarted = true;
        GameScoreSprite.enabled = GameScore.enabled = true;
    }
    
    void Update () {
        if( Game.isStarted && !Game.isOver ) {
            UpdateScore();
        }
    }
    
    void UpdateScore() {
        prev_score = Game.money;
        // "D2" pads to at least two digits, so 7 shows as 07.
        GameScore.text = Game.money.ToString("D2");
    }
    
    public void ShowGameOver() {
        GameScoreSprite.enabled = GameScore.enabled = false;
        NGUITools.AddChild(gameObject, game_over);
    }
}
