/*
 * Plays the game's scripts through the example host's scenes and checks what a player would see.
 * The constructor moves the save to a temporary file, empties it, captures the console into
 * printed, registers the scenes and boots, so each test starts from a fresh boot. Click types a
 * line as the host does, then runs game time so delayed work and scene loads finish before the
 * checks, which mostly read the console that the stub classes print to.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test boots the example host's scenes on a fresh save and plays them with a player's clicks.
public class GameTests
{
    StringWriter printed = new StringWriter();

    public GameTests()
    {
        // The temporary path keeps tests off the save that the example host keeps between runs;
        // DeleteAll then writes an empty file, so every key reads 0.
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "game-tests", "PlayerPrefs.txt");
        PlayerPrefs.DeleteAll();
        System.Console.SetOut(printed);
        Example.Register();
        Boot();
    }

    void Boot()
    {
        // Clearing every object, kept ones included, and the static instance leaves nothing of an
        // earlier boot; Boot then loads at the end of the first of Run's 60 frames.
        GameObject.all.Clear();
        Manager.instance = null;
        SceneManager.LoadScene("Boot");
        Example.Run(1);
    }

    /// <summary>
    /// Type acts between frames; the default second lets Invokes, coroutines and any scene a
    /// listener loads finish before the test looks.
    /// </summary>
    void Click(string line, float seconds = 1)
    {
        Example.Type(line);
        Example.Run(seconds);
    }

    bool In<T>()
    {
        return GameObject.FindObjectOfType<T>() != null;
    }

    bool Clickable(string name)
    {
        return Example.Buttons().Any(b => b.name == name);
    }

    string Printed()
    {
        return printed.ToString();
    }

    [Fact]
    public void BootGrantsCoinsOnFreshSaveOnlyAndKeepsTheManager()
    {
        Manager manager = Manager.instance;
        Assert.True(In<MainMenu>());
        Assert.Equal(5000, CreditManager.instance.getBalance(0));
        Assert.Equal(0, CreditManager.instance.getBalance(1));
        Click("play");
        // Load removes every object not kept, so this holds only if the manager's object went
        // through DontDestroyOnLoad.
        Assert.Contains(manager.gameObject, GameObject.all);
        // Booting again over the same save leaves 5000, and 5001 after adding 1 shows the next
        // check really sees a reset.
        Boot();
        Assert.Equal(5000, CreditManager.instance.getBalance(0));
        CreditManager.instance.addBalance(0, 1);
        Assert.Equal(5001, CreditManager.instance.getBalance(0));
        // This Boot sets reset and dontGo on its manager; the checks after it expect the balance
        // back at 5000 and no main menu.
        SceneManager.scenes["Boot"] = () => { Manager ticked = Example.Boot(); ticked.reset = true; ticked.dontGo = true; };
        Boot();
        Assert.Equal(5000, CreditManager.instance.getBalance(0));
        Assert.False(In<MainMenu>());
    }

    [Fact]
    public void MenuOpensItsScreensAndHidesBoughtAdButtons()
    {
        Click("play");
        Assert.True(In<difficultyScreen>());
        Assert.Contains("click sound", Printed());
        Click("menu");
        Click("settings");
        Assert.True(In<SoundManager>());
        Click("back");
        GameObject.FindObjectOfType<MainMenu>().OnAdsBought();
        // 0.4 s after the purchase, buy and restore are still clickable and by 0.6 s they are
        // gone, so the hiding lands in between; a rebuilt menu must keep them hidden.
        Example.Run(0.4f);
        Assert.True(Clickable("buy") && Clickable("restore"));
        Example.Run(0.2f);
        Assert.False(Clickable("buy") || Clickable("restore"));
        Click("settings");
        Click("back");
        Assert.False(Clickable("buy") || Clickable("restore"));
    }

    [Fact]
    public void DifficultySetsTheLevelAndMenusGoBack()
    {
        Click("play");
        Click("hard");
        Assert.Equal(Manager.DifficultyLevel.hard, Manager.instance.difficultyLevel);
        Assert.True(In<GameplayScript>());
        Click("menu");
        Assert.True(In<difficultyScreen>());
        Click("menu");
        Assert.True(In<MainMenu>());
    }

    [Fact]
    public void SettingsFlipSoundAndMusic()
    {
        Click("settings");
        SoundManager settings = GameObject.FindObjectOfType<SoundManager>();
        Assert.Equal("soundOn", settings.soundButton.sprite.name);
        Click("sound");
        // These keys store 1 for off: after one click sfx reads 1 and the button shows soundOff,
        // and music likewise.
        Assert.Equal(1, PlayerPrefs.GetInt("sfx"));
        Assert.Equal("soundOff", settings.soundButton.sprite.name);
        Click("music");
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal("musicOff", settings.musicButton.sprite.name);
        Assert.False(Manager.instance.musicAud.isPlaying);
        Click("music");
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(Manager.instance.musicAud.isPlaying);
        Click("back");
        Assert.True(In<MainMenu>());
    }

    [Fact]
    public void SoundsAndMusicPlayOnlyWhileOn()
    {
        Assert.True(Manager.instance.musicAud.isPlaying);
        PlayerPrefs.SetInt("music", 1);
        PlayerPrefs.SetInt("sfx", 1);
        Boot();
        Assert.False(Manager.instance.musicAud.isPlaying);
        printed.GetStringBuilder().Clear();
        Click("play");
        Click("easy");
        Assert.DoesNotContain("sound", Printed());
        // No reboot follows, so this shows the sfx key is read at click time.
        PlayerPrefs.SetInt("sfx", 0);
        Click("take");
        Assert.Contains("click sound", Printed());
        Assert.Contains("card sound", Printed());
    }

    [Fact]
    public void TakeDealsIntoTheNextSlotUntilTheFifthCardPasses()
    {
        Click("play");
        Click("medium", 0.1f);
        GameplayScript game = GameplayScript.instance;
        Assert.Equal("Round 1", game.roundPlate.text);
        Assert.Equal("Player's Turn", game.TurnPlate.text);
        Assert.Equal(game.player_cards[0].cardValue.ToString(), game.player_cards[0].valueText.text);
        Assert.Equal(game.enemy_cards[0].cardValue.ToString(), game.enemy_cards[0].valueText.text);
        Card card = game.player_cards[1];
        // Typed without a frame: the new card already has its value but keeps it hidden; 0.1 s
        // later it shows and the score adds it to the first card.
        Example.Type("take");
        Assert.InRange(card.cardValue, 1, 9);
        Assert.False(card.valueObject.activeSelf);
        Example.Run(0.1f);
        Assert.Equal(card.cardValue.ToString(), card.valueText.text);
        Assert.Equal((game.player_cards[0].cardValue + card.cardValue).ToString(), game.scorePlayerPlate.text);
        Assert.Equal("Enemy Turn", game.TurnPlate.text);
        // On medium a single card always draws, and the drawn card stays out of the enemy's score.
        Example.Run(1);
        Assert.Equal(1, game.enemyLastCardIndex);
        Assert.False(game.enemy_cards[1].valueObject.activeSelf);
        Assert.Equal(game.enemy_cards[0].cardValue.ToString(), game.scoreEnemyPlate.text);
        Assert.Equal("Player Turn", game.TurnPlate.text);
        Click("take", 1.2f);
        Click("take", 1.2f);
        // After takes into slots 1 to 3, this fourth one goes to the last slot and passes the
        // player at once, taking take out of play.
        Example.Type("take");
        Assert.True(game.isPlayerPassed);
        Assert.False(game.takeButton.interactable);
    }

    [Theory]
    [InlineData(Manager.DifficultyLevel.medium, 15, true)]
    [InlineData(Manager.DifficultyLevel.medium, 16, false)]
    [InlineData(Manager.DifficultyLevel.hard, 15, true)]
    [InlineData(Manager.DifficultyLevel.hard, 16, false)]
    public void EnemyDrawsWhileItsWholeHandIsFifteenOrLess(Manager.DifficultyLevel level, int hand, bool draws)
    {
        // enemyLastCardIndex is 1 after one draw and 0 after a pass, so the rows expect a draw at
        // 15 and a pass at 16 on both levels.
        GameplayScript game = EnemyTurn(level, hand);
        Assert.Equal(draws ? 1 : 0, game.enemyLastCardIndex);
        Assert.Equal(!draws, game.isEnemyPassed);
    }

    [Fact]
    public void EasyEnemyDrawsOnItsRollWhateverItsHand()
    {
        int draws = 0;
        for (int turn = 0; turn < 40; turn++)
            draws += EnemyTurn(Manager.DifficultyLevel.easy, 20).enemyLastCardIndex;
        Assert.InRange(draws, 1, 39);
    }

    // The player passes against an enemy whose whole hand, its hidden second card included, is hand.
    GameplayScript EnemyTurn(Manager.DifficultyLevel level, int hand)
    {
        Manager.instance.difficultyLevel = level;
        SceneManager.LoadScene("Gameplay");
        Example.Run(0.1f);
        GameplayScript game = GameplayScript.instance;
        // The second card is set so the two sum to hand: with hand 16 and a first card of 7 it
        // becomes 9.
        game.enemy_cards[1].cardValue = hand - game.enemy_cards[0].cardValue;
        Click("pass", 1.1f);
        return game;
    }

    [Theory]
    [InlineData(22, 12, "Enemy Won!", 0, 1)]
    [InlineData(12, 21, "You Won!!", 1, 0)]
    [InlineData(21, 21, "No one Wins", 0, 0)]
    [InlineData(12, 3, "You Won!!", 1, 0)]
    [InlineData(10, 10, "Enemy Won!", 0, 1)]
    public void RoundEndCountsTheLastCardForBothAndPicksTheWinner(int player, int enemy, string result, int playerWins, int enemyWins)
    {
        Click("play");
        Click("medium", 0.1f);
        GameplayScript game = GameplayScript.instance;
        // The player holds only the first card, so its value is the whole hand; the enemy already
        // passed lets the player's pass end the round.
        game.player_cards[0].cardValue = player;
        game.enemy_cards[1].cardValue = enemy - game.enemy_cards[0].cardValue;
        game.isEnemyPassed = true;
        Click("pass", 3.3f);
        int last = int.Parse(game.LastCardText.text);
        Assert.InRange(last, 1, 9);
        // The last card counts for both: with last = 5, row one gives 27 against 17 and the enemy
        // wins, row two the reverse, in row three both pass 21 and no one wins, and row five's tie
        // goes to the enemy.
        Assert.Equal(player + last, game.scorePlayer);
        Assert.Equal(enemy + last, game.scoreEnemy);
        Assert.Equal(game.enemy_cards[1].cardValue.ToString(), game.enemy_cards[1].valueText.text);
        Assert.Contains("TurnPlate: Calculating Winner", Printed());
        Assert.Equal(result, game.TurnPlate.text);
        Assert.Equal("Player: " + playerWins, game.playerWinsPlate.text);
        Assert.Equal("Enemy: " + enemyWins, game.enemyWinsPlate.text);
        Example.Run(2);
        Assert.Equal("Round 2", game.roundPlate.text);
    }

    [Fact]
    public void ClicksJustAfterTheLastPassDoNotEndTheRoundAgain()
    {
        Click("play");
        Click("medium", 0.1f);
        GameplayScript game = GameplayScript.instance;
        game.isEnemyPassed = true;
        // Two passes and a take in the same moment, no frame between; wins adding to 1 shows the
        // round ended once.
        Example.Type("pass");
        Example.Type("pass");
        Example.Type("take");
        Example.Run(5.3f);
        Assert.Equal(1, game.playerWins + game.enemyWins);
        Assert.Equal("Round 2", game.roundPlate.text);
    }

    [Fact]
    public void AdFollowsEveryOtherRoundUntilAdsAreBought()
    {
        Click("play");
        Click("medium", 0.1f);
        EndRound();
        Assert.DoesNotContain("ad shown", Printed());
        EndRound();
        Assert.Contains("ad shown", Printed());
        Click("menu");
        Click("menu");
        GameObject.FindObjectOfType<MainMenu>().OnAdsBought();
        Click("play");
        Click("medium", 0.1f);
        printed.GetStringBuilder().Clear();
        EndRound();
        EndRound();
        Assert.DoesNotContain("ad shown", Printed());
    }

    void EndRound()
    {
        GameplayScript.instance.isEnemyPassed = true;
        Click("pass", 5.3f);
    }

    [Fact]
    public void BrowserOpensThePageUnderItsTitleAndClearsItsCache()
    {
        Click("browser");
        // The stub prints pageTitle when one is set and the URL only otherwise, so this title
        // shows the opener set its own.
        Assert.Contains("browser opens http://www.google.com titled \"InAppBrowser example\"", Printed());
        Click("clearcache");
        Assert.Contains("browser cache cleared", Printed());
    }

    [Fact]
    public void PagePingRunsTheReplyScriptAndOtherMessagesNothing()
    {
        // ping arrives through the bridge's onJSCallback; the test expects a log line and the
        // reply script run in the page, and nothing run for other messages.
        Click("js ping");
        Assert.Contains("Ping message received!", Printed());
        Assert.Contains("browser runs alert('pong!')", Printed());
        printed.GetStringBuilder().Clear();
        Click("js pong");
        Assert.DoesNotContain("browser runs", Printed());
    }
}
