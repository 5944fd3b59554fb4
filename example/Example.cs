// The example host: plays the engine's part for the game's scripts. It builds the scenes that the
// code loads by name, as a Unity scene would hold them, loads Boot, then reads typed lines: a
// button's name clicks it, "js <message>" hands a message from the open page to the page bridge.
// After each line it runs 10 s of game time at 60 frames a second and lists the clickable buttons.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
    public static void Main()
    {
        // Scenes must be registered before the first frame ends, because the Boot load happens
        // then and looks its builder up by name; a name not registered would throw there.
        Register();
        SceneManager.LoadScene("Boot");
        // The loop starts on an empty line, which clicks nothing, so the first pass only runs
        // Boot's load and lists the menu's buttons; it stops when ReadLine returns null at the end
        // of input.
        for (string line = ""; line != null; line = System.Console.ReadLine())
        {
            Type(line.Trim());
            Run(10);
            System.Console.WriteLine("buttons: " + string.Join(", ", Buttons().Select(b => b.name)));
        }
    }

    public static void Register()
    {
        // Boot returns its Manager, so it is wrapped to fit the Action type; the tests call
        // Example.Boot directly when they need that Manager.
        SceneManager.scenes["Boot"] = () => Boot();
        SceneManager.scenes["MainMenu"] = Menu;
        SceneManager.scenes["Difficulty"] = Difficulty;
        SceneManager.scenes["Gameplay"] = Gameplay;
        SceneManager.scenes["Settings"] = Settings;
    }

    public static void Run(float seconds)
    {
        // Runs seconds × 60 frames of 1/60 s each: Run(0.1f) gives 6 frames, Run(10) gives 600.
        for (int frame = 0; frame < seconds * 60; frame++)
            Engine.Frame(1f / 60);
    }

    public static Button[] Buttons()
    {
        // A disabled button, or one on an inactive object, is left out, so it can neither be
        // listed nor clicked by name.
        return GameObject.FindObjectsOfType<Button>().Where(b => b.interactable).ToArray();
    }

    public static void Type(string line)
    {
        InAppBrowserBridge bridge = GameObject.FindObjectOfType<InAppBrowserBridge>();
        // A js line reaches the page only in the main menu, the one scene that builds the bridge;
        // the line still falls through to the button search, which matches nothing.
        if (line.StartsWith("js ") && bridge != null)
            bridge.onJSCallback.Invoke(line.Substring(3));
        // A load destroys the previous scene, so menu, a name used in two scenes, finds the
        // current one; buy and restore, with a null onClick, are found but do nothing.
        Button button = Buttons().FirstOrDefault(b => b.name == line);
        if (button != null && button.onClick != null)
            button.onClick();
    }

    /// <summary>
    /// Load wakes the objects it built only after this returns, so the Manager's Awake already sees
    /// these clips and sources.
    /// </summary>
    public static Manager Boot()
    {
        GameObject keeper = new GameObject("Manager");
        Manager manager = keeper.AddComponent<Manager>();
        manager.musicAud = keeper.AddComponent<AudioSource>();
        manager.musicAud.clip = Named<AudioClip>("music");
        manager.sfxAud = keeper.AddComponent<AudioSource>();
        manager.click = Named<AudioClip>("click");
        manager.win = Named<AudioClip>("win");
        manager.lose = Named<AudioClip>("lose");
        manager.cardSound = Named<AudioClip>("card");
        return manager;
    }

    static void Menu()
    {
        MainMenu menu = Make<MainMenu>("MainMenu");
        AddButton("play", menu.OnPlayClick);
        AddButton("settings", menu.OnSettingsClick);
        // The store is not here: buy and restore have no listener.
        menu.buyButton = AddButton("buy", null).gameObject;
        menu.restoreButton = AddButton("restore", null).gameObject;
        BrowserOpener opener = Make<BrowserOpener>("BrowserOpener");
        AddButton("browser", opener.OnButtonClicked);
        AddButton("clearcache", opener.OnClearCacheClicked);
        Make<InAppBrowserBridge>("InAppBrowserBridge");
        Make<JSExecute>("JSExecute");
    }

    static void Difficulty()
    {
        difficultyScreen screen = Make<difficultyScreen>("difficultyScreen");
        AddButton("easy", screen.OnEasyClick);
        AddButton("medium", screen.OnMediumClick);
        AddButton("hard", screen.OnHardClick);
        AddButton("menu", screen.OnMenuClick);
    }

    static void Settings()
    {
        SoundManager sounds = Make<SoundManager>("SoundManager");
        // Each of the two buttons gets an Image so the script can swap the named on and off
        // sprites on it, and a test can read which name shows.
        sounds.soundButton = AddButton("sound", sounds.OnSoundButtonClick).gameObject.AddComponent<Image>();
        sounds.musicButton = AddButton("music", sounds.OnMusicButtonClick).gameObject.AddComponent<Image>();
        sounds.soundSlider = Make<Slider>("soundSlider");
        sounds.musicSlider = Make<Slider>("musicSlider");
        sounds.soundOnSprite = Named<Sprite>("soundOn");
        sounds.soundOffSprite = Named<Sprite>("soundOff");
        sounds.musicOnSprite = Named<Sprite>("musicOn");
        sounds.musicOffSprite = Named<Sprite>("musicOff");
        AddButton("back", sounds.OnBackClick);
    }

    static void Gameplay()
    {
        GameplayScript game = Make<GameplayScript>("GameplayScript");
        // Each Text is named after its field, so the stub prints its changes as, say, roundPlate:
        // Round 1.
        game.scorePlayerPlate = Make<Text>("scorePlayerPlate");
        game.scoreEnemyPlate = Make<Text>("scoreEnemyPlate");
        game.roundPlate = Make<Text>("roundPlate");
        game.playerWinsPlate = Make<Text>("playerWinsPlate");
        game.enemyWinsPlate = Make<Text>("enemyWinsPlate");
        game.TurnPlate = Make<Text>("TurnPlate");
        game.LastCardText = Make<Text>("LastCardText");
        game.LastCardImage = Make<Image>("LastCardImage");
        game.defaultCardSprite = Named<Sprite>("cardBack");
        game.cardSprite = Named<Sprite>("cardFace");
        // Take and pass are kept on the script, which can turn their interactable off and so drop
        // them from the host's button list.
        game.takeButton = AddButton("take", game.OnTakeClick);
        game.passButton = AddButton("pass", game.OnPassClick);
        AddButton("menu", game.OnMenuClick);
        // The deck sits a few units from the slots, so a deal slides in a few frames.
        Transform deck = new GameObject("deck").transform;
        // Five slots a side, x from 2 to 6, the player's at y = -2 and the enemy's at y = 2; only
        // slot 0 on each side is marked as the first card.
        for (int c = 0; c < 5; c++)
        {
            game.player_cards.Add(MakeCard("playerCard" + c, deck, new Vector3(c + 2, -2, 0), true, c == 0));
            game.enemy_cards.Add(MakeCard("enemyCard" + c, deck, new Vector3(c + 2, 2, 0), false, c == 0));
        }
    }

    static Card MakeCard(string name, Transform deck, Vector3 slot, bool isPlayer, bool isFirstCard)
    {
        Card card = Make<Card>(name);
        card.transform.position = slot;
        card.deckStartObject = deck;
        card.isPlayer = isPlayer;
        card.isFirstCard = isFirstCard;
        card.valueText = Make<Text>(name);
        card.valueObject = card.valueText.gameObject;
        return card;
    }

    static T Make<T>(string name) where T : Component, new()
    {
        // Each component gets its own new GameObject of the same name; inside a scene build its
        // Awake waits for Load.
        return new GameObject(name).AddComponent<T>();
    }

    static Button AddButton(string name, System.Action onClick)
    {
        Button button = Make<Button>(name);
        button.onClick = onClick;
        return button;
    }

    static T Named<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }
}
