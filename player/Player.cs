// The host's part: builds the Splash and Gameplay levels from the game's classes, as their scenes would,
// and runs them with typed touches: tap, click NAME, wait SECONDS, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class Player {
    static void Main() {
        Launch();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            if (line.Trim() != "") {
                Console.WriteLine(Run(line));
            }
        }
    }

    static Dictionary<FieldInfo, object> firstValues;

    // A fresh launch: every static of the game and the engine gets its first value again
    // (a new empty collection where that was one), then Splash loads.
    public static void Launch() {
        if (firstValues == null) {
            firstValues = new[] { typeof(Game).Assembly, typeof(Host).Assembly }.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                })
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (KeyValuePair<FieldInfo, object> first in firstValues) {
            first.Key.SetValue(null, first.Value is IEnumerable && !(first.Value is string) ? Activator.CreateInstance(first.Value.GetType()) : first.Value);
        }
        Host.levels["Splash"] = Splash;
        Host.levels["Gameplay"] = Gameplay;
        Splash();
    }

    public static string Run(string line) {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        float seconds;
        if (words[0] == "tap") {
            Host.Frame(true);
        } else if (words[0] == "click" && words.Length == 2) {
            GameObject target = GameObject.Find(words[1]);
            if (target == null) {
                return "nothing named '" + words[1] + "' is on the screen";
            }
            Host.Frame(true, target);
        } else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) {
                Host.Frame(false);
            }
        } else {
            return "unknown command '" + line.Trim() + "': use tap, click NAME, wait SECONDS or quit";
        }
        return Status();
    }

    static string Status() {
        PlayerController player = Game.player;
        return string.Format(CultureInfo.InvariantCulture, "t={0:0.00} money={1} best={2} started={3} over={4} player={5} missiles={6} coins={7} labels=[{8}]",
            Time.time, Game.money, Game.best_money, Game.isStarted, Game.isOver,
            player == null ? "-" : player.gameObject.activeSelf ? player.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture) : "dead",
            Count<Missile>(), Count<Coin>(),
            string.Join(" ", Host.Objects.Select(o => o.GetComponent<UILabel>()).Where(l => l != null && l.enabled).Select(l => l.text)));
    }

    public static int Count<T>() {
        return Host.Objects.Count(o => o.GetComponent<T>() != null);
    }

    static void Splash() {
        GameObject splash = Make("Splash");
        splash.AddComponent<UISprite>();
        Wire(splash, splash.AddComponent<SplashScreen>().StartGame);
    }

    static void Gameplay() {
        GameObject crater = Make("Crater");
        crater.AddComponent<SpriteRenderer>().sprite = Art(60, 20);
        Decal decal = crater.AddComponent<Decal>();
        decal.particles = Effect("Smoke", crater.transform, 8, true);
        Host.Hold(crater);

        GameObject explosion = Make("Explosion");
        explosion.AddComponent<SpriteRenderer>().sprite = Art(64, 64);
        Animator animation = explosion.AddComponent<Animator>();
        animation.clipLength = 0.5f;
        animation.clipEvent = "KillMe";
        explosion.AddComponent<PlayOnceAnimation>();
        Host.Hold(explosion);

        GameObject missile = Make("Missile");
        missile.AddComponent<SpriteRenderer>().sprite = Art(20, 60);
        BoxCollider2D missileBox = missile.AddComponent<BoxCollider2D>();
        missileBox.size = new Vector2(0.2f, 0.6f);
        missileBox.isTrigger = true;
        Missile flight = missile.AddComponent<Missile>();
        flight.velocity = new Vector2(0, -5);
        flight.SpawnOnHit = explosion;
        flight.SpawnOnHit2 = crater;
        flight.hitPoint = Make("hitPoint", missile.transform, 0, -0.3f).transform;
        GameObject trail = Make("Trail", missile.transform, 0, 0.3f);
        trail.AddComponent<TrailRenderer>();
        trail.AddComponent<SortingLayer>().name = "Background";
        Host.Hold(missile);

        GameObject coin = Make("Coin");
        coin.AddComponent<SpriteRenderer>().sprite = Art(40, 40);
        coin.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.4f);
        coin.AddComponent<Rigidbody2D>();
        coin.AddComponent<Animator>();
        Coin pickup = coin.AddComponent<Coin>();
        pickup.poof = Host.Hold(Effect("Poof", null, 0.5f, false));
        pickup.shiny = Make("shiny", coin.transform);
        pickup.pickup_sound = Sound("pickup", 0.3f);
        Host.Hold(coin);

        GameObject player = Make("Player", null, 0, -2.6f);
        player.tag = "Player";
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.moveSpeed = 2;
        controller.deathFX = Host.Hold(Effect("DeathFX", null, 1, false));
        controller.deathMark = crater;
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        player.AddComponent<SpriteRenderer>().sprite = Art(80, 80);
        player.AddComponent<Animator>();

        GameObject ground = Make("Ground", null, 0, -3.5f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(1000, 1);
        ground.AddComponent<SpriteRenderer>().sprite = Art(256, 100);
        ground.AddComponent<InfiniteHorizontalStrip>();
        GameObject clouds = Make("Clouds", null, 0, 2);
        clouds.AddComponent<SpriteRenderer>().sprite = Art(480, 100);
        Scrolling scrolling = clouds.AddComponent<Scrolling>();
        scrolling.Speed = -0.5f;
        scrolling.Width = 4.8f;
        Make("Sun", null, 1.5f, 3).AddComponent<Rotate>().speed = 20;

        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = Screen.height / 200f;
        camera.AddComponent<FollowTarget>().target = player.transform;
        camera.AddComponent<PixelPerfectCamera>();
        DangerSpawner spawner = Make("Spawner", camera.transform).AddComponent<DangerSpawner>();
        spawner.missilePrefab = missile;
        spawner.coinPrefab = coin;
        spawner.coinChance = 0.25f;
        spawner.extraWidth = 1;
        spawner.interval = 1;

        GameObject game = Make("Game");
        Game rules = game.AddComponent<Game>();
        game.AddComponent<SoundManager>().click = Sound("click", 0.1f);
        game.AddComponent<GooglePlayServices>();
        game.AddComponent<AdMobPlugin>();
        AdmobController ads = game.AddComponent<AdmobController>();
        ads.AD_UNIT_ID = "banner-unit";
        ads.AD_INTERSTITIAL_ID = "interstitial-unit";

        GameObject ui = Make("UI");
        GameUI gameUI = ui.AddComponent<GameUI>();
        gameUI.GameScore = Widget<UILabel>("Score", ui.transform, 0, 3);
        gameUI.GameScoreSprite = Widget<UISprite>("ScoreBack", ui.transform, 0, 3);
        gameUI.game_over = GameOver();
        GameObject start = Make("StartScreen", ui.transform);
        start.AddComponent<UIPanel>();
        StartGameScreen startScreen = start.AddComponent<StartGameScreen>();
        startScreen.Logo = Widget<UISprite>("Logo", start.transform, 0, 1.5f);
        startScreen.StartButton = Widget<UISprite>("StartButton", start.transform, 0, -1);
        Wire(startScreen.StartButton.gameObject, rules.StartGame);
        GameObject mute = Make("Mute", ui.transform, 2, 3.5f);
        mute.AddComponent<UIToggle>();
        mute.AddComponent<MuteButton>();
        Widget<UISprite>("Login", ui.transform, -2, 3.5f).gameObject.AddComponent<UIButton>().gameObject.AddComponent<GooglePlayLoginButton>();
        Widget<UISprite>("Logout", ui.transform, -2, 3.5f).gameObject.AddComponent<UIButton>().gameObject.AddComponent<GooglePlayLogoutButton>();
        Widget<UISprite>("NoAds", ui.transform, 1, 3.5f).gameObject.AddComponent<UIButton>().gameObject.AddComponent<GooglePlayPurchaseButton>();
        GameObject leaderboards = Widget<UISprite>("Leaderboards", ui.transform, -1, 3.5f).gameObject;
        Wire(leaderboards, leaderboards.AddComponent<LeaderboardsButton>().ShowLeaderboardUI);

        GameObject viewportCamera = Make("Viewport Camera");
        viewportCamera.AddComponent<Camera>();
        UIViewport viewport = viewportCamera.AddComponent<UIViewport>();
        viewport.topLeft = Make("TopLeft", camera.transform, -2.4f, 4).transform;
        viewport.bottomRight = Make("BottomRight", camera.transform, 2.4f, 0).transform;
        viewport.fullSize = 5;
    }

    static GameObject GameOver() {
        GameObject over = Make("GameOver");
        over.AddComponent<UIPanel>();
        GameOverScreen screen = over.AddComponent<GameOverScreen>();
        screen.logo = Widget<UISprite>("GameOverLogo", over.transform, 0, 2);
        screen.score_popup = Widget<UISprite>("ScorePopup", over.transform, 0, 0).gameObject;
        screen.score_label = Widget<UILabel>("ScoreLabel", screen.score_popup.transform, 0, 0.5f);
        screen.best_score_label = Widget<UILabel>("BestLabel", screen.score_popup.transform, 0, -0.5f);
        screen.current_best_mark = Widget<UISprite>("NewBest", screen.score_popup.transform, 1, 0.5f);
        screen.shiny = Make("Shiny", screen.score_popup.transform, 1, 0.5f);
        screen.btn_restart = Wire(Widget<UISprite>("RestartButton", over.transform, 0, -2).gameObject, screen.RestartGame);
        GameObject share = Widget<UISprite>("Share", over.transform, 1.5f, -2).gameObject;
        Wire(share, share.AddComponent<ShareScoreButton>().DoShare);
        screen.score_sound = Sound("score", 0.1f);
        screen.best_score_sound = Sound("best_score", 0.5f);
        screen.score_fx = Host.Hold(Effect("ScoreFX", null, 1, false));
        screen.particles = Make("Confetti", over.transform).AddComponent<ParticleSystem>();
        return Host.Hold(over);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0) {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static T Widget<T>(string name, Transform parent, float x, float y) where T : Component, new() {
        return Make(name, parent, x, y).AddComponent<T>();
    }

    static UIButton Wire(GameObject go, EventDelegate.Callback callback) {
        UIButton button = go.AddComponent<UIButton>();
        EventDelegate.Add(button.onClick, callback);
        return button;
    }

    // A particle effect that removes itself after its duration, or once its last particle is gone.
    static GameObject Effect(string name, Transform parent, float duration, bool untilLastParticle) {
        GameObject effect = Make(name, parent);
        effect.AddComponent<ParticleSystem>().duration = duration;
        effect.AddComponent<AutoDestroyableParticleSystem>().DestroyOnLastPaticle = untilLastParticle;
        return effect;
    }

    // Blank placeholder art and sounds.
    static Sprite Art(int width, int height) {
        return new Sprite { texture = new Texture2D(width, height) };
    }

    static AudioClip Sound(string name, float length) {
        return new AudioClip { name = name, length = length };
    }
}
