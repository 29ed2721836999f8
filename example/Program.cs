// The host's part, in place of the Unity player: builds the two scenes in code with every inspector
// field wired, loads "Main Menu" and runs frames on commands from stdin, one a line:
// click NAME (a button), key A (held for one frame), wait SECONDS. After each it prints the texts.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    // a frame of game time, exact in binary
    public const float frame = 1f / 64f;

    /// <summary>
    /// Reads one command per line until stdin ends or Application.Quit sets quitting. The flag is
    /// checked before each read, so a command that quits still gets its texts printed, and then the
    /// loop ends.
    /// </summary>
    public static void Main()
    {
        Boot();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
        {
            Run(line);
            // Only Text components on active objects are found, in the order their objects were
            // created, for example "Score: 0 | Best Score: 0". Texts under a hidden parent are
            // left out.
            Console.WriteLine(string.Join(" | ", Object.FindObjectsOfType<Text>().Select(t => t.gameObject.name + ": " + t.text)));
        }
    }

    /// <summary>
    /// Reset wipes every object, kept managers included, so Boot starts from nothing. LoadScene
    /// only marks the scene pending, and the zero-length frame after it builds the menu at that
    /// frame's end. So Start has not run yet when the first command's click reaches a menu button.
    /// </summary>
    public static void Boot()
    {
        PlayerLoop.Reset();
        SceneManager.scenes["Main Menu"] = MainMenu;
        SceneManager.scenes["Gameplay Mode"] = GameplayMode;
        SceneManager.LoadScene("Main Menu");
        PlayerLoop.Run(0f);
    }

    /// <summary>
    /// An unknown first word runs no frame, though Main still prints the texts afterwards.
    /// </summary>
    public static void Run(string command)
    {
        string[] words = command.Split(' ');
        switch (words[0])
        {
            case "click":
                // Buttons are found by the name MakeButton gives them, so "click Play" finds "Play
                // Button"; only active buttons are found.
                Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == words[1] + " Button");
                // A missing or non-interactable button is skipped, but the frame still runs.
                if (button != null && button.interactable)
                {
                    button.onClick();
                }
                PlayerLoop.Run(frame);
                break;
            case "key":
                // The key stays held for this one frame, because PlayerLoop.Run sets Input.held
                // back to None at its end.
                Input.held = Enum.Parse<KeyCode>(words[1]);
                PlayerLoop.Run(frame);
                break;
            case "wait":
                // "wait 0.5" runs 0.5 / (1/64) = 32 frames. A time that is not a multiple of a
                // frame rounds up: 0.01 gives 0.64, so one frame runs. "wait 0" runs none.
                for (int i = 0; i < float.Parse(words[1], CultureInfo.InvariantCulture) / frame; i++)
                {
                    PlayerLoop.Run(frame);
                }
                break;
        }
    }

    /// <summary>
    /// Runs inside SceneManager.LoadPending while Awake is held back, so every field set here is in
    /// place when Awake runs after the builder returns. SoundManagerScript copies its three sources
    /// in Awake, so they must be assigned here.
    /// </summary>
    static void MainMenu()
    {
        GameObject managers = Make("Managers");
        SoundManagerScript sound = managers.AddComponent<SoundManagerScript>();
        sound.buttonSource = managers.AddComponent<AudioSource>();
        sound.tapSource = managers.AddComponent<AudioSource>();
        sound.gameOverSource = managers.AddComponent<AudioSource>();
        // On a later load of this scene, AdsManager's Awake finds an instance and destroys this
        // whole Managers object, so the first Managers, kept across loads, stay in use.
        managers.AddComponent<AdsManager>();
        managers.AddComponent<GPGLeadBoard>();

        MainMenuScript menu = Make("Main Menu Script").AddComponent<MainMenuScript>();
        menu.packageID = "com.twocarchallenge.game";
        GameObject canvas = Make("Canvas");
        menu.bestScoreText = MakeText("Best Score", Make("Best Tag", canvas));
        menu.PointA = Make("PointA", canvas, 10f, 0f);
        menu.PointB = Make("PointB", canvas);
        menu.HelpScreen = Make("HelpScreen", canvas, 10f, 0f);
        menu.howToPlayTag = Make("How To Play Tag", menu.HelpScreen);
        menu.comment1 = Make("Comment 1", menu.HelpScreen);
        menu.comment2 = Make("Comment 2", menu.HelpScreen);
        menu.comment3 = Make("Comment 3", menu.HelpScreen);
        menu.comment4 = Make("Comment 4", menu.HelpScreen);
        menu.comment5 = Make("Comment 5", menu.HelpScreen);
        menu.comment6 = Make("Comment 6", menu.HelpScreen);
        MakeButton("Back", menu.HelpScreen, menu.Back);
        GameObject music = MakeButton("Music", canvas, menu.MusicButtonAction).gameObject;
        // The music icons are children of the Music Button, so hiding that button also hides them,
        // since activity is inherited from parents.
        menu.musicOn = Make("Music On", music);
        menu.musicOff = Make("Music Off", music);
        MakeButton("Play", canvas, menu.Play);
        MakeButton("Help", canvas, menu.Help);
        MakeButton("RateUs", canvas, menu.RateUsButton);
        MakeButton("Quit", canvas, menu.Quit);
        MakeButton("Leaderboard", canvas, menu.ShowLeaderBoard);
    }

    static void GameplayMode()
    {
        GameScript game = Make("Game Script").AddComponent<GameScript>();
        // the lanes, ahead of the cars: blue on the left, red on the right
        GameObject cam = Make("Main Camera", null, 0f, 2.5f);
        // Lanes are children of the camera at y 2.5, so each lane's world position is (x, 8.5).
        // The outer lanes' x values of -2.25 and 2.25 match the cars' starting x.
        game.bluePosList.Add(Make("Blue Lane Left", cam, -2.25f, 6f));
        game.bluePosList.Add(Make("Blue Lane Right", cam, -0.75f, 6f));
        game.redPosList.Add(Make("Red Lane Left", cam, 0.75f, 6f));
        game.redPosList.Add(Make("Red Lane Right", cam, 2.25f, 6f));
        game.redCar = Car("Red Car", 2.25f);
        game.redCarAnimator = game.redCar.GetComponent<Animator>();
        game.blueCar = Car("Blue Car", -2.25f);
        game.blueCarAnimator = game.blueCar.GetComponent<Animator>();

        NewObjectPoolingScript pool = Make("Pool").AddComponent<NewObjectPoolingScript>();
        pool.blueCirclePooledObject = Prefab("Blue Circle", "Circle");
        pool.redCirclePooledObject = Prefab("Red Circle", "Circle");
        pool.blueCubePooledObject = Prefab("Blue Cube", "Cube");
        pool.redCubePooledObject = Prefab("Red Cube", "Cube");
        pool.blueCirclePooledAmount = pool.redCirclePooledAmount = pool.blueCubePooledAmount = pool.redCubePooledAmount = 5;
        pool.willBlueCircleGrow = pool.willRedCircleGrow = pool.willBlueCubeGrow = pool.willRedCubeGrow = true;

        GameObject canvas = Make("Canvas");
        game.scoreText = MakeText("Score", canvas);
        game.bestScoreText = MakeText("Best Score", canvas);
        game.redCarButton = MakeButton("Red", canvas, game.Red);
        game.blueCarButton = MakeButton("Blue", canvas, game.Blue);

        GameObject canvas2 = Make("Canvas2");
        game.PointA = Make("PointA", canvas2);
        game.GameOverScreen = Make("GameOverScreen", canvas2, 0f, 20f);
        game.gameOverTag = Make("Game Over Tag", game.GameOverScreen);
        game.scoreText_GameOver = MakeText("Game Over Score", game.GameOverScreen);
        game.bestTag_GameOver = Make("Best Tag", game.GameOverScreen);
        game.bestScoreText_GameOver = MakeText("Game Over Best Score", game.bestTag_GameOver);
        GameObject buttons = Make("Button Section", game.GameOverScreen);
        Purchaser purchaser = Make("Purchaser").AddComponent<Purchaser>();
        // GameScript and Purchaser hold the same NoAds button object.
        game.noAdsButton = purchaser.noAdsButton = MakeButton("NoAds", buttons, purchaser.PurchasePremium).gameObject;
        MakeButton("Replay", buttons, game.Replay);
        MakeButton("Home", buttons, game.Home);
        MakeButton("Leaderboard", buttons, game.ShowLeaderBoard);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static Text MakeText(string name, GameObject parent)
    {
        Text text = Make(name, parent).AddComponent<Text>();
        // Texts start at "0", so they print as 0 until a script writes them.
        text.text = "0";
        return text;
    }

    static Button MakeButton(string name, GameObject parent, Action onClick)
    {
        Button button = Make(name + " Button", parent).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static GameObject Car(string name, float x)
    {
        GameObject car = Make(name, null, x, 0f);
        car.AddComponent<Animator>();
        // Against obstacles of 0.8 by 0.8, a car touches one when their x distance is under 0.8
        // and their y distance under 1.15, which is half of each summed size.
        car.AddComponent<Collider2D>().size = new Vector3(0.8f, 1.5f, 0f);
        car.AddComponent<CarScript>();
        return car;
    }

    // an obstacle's prefab: not in play, the pool makes copies
    static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = Make(name);
        prefab.tag = tag;
        prefab.AddComponent<Collider2D>().size = new Vector3(0.8f, 0.8f, 0f);
        // Inactive, so FindObjectsOfType and the trigger pass skip it. Instantiate copies the
        // inactive flag and the tag that CarScript tests.
        prefab.SetActive(false);
        return prefab;
    }
}
