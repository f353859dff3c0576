/*
 * Drives the game through Player.Run with commands such as 'click Splash', 'tap' or 'wait 0.5',
 * then checks named scene objects, Game's static fields, PlayerPrefs and the captured console
 * text. The constructor resets shared state before every test. The helpers read the player's x, a
 * label's text or a button's enabled flag by object name, or clone the spawner's missile prefab
 * beside the player. Sound, ads, purchases, Android calls and Play Games are checked through the
 * lines they print, tagged '[audio]', '[ads]', '[store]', '[android]' and '[play games]'. Parallel
 * runs are turned off for the assembly because every test shares this static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Soomla.Store;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the player's levels, then the rules they rest on. Each test begins like a fresh launch.
public class JobTests {
    /// <summary>
    /// Receives everything written to Console after the constructor redirects it, and checks search
    /// it with Contains or Regex.Matches.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Order matters: the prefs file is deleted before Launch, so nothing saved by another test is
    /// read back. The seed is fixed after Launch, so the random draws the tests rely on repeat.
    /// Console is redirected last, so lines printed while launching are not in output.
    /// </summary>
    public JobTests() {
        PlayerPrefs.DeleteAll();
        Player.Launch();
        Random.seed = 7;
        Console.SetOut(output);
    }

    /// <summary>
    /// Every reply has to start with 't=', so a command that gets any other reply fails the test at
    /// that command.
    /// </summary>
    static void Run(params string[] commands) {
        foreach (string command in commands) {
            Assert.StartsWith("t=", Player.Run(command));
        }
    }

    static float X() {
        return Game.player.transform.position.x;
    }

    static string Label(string name) {
        return GameObject.Find(name).GetComponent<UILabel>().text;
    }

    static bool Enabled(string button) {
        return GameObject.Find(button).GetComponent<UIButton>().enabled;
    }

    // A missile from the spawner's prefab, dropped beside the player (dx 0 falls on it).
    static void Drop(float dx) {
        Object.Instantiate(Object.FindObjectOfType<DangerSpawner>().missilePrefab, new Vector3(X() + dx, -1.5f), Quaternion.identity);
    }

    // Scores 1, then a missile ends the run.
    static void ScoreOneAndDie() {
        // The first missile lands 5 units away and scores without touching the player, and half a
        // second lets it land before the second falls on the player.
        Drop(5);
        Run("wait 0.5");
        Drop(0);
        Run("wait 0.2");
    }

    [Fact]
    public void SplashLoadsGameplay() {
        Run("click Splash", "wait 0.1");
        Assert.Null(GameObject.Find("Splash"));
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void StartButtonFadesTheStartScreenAndStartsTheRun() {
        // At 0.1 s the start screen is mid-fade, with the logo above y 1.5 and the panel alpha
        // below 1. 0.2 s later the run has begun.
        Run("click Splash", "click StartButton", "wait 0.1");
        Assert.True(GameObject.Find("Logo").transform.position.y > 1.5f);
        Assert.True(GameObject.Find("StartScreen").GetComponent<UIPanel>().alpha < 1);
        Run("wait 0.2");
        Assert.True(Game.isStarted);
        Assert.Null(GameObject.Find("StartScreen"));
        Assert.Equal("00", Label("Score"));
    }

    [Fact]
    public void PlayerStandsUntilTheRunThenEachTapTurnsIt() {
        Run("click Splash", "wait 0.5");
        // Before StartButton the player stays at x 0. Once started it covers 0.9 to 1.15 units in
        // half a second, and after a tap it ends more than 0.9 to the left.
        Assert.Equal(0f, X());
        Run("click StartButton", "wait 0.5");
        Assert.InRange(X(), 0.9f, 1.15f);
        float x = X();
        Run("tap", "wait 0.5");
        Assert.True(X() < x - 0.9f);
    }

    [Fact]
    public void MissilesSpawnAboveTheScreenAndLandWithCraterExplosionAndShake() {
        Run("click Splash", "click StartButton", "wait 1.05");
        Missile missile = Object.FindObjectOfType<Missile>();
        Assert.True(missile.transform.position.y > 4);
        // The heading is the rotation applied to straight down, and a 2D cross product with the
        // velocity near 0 means the missile points along its flight.
        Vector3 heading = missile.transform.rotation * new Vector3(0, -1);
        Assert.InRange(heading.x * missile.velocity.y - heading.y * missile.velocity.x, -0.01f, 0.01f);
        // Dropped 0.7 to the left, this missile gives one point, one explosion animation, a shake
        // off y 0 and a decal already below full alpha.
        Drop(-0.7f);
        Run("wait 0.4");
        Assert.Equal(1, Game.money);
        Assert.Equal(1, Player.Count<PlayOnceAnimation>());
        Assert.NotEqual(0f, Camera.main.transform.position.y);
        Assert.True(Object.FindObjectOfType<Decal>().GetComponent<SpriteRenderer>().color.a < 1);
    }

    [Fact]
    public void CoinFallsRestsAndIsPickedUpWithEffectSoundAndPoof() {
        Run("click Splash", "wait 0.1");
        GameObject coin = Object.FindObjectOfType<DangerSpawner>().coinPrefab;
        Object.Instantiate(coin, new Vector3(X() + 3, 0), Quaternion.identity);
        // One coin falls from y 0 three units ahead, and the other is put at the player's feet.
        // After 1 s money is 3 or 4 and one coin rests at y about -2.8.
        Object.Instantiate(coin, new Vector3(X(), -1.6f), Quaternion.identity);
        Run("wait 1");
        Assert.InRange(Game.money, 3, 4);
        Assert.Contains("[audio] pickup volume 0.8", output.ToString());
        Assert.InRange(Object.FindObjectOfType<Coin>().transform.position.y, -2.81f, -2.79f);
        Run("wait 3");
        Assert.Equal(1, Player.Count<Coin>());
        Assert.NotNull(GameObject.Find("Poof"));
    }

    [Fact]
    public void MissileOnThePlayerEndsTheRun() {
        Run("click Splash", "click StartButton");
        // There are two decals, one for each missile, and best is saved as 1 because the
        // constructor emptied the prefs.
        ScoreOneAndDie();
        Assert.True(Game.isOver);
        Assert.False(Game.player.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("DeathFX"));
        Assert.Equal(2, Player.Count<Decal>());
        Assert.NotEqual(0f, Camera.main.transform.position.y);
        Assert.Equal(1, PlayerPrefs.GetInt("best"));
        Assert.False(GameObject.Find("Score").GetComponent<UILabel>().enabled);
        Assert.NotNull(Object.FindObjectOfType<GameOverScreen>());
    }

    [Fact]
    public void GameOverScreenReportsFadesInCountsUpAndCelebratesANewBest() {
        Run("click Splash", "wait 0.1");
        // StartButton is never clicked here, yet these drops still score and end the run.
        ScoreOneAndDie();
        Assert.Contains("[play games] score 1 on LEADERBOARD_ID", output.ToString());
        Assert.Contains("[play games] achievement ACHIEVEMENT_ID_1 1", output.ToString());
        Assert.True(Object.FindObjectOfType<GameOverScreen>().GetComponent<UIPanel>().alpha < 1);
        Assert.Null(GameObject.Find("RestartButton"));
        // By 1.5 s the count-up is done: the score shows 1 and the best label the old best, 0.
        // Because 1 beats 0, confetti, NewBest, Shiny and a sound appear, and RestartButton is at
        // full alpha.
        Run("wait 1.5");
        Assert.Equal("[b]1[/b]", Label("ScoreLabel"));
        Assert.Equal("[b]0[/b]", Label("BestLabel"));
        Assert.Equal(15f, GameObject.Find("Confetti").GetComponent<ParticleSystem>().emissionRate);
        Assert.True(GameObject.Find("NewBest").GetComponent<UISprite>().enabled);
        Assert.NotNull(GameObject.Find("Shiny"));
        Assert.Contains("[audio] best_score volume 0.8", output.ToString());
        Assert.Equal(1f, GameObject.Find("RestartButton").GetComponent<UIWidget>().alpha);
    }

    [Fact]
    public void RestartClosesTheScreenAndStartsANewSession() {
        Run("click Splash", "wait 0.1");
        ScoreOneAndDie();
        Run("wait 1.5", "click RestartButton", "wait 0.5");
        Assert.Equal(0, Game.money);
        Assert.Equal(1, Game.sessions);
        Assert.False(Game.isOver);
        Assert.True(Game.player.gameObject.activeSelf);
        Assert.True(GameObject.Find("Score").GetComponent<UILabel>().enabled);
        Assert.Null(Object.FindObjectOfType<GameOverScreen>());
        Assert.DoesNotContain("ACHIEVEMENT_ID_PLACEHOLDER", output.ToString());
        // With sessions set to 14, the next restart reports the placeholder achievement at 100,
        // which the first restart did not.
        Game.sessions = 14;
        Game.Restart();
        Assert.Contains("[play games] achievement ACHIEVEMENT_ID_PLACEHOLDER 100", output.ToString());
    }

    [Fact]
    public void ScoreLabelShowsTheMoneyWithTwoDigits() {
        Run("click Splash", "click StartButton");
        Drop(5);
        Run("wait 0.5");
        Assert.Equal("01", Label("Score"));
    }

    [Fact]
    public void CameraFollowsSmoothlyAndShakes() {
        Run("click Splash", "click StartButton", "wait 1");
        // After 1 s the camera has moved right but trails the player by at least 0.1, and its y
        // stays 0 until ShakeCamera.
        Assert.InRange(Camera.main.transform.position.x, 0.1f, X() - 0.1f);
        Assert.Equal(0f, Camera.main.transform.position.y);
        Game.ShakeCamera(0.5f, 0.5f);
        Run("wait 0.1");
        Assert.NotEqual(0f, Camera.main.transform.position.y);
    }

    [Fact]
    public void PlayedSoundGoesWhenItsClipEnds() {
        Run("click Splash", "wait 0.1");
        SoundManager.PlaySound(SoundManager.sounds.click);
        Assert.Contains("[audio] click volume 0.8", output.ToString());
        // One AudioSource exists while the click plays, and it is gone 0.2 s later once its clip
        // has ended.
        Assert.Equal(1, Player.Count<AudioSource>());
        Run("wait 0.2");
        Assert.Equal(0, Player.Count<AudioSource>());
    }

    [Fact]
    public void MuteIsSavedAndRestoredAtTheNextLaunch() {
        Run("click Splash", "wait 0.1", "click Mute");
        Assert.Equal(0f, AudioListener.volume);
        // A second Launch starts at volume 1. The saved setting is applied only once the splash is
        // passed, which also ticks the toggle.
        Player.Launch();
        Assert.Equal(1f, AudioListener.volume);
        Run("click Splash", "wait 0.1");
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(GameObject.Find("Mute").GetComponent<UIToggle>().value);
        Run("click Mute");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("mute"));
    }

    [Fact]
    public void LoginAndLogoutButtonsFollowTheSignIn() {
        Run("click Splash", "wait 0.3");
        Assert.Equal(1, GooglePlayServices.is_auth);
        Assert.True(Enabled("Logout"));
        Assert.False(Enabled("Login"));
        Run("click Logout", "wait 0.3", "click Logout");
        // Logout is clicked twice, but only one 'signed out' line may appear.
        Assert.Single(Regex.Matches(output.ToString(), "signed out"));
        Assert.True(Enabled("Login"));
        Assert.False(Enabled("Logout"));
        Run("click Login", "wait 0.3");
        Assert.Equal(1, GooglePlayServices.is_auth);
        Assert.True(Enabled("Logout"));
    }

    [Fact]
    public void LeaderboardsSignInFirstAndOpenOnceWithTheKeptScore() {
        Run("click Splash", "wait 0.1");
        ScoreOneAndDie();
        // After the logout, Leaderboards must sign in first and then open exactly once with the
        // kept score 1.
        Run("click Logout", "click Leaderboards");
        Assert.Single(Regex.Matches(output.ToString(), "leaderboards:"));
        // Carriage returns are stripped so the two-line check holds for either line ending.
        Assert.Contains("[play games] signed in\n[play games] leaderboards: LEADERBOARD_ID 1\n", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void ShareSendsTheScoreFromTheCurrentActivity() {
        Run("click Splash", "wait 0.1");
        ScoreOneAndDie();
        Run("click Share");
        // The expected text is how AndroidJavaObject prints a call: the activity's dotted name,
        // then the intent with the calls recorded on it, in bracketed order.
        Assert.Contains("[android] com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent[setAction(android.content.Intent.ACTION_SEND), "
            + "setType(text/plain), putExtra(android.content.Intent.EXTRA_SUBJECT, Yo), putExtra(android.content.Intent.EXTRA_TEXT, U MIRIN? 1 https://app.example/share)])", output.ToString());
        Assert.Contains("[play games] achievement ACHIEVEMENT_ID_SHARE 100", output.ToString());
    }

    [Fact]
    public void NoAdsPurchaseIsAnsweredUnpaid() {
        Run("click Splash", "wait 0.3");
        Assert.Equal(0, GooglePlayServices.no_ads);
        Assert.True(Enabled("NoAds"));
        // With the default Market the purchase comes back not paid, so every value checked stays
        // as it was.
        Run("click NoAds", "wait 0.3");
        Assert.Contains("[store] " + GooglePlayStoreAssets.no_ads_id + " not paid", output.ToString());
        Assert.Equal(0, StoreInventory.GetItemBalance(GooglePlayStoreAssets.no_ads_id));
        Assert.Equal(0, GooglePlayServices.no_ads);
        Assert.True(Enabled("NoAds"));
    }

    [Fact]
    public void BannerAtGameOverInterstitialAfterTheCooldownThenNotAgainFor40Seconds() {
        Run("click Splash", "wait 0.1");
        ScoreOneAndDie();
        Assert.Contains("[ads] banner banner-unit shown", output.ToString());
        Assert.True(AdmobController.CanShowInterstitial);
        // The first game over, at about 0.7 s, shows the banner. Further game overs at about 30.7
        // s, 40.7 s and 41.7 s show no interstitial, then one, then none again.
        Run("wait 30");
        Game.GameOver();
        Assert.DoesNotContain("interstitial", output.ToString());
        Run("wait 10");
        Game.GameOver();
        Assert.Contains("[ads] interstitial interstitial-unit shown", output.ToString());
        Run("wait 1");
        Game.GameOver();
        Assert.Single(Regex.Matches(output.ToString(), "interstitial-unit shown"));
        Run("click RestartButton", "wait 0.5");
        Assert.Contains("[ads] banner hidden", output.ToString());
    }

    [Fact]
    public void BackgroundTilesScrollsAndTurns() {
        Run("click Splash", "click StartButton", "wait 1.05");
        float[] tiles = Host.Objects.Where(o => o.name == "Ground_fill").Select(o => o.transform.position.x).ToArray();
        // The ground tiles must span from 2.4 left to 2.4 right of the camera, with each tile
        // counted as reaching 2.5 past its x.
        Assert.True(tiles.Min() < Camera.main.transform.position.x - 2.4f && tiles.Max() + 2.5f > Camera.main.transform.position.x + 2.4f);
        Assert.Equal(2, Player.Count<Scrolling>());
        Assert.True(GameObject.Find("Clouds").transform.position.x < 0);
        Assert.NotEqual(0f, GameObject.Find("Sun").transform.rotation.z);
        TrailRenderer trail = Object.FindObjectOfType<TrailRenderer>();
        Assert.Equal("Background", trail.sortingLayerName);
        Assert.Equal(-1, trail.sortingOrder);
    }

    [Fact]
    public void EffectsExplosionsAndSmokeCleanThemselvesUp() {
        Run("click Splash", "wait 0.1");
        // Three missiles land beside the player, giving three explosion animations and some
        // particle systems. 0.4 s later the animations are gone.
        Drop(-1);
        Drop(1);
        Drop(2);
        Run("wait 0.4");
        Assert.Equal(3, Player.Count<PlayOnceAnimation>());
        Assert.True(Player.Count<AutoDestroyableParticleSystem>() > 0);
        Run("wait 0.4");
        Assert.Equal(0, Player.Count<PlayOnceAnimation>());
        // A missile on the player adds DeathFX, which is gone 7.5 s later. By then one decal is
        // left and unparented Smoke has stopped emitting, and 2 s more removes every
        // auto-destroying particle system.
        Drop(0);
        Run("wait 0.2");
        Assert.NotNull(GameObject.Find("DeathFX"));
        Run("wait 7.5");
        Assert.Null(GameObject.Find("DeathFX"));
        Assert.Equal(1, Player.Count<Decal>());
        Assert.True(Host.Objects.Where(o => o.name == "Smoke" && o.transform.parent == null).All(o => o.GetComponent<ParticleSystem>().emissionRate == 0));
        Run("wait 2");
        Assert.Equal(0, Player.Count<AutoDestroyableParticleSystem>());
    }

    [Fact]
    public void ViewportCameraFollowsItsMarkers() {
        Run("click Splash", "wait 0.1");
        Camera camera = GameObject.Find("Viewport Camera").GetComponent<Camera>();
        // A rect with y and height 0.5 and width 1 is the upper half of the screen. Values are
        // compared to three decimals.
        Assert.Equal(0.5f, camera.rect.y, 3);
        Assert.Equal(0.5f, camera.rect.height, 3);
        Assert.Equal(1f, camera.rect.width, 3);
        Assert.Equal(2.5f, camera.orthographicSize, 3);
    }

    [Theory]
    [InlineData(0, 0, "[b]0[/b]", "[b]0[/b]")]
    [InlineData(42, 1337, "[b]0007[/b] [b]0014[/b] [b]0021[/b] [b]0028[/b] [b]0035[/b] [b]0042[/b]", "[b]1337[/b]")]
    [InlineData(100, 0, "[b]016[/b] [b]032[/b] [b]048[/b] [b]064[/b] [b]080[/b] [b]096[/b] [b]100[/b]", "[b]000[/b]")]
    public void ScoreCountsUpInSixthsPaddedToTheLongerWidth(int money, int best, string counted, string bestShown) {
        Run("click Splash", "wait 0.1");
        Game.money = money;
        Game.best_money = best;
        Game.GameOver();
        var shown = new List<string>();
        // 120 samples 0.02 s apart cover 2.4 s. Only new, non-empty texts of the enabled label are
        // kept, giving the sequence of distinct values shown.
        for (int i = 0; i < 120; i++) {
            Run("wait 0.02");
            UILabel label = GameObject.Find("ScoreLabel").GetComponent<UILabel>();
            if (label.enabled && label.text != "" && label.text != shown.LastOrDefault()) {
                shown.Add(label.text);
            }
        }
        Assert.Equal(counted, string.Join(" ", shown));
        Assert.Equal(bestShown, Label("BestLabel"));
    }

    [Fact]
    public void CoinsAddThreeOrFourAndOnlyVisibleOnesOutlastTheGameOver() {
        Run("click Splash", "wait 0.1");
        GameObject coin = Object.FindObjectOfType<DangerSpawner>().coinPrefab;
        var gains = new HashSet<int>();
        // Twelve coins are put at the player's feet 0.4 s apart, and with seed 7 the gains must be
        // exactly the set 3 and 4.
        for (int i = 0; i < 12; i++) {
            int before = Game.money;
            Object.Instantiate(coin, new Vector3(X(), -1.6f), Quaternion.identity);
            Run("wait 0.4");
            gains.Add(Game.money - before);
        }
        Assert.Equal(new[] { 3, 4 }, gains.OrderBy(g => g));
        // One coin lands 2 units ahead and one 10 ahead; after 4 s and a game over, one Coin is
        // left.
        Object.Instantiate(coin, new Vector3(X() + 2, 0), Quaternion.identity);
        Object.Instantiate(coin, new Vector3(X() + 10, 0), Quaternion.identity);
        Run("wait 4");
        Game.GameOver();
        Run("wait 0.1");
        Assert.Equal(1, Player.Count<Coin>());
    }

    [Fact]
    public void BestIsSavedOnlyWhenBeaten() {
        // A stored best of 5 beats this run's 1, so nothing is saved and no new best is shown.
        PlayerPrefs.SetInt("best", 5);
        Run("click Splash", "wait 0.1");
        ScoreOneAndDie();
        Run("wait 1.5");
        Assert.Equal(5, PlayerPrefs.GetInt("best"));
        Assert.Equal(5, Game.best_money);
        Assert.Equal("[b]5[/b]", Label("BestLabel"));
        Assert.False(GameObject.Find("NewBest").GetComponent<UISprite>().enabled);
    }

    [Fact]
    public void FarMissileScoresWithoutExplosionOrShakeAndNoneScoresAfterTheGameOver() {
        Run("click Splash", "wait 0.1");
        // A missile 5 units off scores 1 but leaves only its decal, with no explosion animation
        // and no shake.
        Drop(5);
        Run("wait 0.5");
        Assert.Equal(1, Game.money);
        Assert.Equal(1, Player.Count<Decal>());
        Assert.Equal(0, Player.Count<PlayOnceAnimation>());
        Assert.Equal(0f, Camera.main.transform.position.y);
        Drop(0);
        Run("wait 0.2");
        // Once a missile on the player has ended the run, another far landing adds nothing.
        Drop(5);
        Run("wait 0.5");
        Assert.Equal(1, Game.money);
    }

    [Fact]
    public void PaidPurchaseRemovesTheAdsAndTheButton() {
        Run("click Splash", "wait 0.1");
        ScoreOneAndDie();
        // A Market that answers true for any item makes the purchase paid.
        StoreInventory.Market = id => true;
        Run("click NoAds", "wait 0.3");
        Assert.Equal(1, GooglePlayServices.no_ads);
        Assert.Equal(1, StoreInventory.GetItemBalance(GooglePlayStoreAssets.no_ads_id));
        Assert.Contains("[ads] banner hidden", output.ToString());
        Assert.False(Enabled("NoAds"));
        // The '[ads]' lines are counted after the purchase, and a game over 41 s later must print
        // no more.
        int ads = Regex.Matches(output.ToString(), @"\[ads\]").Count;
        Run("wait 41");
        Game.GameOver();
        Assert.Equal(ads, Regex.Matches(output.ToString(), @"\[ads\]").Count);
    }
}
