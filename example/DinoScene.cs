/*
 * Builds the dino scene from code under one inactive root: network and sound managers, the popup,
 * the lobby with its stage select, star widgets and (when android is true) a sign-in panel, then
 * an inactive MainGame holding stage 1's first page and its windows. Because the root stays
 * inactive while it is built, no component's Awake runs until Scene.Activate turns it on. Order
 * matters: Markers and Hint must exist before any PageObject call, since PageObject fills each
 * page object's settings from them by reflection, and MainGame must be assigned before a stage
 * button is clicked.
 */
using System;
using System.Linq;
using System.Reflection;
using Dream;
using LeTai.TrueShadow;
using UnityEngine;
using UnityEngine.UI;
using Zensator;
using Zensator.Dino;
using Zensator.DinoDungeonExplorer;

/// <summary>
/// Host example: the dino scene. The lobby logs in and shows the stage select; a stage button opens
/// the main game, here stage 1's first page with the objects of its first steps. The minigames are
/// not in the code: each minigame's window holds a Win and a Lose button that end it.
/// </summary>
public class DinoScene
{
    /// <summary>
    /// Set once in the constructor; Marker reads Markers, and PageObject reads StageRoot and Hint,
    /// so these must be assigned before those methods are called.
    /// </summary>
    public readonly GameObject MainGame, Markers, StageRoot, Page1, Hint;
    public readonly DdScene_MainGame Game;
    public readonly DdWindow_Combination Combination;

    /// <param name="android">The Android scene, which signs in on a LogInPanel first.</param>
    public DinoScene(bool android, string loginId = "", string password = "")
    {
        // Every object below is added under this root, which Scene.Root creates inactive.
        GameObject root = Scene.Root("Dino");
        Scene.Add<NetworkManager>(root, "NetworkManager");
        var sound = Scene.Add<JSoundManager>(root, "Sound");
        // The effect source sits on the sound manager's own object; the clips are AudioClips that
        // carry only a name, in the order listed.
        sound.EffectSource = sound.gameObject.AddComponent<AudioSource>();
        sound.EffectClips = new[] { "Drop", "Special4", "Special5", "Menu3C" }.Select(n => new AudioClip { name = n }).ToArray();
        Popup(root);

        var lobby = Scene.Add<DdScene_Lobby>(root, "Lobby");
        lobby.PopupStageSelect = Scene.Add(lobby.gameObject, "StageSelect", false);
        // Index i pairs stage button i with its Clear image, which is a hidden child of that
        // button.
        lobby.Button_Stage = new GameObject[6];
        lobby.Image_Clear = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Only stage 1 is built here; every stage button opens it.
            lobby.Button_Stage[i] = Scene.Button(lobby.PopupStageSelect, "Stage" + (i + 1), () =>
            {
                // The lambda reads the MainGame field when clicked, after the constructor has
                // assigned it further down, so this forward use is fine.
                lobby.PopupStageSelect.SetActive(false);
                MainGame.SetActive(true);
            }).gameObject;
            lobby.Image_Clear[i] = Scene.Add(lobby.Button_Stage[i], "Clear", false);
        }
        // Eighteen sprites: grade 3 first, then grade 4, each numbered 1 to 9, so Quiz3_1 is index
        // 0 and Quiz4_1 is index 9.
        lobby.Quiz_Image = new[] { 3, 4 }.SelectMany(grade => Enumerable.Range(1, 9).Select(n => Scene.Sprite($"Quiz{grade}_{n}"))).ToArray();
        var starData = Scene.Add<StarDataManager>(lobby.gameObject, "StarDataManager");
        // The stars panel starts hidden; it gets four star sprites, Star0 to Star3, and five level
        // images, Level1 to Level5.
        var stars = Scene.Add<StarActiveManager>(lobby.gameObject, "Stars", false);
        stars.starSprite = Enumerable.Range(0, 4).Select(n => Scene.Sprite("Star" + n)).ToArray();
        stars.LevelStars = Enumerable.Range(1, 5).Select(n => Scene.Add<Image>(stars.gameObject, "Level" + n)).ToArray();
        Scene.Button(lobby.gameObject, "LoadStars", starData.GetStarData);
        // ShowStars flips the panel's own active flag, so each click shows or hides it.
        Scene.Button(lobby.gameObject, "ShowStars", () => stars.gameObject.SetActive(!stars.gameObject.activeSelf));
        if (android)
        {
            // The id and password fields start with the constructor's arguments, which default to
            // "".
            var panel = Scene.Add<LogInPanel>(lobby.gameObject, "LogInPanel");
            panel.idInput = Scene.Add<InputField>(panel.gameObject, "Id");
            panel.idInput.text = loginId;
            panel.passwordInput = Scene.Add<InputField>(panel.gameObject, "Password");
            panel.passwordInput.text = password;
            panel.ErrorText = Scene.Text(panel.gameObject, "Error");
            Scene.Button(panel.gameObject, "Login", panel.OnClick_Login);
            Scene.Button(panel.gameObject, "Guest", panel.OnClick_Guest);
        }

