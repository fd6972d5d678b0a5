using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// A colour unlike the line prefab's red no-draw colour, so the tests can tell which one a line
    /// shows.
    /// </summary>
    static readonly Color Blue = new Color(0, 0, 1);

    /// <summary>
    /// xUnit builds a new instance for each test, so each starts with empty preferences and new
    /// prefabs; Store.paid is not reset here, so a test that sets it must clear it.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Program.RegisterScenes();
    }

    /// <summary>
    /// The single frame builds the scene, runs Start and one Update on each live behaviour and
    /// advances time by 0.02, then returns the first T on an active object, or null.
    /// </summary>
    static T Load<T>(string scene) where T : Object
    {
        SceneManager.LoadScene(scene);
        Player.Frame();
        return Object.FindObjectOfType<T>();
    }

    static string Printed(Action action)
    {
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        action();
        Console.SetOut(console);
        return printed.ToString();
    }

    static void Touch(string name, string other)
    {
        GameObject.Find(name).SendMessage("OnTriggerEnter2D", GameObject.Find(other).GetComponent<Collider2D>());
    }

    static void AssertScene(string name)
    {
        Player.Frame();
        Assert.Equal(name, SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Play(1) is 50 frames and Play(1.02) is 51 more; the bars are expected about half grown after
    /// the first and full after the second.
    /// </summary>
    [Fact]
    public void LoadingGrowsTheBarsThenOpensTheMenu()
    {
        var screen = Load<loading>("Loading");
        Player.Play(1);
        Assert.InRange(screen.LoadingObj.transform.localScale.x, 0.45f, 0.55f);
        Assert.InRange(screen.LoadingObj1.transform.localScale.y, 0.45f, 0.55f);
        Player.Play(1.02f);
        Assert.Equal(1, screen.LoadingObj2.transform.localScale.x, 3);
        Assert.Equal(1, screen.LoadingObj3.transform.localScale.y, 3);
        AssertScene("Menu");
    }

    /// <summary>
    /// With empty preferences the menu starts silent; each SoundOnOff flips the listener, the
    /// sprite and the stored Sounds value.
    /// </summary>
    [Fact]
    public void SoundSwitchTurnsTheListenerOnAndOff()
    {
        var menu = Load<MainMenu>("Menu");
        var listener = Object.FindObjectOfType<AudioListener>();
        Assert.False(listener.enabled);
        Assert.Same(menu.off, menu.SoundImg.sprite);
        menu.SoundOnOff();
        Assert.True(listener.enabled);
        Assert.Same(menu.on, menu.SoundImg.sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("Sounds"));
        menu.SoundOnOff();
        Assert.False(listener.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("Sounds"));
    }

    /// <summary>
    /// With LevelComplete 2 the menu shows level 3, one more than the zero-based selection;
    /// NextButton stops at 2 and PreviousButton at 0.
    /// </summary>
    [Fact]
    public void LevelChoiceStaysBetweenZeroAndTheLevelsCompleted()
    {
        PlayerPrefs.SetInt("LevelComplete", 2);
        var menu = Load<MainMenu>("Menu");
        Assert.Equal("3", menu.currentLevelText.text);
        menu.NextButton();
        Assert.Equal(2, menu.currentSelected);
        menu.PreviousButton();
        menu.PreviousButton();
        menu.PreviousButton();
        Assert.Equal(0, menu.currentSelected);
    }

    [Fact]
    public void PlayHidesTheMenuThenOpensTheChosenLevel()
    {
        PlayerPrefs.SetInt("LevelComplete", 1);
        var menu = Load<MainMenu>("Menu");
        menu.PlayButton();
        Assert.Contains("Play", menu.ButtonAnimatio.triggers);
        Assert.False(menu.nexts.activeSelf || menu.previouss.activeSelf);
        // 1.5 seconds, 75 frames, after PlayButton the buttons and level numbers are expected
        // hidden and the Game load pending.
        Player.Play(1.5f);
        Assert.False(menu.ButtonAnimatio.gameObject.activeSelf || menu.Levelnos.activeSelf);
        AssertScene("Game");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.NotNull(GameObject.Find("Level1"));
    }

    [Fact]
    public void ConsentIsAskedOnceAndKept()
    {
        // Runs twice, consent 1 through pERSONAL, then 0 through Random, clearing preferences
        // first so the panel shows again.
        for (int consent = 1; consent >= 0; consent--)
        {
            PlayerPrefs.DeleteAll();
            var menu = Load<MainMenu>("Menu");
            Assert.True(menu.Gdprobject.activeSelf);
            if (consent == 1)
            {
                menu.pERSONAL();
            }
            else
            {
                menu.Random();
            }
            Assert.Equal(consent, PlayerPrefs.GetInt("UserConsent"));
            Assert.False(menu.Gdprobject.activeSelf);
            Assert.False(Load<MainMenu>("Menu").Gdprobject.activeSelf);
        }
    }

    [Fact]
    public void LinksOpenTheStorePageAndThePolicy()
    {
        var menu = Load<MainMenu>("Menu");
        // The stub's OpenURL prints the address, so the printed text is the link itself.
        Assert.EndsWith("details?id=" + Application.identifier, Printed(menu.RatingButton).Trim());
        Assert.Contains("your-data-is-protected", Printed(menu.Privacypolicy));
    }

    [Fact]
    public void NoAdsIsSetOnlyByAPaidOrOwnedProduct()
    {
        var purchaser = Load<Purchaser>("Menu");
        Assert.Contains("OnPurchaseFailed", Printed(purchaser.BuyNonConsumable_noad));
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
        Store.paid = true;
        purchaser.BuyNonConsumable_noad();
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        Assert.Empty(Printed(purchaser.BuyNonConsumable_noad));
        Store.paid = false;
        PlayerPrefs.DeleteAll();
        purchaser = Load<Purchaser>("Menu");
        // NoAds is still 0 after 4.9 seconds (245 frames) of the new menu and 1 after 5 more
        // frames.
        Player.Play(4.9f);
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
        Player.Play(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        Assert.Contains("Not supported on this platform", Printed(purchaser.RestorePurchases));
        PlayerPrefs.DeleteAll();
        purchaser.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = new Product { definition = new ProductDefinition { id = "other" } } });
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
    }

    [Fact]
    public void GameSetsTheSoundAndShowsTheCurrentLevel()
    {
        PlayerPrefs.SetInt("Sounds", 1);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        // Sounds 1 gives the sound effect volume 0.5, Sounds 0 gives 0, and CurrentLevel 2 makes
        // Level2 the active level.
        Assert.Equal(0.5f, Load<InGameUi>("Game").soundeffect.volume);
        Assert.NotNull(GameObject.Find("Level2"));
        PlayerPrefs.SetInt("Sounds", 0);
        Assert.Equal(0, Load<InGameUi>("Game").soundeffect.volume);
    }

    [Fact]
    public void HomeOpensTheMenuAndRestartTheGameAgain()
    {
        Load<InGameUi>("Game").HomeButton();
        AssertScene("Menu");
        var game = Load<InGameUi>("Game");
        game.RestartButton();
        AssertScene("Game");
        // A restart builds a new InGameUi, since every load clears all objects.
        Assert.NotSame(game, Object.FindObjectOfType<InGameUi>());
    }

    [Fact]
    public void BallRestartsAtTheEndAndMovesOnAtTheTarget()
    {
        var game = Load<InGameUi>("Game");
        var ball = GameObject.Find("Ball0");
        Assert.True(ball.GetComponent<Rigidbody2D>().isKinematic);
        ball.SendMessage("OnCollisionEnter2D", new Collision2D());
        Assert.True(game.soundeffect.isPlaying);
        // Touching End keeps the Game scene and stores no progress, so both counters stay 0.
        Touch("Ball0", "End0");
        AssertScene("Game");
        Assert.Equal(0, PlayerPrefs.GetInt("LevelComplete") + PlayerPrefs.GetInt("CurrentLevel"));
        ball = GameObject.Find("Ball0");
        // Touching Target hides the ball and raises LevelComplete and CurrentLevel to 1; after a
        // frame Ball1 is active.
        Touch("Ball0", "Target0");
        Assert.False(ball.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComplete"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        AssertScene("Game");
        Assert.NotNull(GameObject.Find("Ball1"));
        // At Level4, the last of five, touching the target still leaves a Game scene with Ball4
        // active.
        PlayerPrefs.SetInt("CurrentLevel", 4);
        Load<InGameUi>("Game");
        Touch("Ball4", "Target4");
        AssertScene("Game");
        Assert.NotNull(GameObject.Find("Ball4"));
    }

    [Fact]
    public void SpinnerTurnsByItsSpeedAboutZ()
    {
        Load<InGameUi>("Game");
        var spinner = Object.FindObjectOfType<RotateScript>();
        Player.Play(1);
        var rotation = spinner.transform.rotation;
        // A turn of a degrees about z gives a quaternion with z = sin(a·π/360) and x = y = 0; at
        // speed 90 that is about 0.707.
        Assert.Equal(Math.Sin(spinner.speed * Math.PI / 360), rotation.z, 3);
        Assert.Equal(0, rotation.x + rotation.y, 3);
    }

    [Fact]
    public void SpawnerDropsABallEachSecondAtAWholeOffset()
    {
        Load<MainMenu>("Menu");
        Player.Play(2.5f);
        // The ball prefab was dropped from Player.objects at the load, so only spawned clones
        // count; 2.5 seconds is 125 frames.
        var balls = Object.FindObjectsOfType<Rigidbody2D>();
        Assert.Equal(3, balls.Length);
        Assert.All(balls, ball => Assert.InRange(ball.transform.position.x, -10, 9));
        Assert.All(balls, ball => Assert.Equal(Math.Round(ball.transform.position.x), ball.transform.position.x));
    }

    [Fact]
    public void LinesAreLaidBetweenTheirPointsFromThePool()
    {
        Load<InGameUi>("Game");
        var factory = Object.FindObjectOfType<LineFactory>();
        // From (1,-1) to (3,1) the midpoint is (2,0) and the angle 45 degrees, so rotation z is
        // sin(π/8), about 0.383; the expected x scale √2 is half the segment's length √8, and y is
        // the width 0.5.
        var line = factory.GetLine(new Vector2(1, -1), new Vector2(3, 1), 0.5f, Blue);
        Assert.Equal(new Vector3(2, 0), line.transform.position);
        Assert.Equal(Math.Sin(Math.PI / 8), line.transform.rotation.z, 4);
        Assert.Equal(new Vector3((float)Math.Sqrt(2), 0.5f, 1), line.transform.localScale);
        Assert.Equal(Blue, line.GetComponent<SpriteRenderer>().color);
        Assert.Equal(new[] { line }, factory.GetActive());
        for (int i = 1; i < factory.maxLines; i++)
        {
            factory.GetLine(new Vector2(0, 0), new Vector2(1, 0), 1, Blue);
        }
        Assert.Equal(factory.maxLines, factory.GetActive().Count);
        // With maxLines lines active, the next request returns the first line again instead of a
        // new one.
        Assert.Same(line, factory.GetLine(new Vector2(0, 0), new Vector2(1, 0), 1, Blue));
    }

    [Fact]
    public void LineAcrossASpinnerTakesTheNoDrawColour()
    {
        Load<InGameUi>("Game");
        var demo = Object.FindObjectOfType<LineDemo>();
        // This line at y = 2 crosses Spinner0's box, y 1.5 to 2.5 on layer 8; the one at y = -2
        // misses every box.
        var line = Object.FindObjectOfType<LineFactory>().GetLine(new Vector2(-2, 2), new Vector2(2, 2), 0.1f, Blue);
        Object.FindObjectOfType<LineFactory>().GetLine(new Vector2(-2, -2), new Vector2(2, -2), 0.1f, Blue);
        Player.Frame();
        Assert.Equal(line.nondrawcolor, line.GetComponent<SpriteRenderer>().color);
        Assert.True(demo.overlapeed);
        line.start = new Vector2(-2, -2);
        line.end = new Vector2(2, -2);
        Player.Frame();
        Assert.Equal(Blue, line.GetComponent<SpriteRenderer>().color);
        Assert.False(demo.overlapeed);
        line.gameObject.SendMessage("OnCollisionStay2D", new Collision2D { collider = GameObject.Find("Spinner0").GetComponent<Collider2D>() });
        Assert.True(demo.overlapeed);
    }
}
