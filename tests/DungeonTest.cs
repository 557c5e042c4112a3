using System;
using UnityEngine;
using UnityEngine.UI;
using Zensator.DinoDungeonExplorer;

/// <summary>
/// Base of the dungeon tests: the dino scene with its main game open, and keypad quiz windows in
/// Window_Quiz.
/// </summary>
public abstract class DungeonTest : SceneTest
{
    protected readonly DinoScene Dino = new DinoScene(false);
    protected readonly DdWindow_Quiz[] Keypads = new DdWindow_Quiz[16];

    protected DungeonTest()
    {
        for (int n = 0; n < 16; n++)
        {
            DdWindow_Quiz w = Keypads[n] = Scene.Add<DdWindow_Quiz>(Game.Setting.QuizRoot, "Keypad" + (n + 1), false);
            w.Quiz = Scene.Add(w.gameObject, "Quiz");
            w.Title = Scene.Text(w.Quiz, "Title");
            w.Q_Image = Scene.Add<Image>(w.Quiz, "Image");
            w.Answer = Scene.Add(w.gameObject, "Answer");
            w.NumberText = Scene.Text(w.Answer, "Number");
            w.NumberText.text = "0";
            w.Result = Scene.Add(w.gameObject, "Result", false);
            w.Result_Text = Scene.Text(w.Result, "Text");
            w.text_Answer = Scene.Add<Text>(w.gameObject, "text_Answer", false);
            w.StageRoot = Dino.StageRoot;
            w.Hint = Dino.Hint;
            w.Smoke_stone = w.Smoke_axe = w.Smoke_box = Scene.Add(Dino.Markers, "Smoke" + n, false);
            w.UI_QuizReward = Scene.Add(Dino.Markers, "QuizReward" + n, false);
        }
        Game.Setting.Window_Quiz = Keypads;
        Scene.Activate();
        Dino.MainGame.SetActive(true);
        Frames(1);
    }

    protected DdScene_MainGame Game => Dino.Game;

    protected eCombinationState State
    {
        get => Game._state;
        set => Game._state = value;
    }

    /// <summary>The hint bubble's text while it shows.</summary>
    protected string TI => Game.Setting.TI.activeSelf ? Game.Setting.TI_text.text : null;

    /// <summary>A page object on page 1, named by its reward unless a name is given.</summary>
    protected DdDungeonPageObject Obj(string rewardItemID, string name = null, bool active = true)
    {
        DdDungeonPageObject obj = Dino.PageObject(Dino.Page1, name ?? rewardItemID, rewardItemID);
        obj.gameObject.SetActive(active);
        return obj;
    }

    protected DdInventorySlot Slot(string itemID) => Array.Find(Game.Setting.Inventory._slots, s => s.ItemID == itemID);

    protected bool Holds(string itemID) => Slot(itemID) != null;

    /// <summary>The player holds the item: it is in the inventory and its slot is selected.</summary>
    protected void Hold(string itemID)
    {
        if (!Holds(itemID))
            Game.Setting.Inventory.AddItem(itemID);
        Slot(itemID).OnClick_Slot();
    }

    protected GameObject Marker(string name) => Dino.Marker(name);

    protected static string Anim(Component c) => c.GetComponent<Animator>().state;
}