        // MainGame starts hidden and is shown by any stage button; DdRoot and DdScene_MainGame sit
        // on this same object.
        MainGame = Scene.Add(root, "MainGame", false);
        var ddRoot = MainGame.AddComponent<DdRoot>();
        Game = MainGame.AddComponent<DdScene_MainGame>();
        DdScene_MainGame.NSetting s = Game.Setting;
        s.TI = Scene.Add(MainGame, "TI", false);
        s.TI.AddComponent<Animator>();
        s.TI_text = Scene.Text(s.TI, "Text");
        var score = Scene.Add<DdWindow_UI>(MainGame, "Score");
        score.Score = score.gameObject.AddComponent<Text>();
        s.Inventory = Scene.Add<DdInventory>(MainGame, "Inventory");
        // Format 00 pads the number: n = 1 gives "Item01" and n = 95 gives "Item95", so the sprite
        // named ItemNN is at index NN - 1; for example, "Item10" is at index 9.
        s.Inventory.Icons = Enumerable.Range(1, 95).Select(n => Scene.Sprite($"Item{n:00}")).ToArray();
        s.Inventory._slots = Enumerable.Range(1, 6).Select(n => Slot(s.Inventory.gameObject, "Slot" + n)).ToArray();

        // The same object is kept both in this class's field and in the game's setting.
        StageRoot = s.StageRoot = Scene.Add(MainGame, "StageRoot");
        // Named with the suffix Unity gives an instantiated copy; Page2 below exists but starts
        // hidden.
        GameObject stage = Scene.Add(StageRoot, "DungeonStage1(Clone)");
        Page1 = Scene.Add(stage, "Page1");
        Page1.AddComponent<DdDungeonPage>();
        Page1.AddComponent<Animator>();
        Scene.Add<DdDungeonPage>(stage, "Page2", false);

        // The markers and effects that page objects and the hint window show and hide.
        Markers = Scene.Add(MainGame, "Markers");
        // Each GameObject marker field of the page-object setting gets a hidden Animator child
        // named exactly like the field, so Marker(field.Name) and PageObject's reflection loop can
        // find it.
        foreach (FieldInfo field in MarkerFields)
            Scene.Add<Animator>(Markers, field.Name, false);
        Hint = Scene.Add(MainGame, "Hint");
        Hint.AddComponent<Animator>();
        var hint = Hint.AddComponent<DdWindow_Hint>();
        Hint.AddComponent<Button>().onClick.AddListener(hint.OnClick_Hint);
        hint.inventory = s.Inventory.gameObject;
        hint.StageRoot = StageRoot;
        hint.Image = Scene.Add<Image>(Hint, "Image").gameObject;
        // These names must be among the marker children made above; Marker throws if no child has
        // the name. The hint window and every page object share these same objects.
        hint.Particle_spider = Marker("Hint_Spider");
        hint.Particle_turtle = Marker("Hint_Turtle");
        hint.Particle_rock = Marker("Hint_Rock");
        hint.Particle_box = Marker("Hint_Box");
        hint.Particle_Door = Marker("Hint_Door");
        hint.Particle_Fish = Marker("Hint_Fish");
        hint.Particle_Tree = Marker("Hint_Tree");
        hint.Smoke_turtle_left = Marker("Smoke_turtle_left");
        hint.Smoke_turtle_right = Marker("Smoke_turtle_right");
        hint.Particle_3stone = Scene.Add(Markers, "Particle_3stone", false);
        // Particle_3stone holds three children, Stone0 to Stone2.
        for (int i = 0; i < 3; i++)
            Scene.Add(hint.Particle_3stone, "Stone" + i);
        hint.Sign = Scene.Add(Markers, "Sign", false);
        hint.Smoke_Quiz = Scene.Add(Markers, "Smoke_Quiz", false);

        Combination = Scene.Add<DdWindow_Combination>(MainGame, "Combination", false);
        // The combination window refers to the inventory's own slot objects, not to copies; its
        // six toggles, each with a background and a label, are separate.
        Combination.Inventory = s.Inventory._slots.Select(slot => slot.gameObject).ToArray();
        Combination.ItemSlot = Enumerable.Range(1, 6).Select(n =>
        {
            var toggle = Scene.Add<Toggle>(Combination.gameObject, "Slot" + n);
            Scene.Add<Image>(toggle.gameObject, "Background");
            Scene.Text(toggle.gameObject, "Label");
            return toggle.gameObject;
        }).ToArray();
        Combination.Title = Scene.Text(Combination.gameObject, "Title");
        Combination.Hint = Hint;
        Combination.StageRoot = StageRoot;
        Scene.Button(Combination.gameObject, "Check", Combination.OnClick_CombinationCheck);
        Scene.Button(Combination.gameObject, "Close", () => Combination.gameObject.SetActive(false));
        // CombinationButton opens the window and its Close button hides it.
        Scene.Button(MainGame, "CombinationButton", () => Combination.gameObject.SetActive(true));
        Combination.Fail = Scene.Add(MainGame, "Fail", false);
        Combination.Fail_text = Scene.Text(Combination.Fail, "Text");
        // Fail's OK only hides the result; Success's OK goes through OnClick_MixSuccess.
        Scene.Button(Combination.Fail, "OK", () => Combination.Fail.SetActive(false));
        Combination.Success = Scene.Add(MainGame, "Success", false);
        Combination.Success_text = Scene.Text(Combination.Success, "Text");
        Scene.Button(Combination.Success, "OK", Combination.OnClick_MixSuccess);

        s.MessageBox = Scene.Add(MainGame, "MessageBox", false);
        s.MessageBox_text = Scene.Text(s.MessageBox, "Text");
        Scene.Button(s.MessageBox, "OK", Game.OnClick_MessageBoxOK);
        s.RewardPopup = Scene.Add(MainGame, "RewardPopup", false);
        s.RewardPopup_icon = Scene.Add<Image>(s.RewardPopup, "Icon");
        s.RewardPopup_name = Scene.Text(s.RewardPopup, "Name");
        s.RewardPopup_explanation = Scene.Text(s.RewardPopup, "Explanation");
        Scene.Button(s.RewardPopup, "OK", () => s.RewardPopup.SetActive(false));
        // Eight entries indexed by each minigame value. Skip(1) leaves out the first value that
        // Enum.GetValues returns, so that entry stays null; a value of 8 or more would throw here.
        s.Minigames = new GameObject[8];
        foreach (eMinigameType type in Enum.GetValues<eMinigameType>().Skip(1))
        {
            GameObject window = s.Minigames[(int)type] = Scene.Add(MainGame, type.ToString(), false);
            // Each window's Win and Lose buttons end the minigame with true or false.
            Scene.Button(window, "Win", () => Game.EndMinigame(true));
            Scene.Button(window, "Lose", () => Game.EndMinigame(false));
        }
        s.QuizRoot = Scene.Add(MainGame, "QuizRoot", false);
        var quiz = Scene.Add<DdWindow_Quiz>(s.QuizRoot, "Quiz", false);
        quiz.TestText = Scene.Text(quiz.gameObject, "Title");
        Scene.Button(quiz.gameObject, "Answer", quiz.OnClick_Answer);
        // One hidden quiz object is both the resource setting's QuizPrefabs and the single entry
        // of Window_Quiz.
        ddRoot.ResourceSetting.QuizPrefabs = quiz.gameObject;
        s.Window_Quiz = new[] { quiz };

        // Stage 1's first steps: the dragonfly net's parts, the dragonflies, the toads, the door
        // pieces and the door, a rock with a hint and a chest locked by a quiz.
        PageObject(Page1, "NetTop", "Item10");
        PageObject(Page1, "NetBottom", "Item11");
        PageObject(Page1, "Dragonfly1", "Item01");
        PageObject(Page1, "Dragonfly2", "Item02");
        // The toads stay locked: touched with a dragonfly, both go and the blocks appear.
        PageObject(Page1, "ToadLeft", "Item03").State.Locked = true;
        PageObject(Page1, "ToadRight", "Item04").State.Locked = true;
        PageObject(Page1, "Piece1", "Item15");
        PageObject(Page1, "Piece2", "Item16");
        PageObject(Page1, "Piece3", "Item18");
        DdDungeonPageObject door = PageObject(Page1, "Door", "Item13");
        // The door's minigame window is the Minigame2 entry created in the loop above.
        door.Setting.MinigameType = eMinigameType.Minigame2;
        // The door's animation event runs TopStateCheck.DoorState; its button stands in for it.
        var check = Scene.Add<TopStateCheck>(door.gameObject, "DoorCheck");
        check.gameObject.AddComponent<Button>().onClick.AddListener(check.DoorState);
        // The rock rewards no item; Text_TI is set after PageObject, so it replaces the ""
        // default.
        PageObject(Page1, "Rock", "").Setting.Text_TI = "단단한 바위예요. 잠자리채가 있으면 좋겠어요.";
        // Unlike the others, the chest's button calls OnTouch rather than OnTouch_test. It starts
        // locked and names the quiz and the reward text it uses.
        DdDungeonPageObject chest = PageObject(Page1, "Chest", "Item12", o => o.OnTouch());
        chest.State.Locked = true;
        chest.Setting.QuizID = "Quiz01";
        chest.Setting.RewardExplanation = "상자에서 열쇠를 찾았어요!";
    }

    /// <summary>The PopupManager with its popup, message and OK button.</summary>
    public static PopupManager Popup(GameObject parent)
    {
        // No listener is added to OK here: PopupManager's Awake wires OkButton to its own handler,
        // so OkButton must be set before the root is activated.
        var popup = Scene.Add<PopupManager>(parent, "PopupManager");
        popup.Popup = Scene.Add(popup.gameObject, "Popup", false);
        popup.Message = Scene.Text(popup.Popup, "Message");
        popup.OkButton = Scene.Add<Button>(popup.Popup, "OK");
        return popup;
    }

    /// <summary>
    /// Recomputed on every access: all public GameObject fields of the setting except DungeonPage,
    /// StageRoot and Hint. Those three point to the page, the stage root and the hint window, not
    /// to markers.
    /// </summary>
    private static FieldInfo[] MarkerFields => typeof(DdDungeonPageObject.NSetting).GetFields()
        .Where(f => f.FieldType == typeof(GameObject) && f.Name != "DungeonPage" && f.Name != "StageRoot" && f.Name != "Hint").ToArray();

    /// <summary>
    /// Looks only at direct children of Markers by name; a missing name makes Find return null, and
    /// reading .gameObject then throws.
    /// </summary>
    public GameObject Marker(string name) => Markers.transform.Find(name).gameObject;

    /// <summary>
    /// A touchable object on a page, its button wired to a handler (OnTouch_test unless given),
    /// with the scene's markers, hint button and stage root set.
    /// </summary>
    public DdDungeonPageObject PageObject(GameObject page, string name, string rewardItemID, Action<DdDungeonPageObject> onClick = null)
    {
        var obj = Scene.Add<DdDungeonPageObject>(page, name);
        obj.gameObject.AddComponent<Animator>();
        obj.gameObject.AddComponent<TrueShadow>();
        // The handler is chosen at click time: onClick if given, otherwise OnTouch_test on this
        // object.
        obj.gameObject.AddComponent<Button>().onClick.AddListener(() => (onClick ?? (o => o.OnTouch_test()))(obj));
        // As the engine loads a scene, each string field that the scene leaves unset is "".
        foreach (FieldInfo field in typeof(DdDungeonPageObject.NSetting).GetFields().Where(f => f.FieldType == typeof(string)))
            field.SetValue(obj.Setting, field.GetValue(obj.Setting) ?? "");
        // Set after the string defaults, so it is not overwritten; an empty rewardItemID leaves
        // "".
        obj.Setting.RewardItemID = rewardItemID;
        obj.Setting.StageRoot = StageRoot;
        obj.Setting.Hint = Hint;
        foreach (FieldInfo field in MarkerFields)
            field.SetValue(obj.Setting, Marker(field.Name));
        return obj;
    }

    private static DdInventorySlot Slot(GameObject inventory, string name)
    {
        var slot = Scene.Add<DdInventorySlot>(inventory, name);
        // TrueShadow is present on each slot but starts disabled. Each slot has a button that
        // calls OnClick_Slot, a name text, an icon and a hidden Target animator.
        slot.gameObject.AddComponent<TrueShadow>().enabled = false;
        slot.gameObject.AddComponent<Button>().onClick.AddListener(slot.OnClick_Slot);
        slot.ItemName = Scene.Text(slot.gameObject, "Name");
        slot.ItemIcon = Scene.Add<Image>(slot.gameObject, "Icon");
        Scene.Add<Animator>(slot.gameObject, "Target", false);
        return slot;
    }
}
