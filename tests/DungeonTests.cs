/*
 * Walks the dungeon's page objects through each puzzle phase and through the lock, reward,
 * page-change and door-check mechanisms. Each test sets the combination state directly and puts
 * items in the inventory. Hold also selects the item. The test then calls a page object's handler
 * or clicks an object by name. Results are read from what the game shows: hint text, inventory
 * contents, markers switched on, the animator state last played and the state the game moves to.
 * DdInventorySlot.Selected is static and stays set between steps, so it is cleared before touches
 * that must not use a held item.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zensator.DinoDungeonExplorer;
using static Zensator.DinoDungeonExplorer.eCombinationState;

public class DungeonTests : DungeonTest
{
    /// <summary>
    /// The hint text shown when the held item is used on an object it does not belong to, such as
    /// the Item99 objects below.
    /// </summary>
    private const string Wrong = "이건 아닌 것 같은데..";

    [Fact]
    public void OnTouchUnlocksWithTheDroppedConditionItemOrAWonMinigameAndElseShowsTheLockMessage()
    {
        DdDungeonPageObject gate = Obj("Item20");
        gate.State.Locked = true;
        gate.Setting.ConditionItemIDs = new[] { "Item19" };
        gate.Setting.LockMessage = "잠겨 있어요";
        gate.Setting.UnlockMessage = "열렸어요";
        // With nothing dropped, touching the locked gate shows only its lock message, and closing
        // the message box leaves it locked.
        gate.OnTouch();
        Assert.Equal("잠겨 있어요", Game.Setting.MessageBox_text.text);
        Game.OnClick_MessageBoxOK();
        Assert.False(Game.Setting.MessageBox.activeSelf);
        Assert.True(gate.State.Locked);

        Game.Setting.Inventory.AddItem("Item19");
        // Dropping the condition item's slot on the gate unlocks it and shows the unlock message.
        // It also uses up Item19 and grants the gate's reward, Item20.
        gate.OnDrop(Slot("Item19"));
        Assert.Equal("열렸어요", Game.Setting.MessageBox_text.text);
        Assert.False(Holds("Item19"));
        Assert.True(Holds("Item20"));
        Assert.False(gate.State.Locked);

        DdDungeonPageObject box = Obj("Item21");
        box.State.Locked = true;
        box.Setting.MinigameType = eMinigameType.Minigame4;
        // A locked object with a minigame opens that minigame on touch. Minigames is indexed by
        // the minigame's number, so Minigame4 is entry 4, as Minigame2, 5, 6 and 7 are below.
        box.OnTouch();
        Assert.True(Game.Setting.Minigames[4].activeSelf);
        // A lost minigame closes and gives nothing. Only a won one, after a second touch, grants
        // Item21.
        Game.EndMinigame(false);
        Assert.False(Game.Setting.Minigames[4].activeSelf);
        Assert.True(box.State.Locked);
        Assert.False(Holds("Item21"));
        box.OnTouch();
        Game.EndMinigame(true);
        Assert.True(Holds("Item21"));
    }

    [Fact]
    public void UnlockItemGrantsTheItemThenTheRewardObjectThenThePageAndRaisesTheScore()
    {
        DdDungeonPageObject secret = Obj("", "Secret", false);
        secret.Setting.ObjectID = "Secret";
        DdDungeonPageObject chest = Obj("Item43");
        chest.Setting.RewardExplanation = "상자 속에 왕관이 있었어요";
        chest.Setting.RewardObjectID = "Secret";
        chest.Setting.OpenPageID = 2;
        chest.State.Locked = true;
        // While the chest is locked, UnlockItem grants nothing.
        chest.UnlockItem();
        Assert.False(Holds("Item43"));

        chest.State.Locked = false;
        // The score is read before the unlocked steps; after all three it must be exactly 300
        // higher.
        int score = DdWindow_UI.count;
        // Each further call takes the next step. The first grants Item43 and fills the reward
        // popup with its icon, name and explanation. The second activates the object whose
        // ObjectID matches RewardObjectID. The third opens page OpenPageID and hides page 1.
        chest.UnlockItem();
        Assert.True(Holds("Item43"));
        Assert.Equal("왕관", Slot("Item43").ItemString);
        Assert.True(Game.Setting.RewardPopup.activeSelf);
        Assert.Equal("Item43", Game.Setting.RewardPopup_icon.sprite.name);
        Assert.Equal("왕관", Game.Setting.RewardPopup_name.text);
        Assert.Equal("상자 속에 왕관이 있었어요", Game.Setting.RewardPopup_explanation.text);
        chest.UnlockItem();
        Assert.True(secret.gameObject.activeSelf);
        chest.UnlockItem();
        Assert.True(Scene.Find("Page2").activeSelf);
        Assert.False(Dino.Page1.activeSelf);
        Assert.Equal((score + 300).ToString(), DdWindow_UI.instance.Score.text);
    }

    [Fact]
    public void OnTouchTestTakesStageOneFromTheNetToTheOpenDoor()
    {
        // In the state the game starts in, touching the first dragonfly shows no hint.
        Click("Dragonfly1");
        Assert.False(Game.Setting.TI.activeSelf);
        Click("NetTop");
        Click("NetBottom");
        Assert.True(Holds("Item10") && Holds("Item11"));
        Click("Rock");
        Assert.StartsWith("단단한 바위", TI);

        Game.Setting.Inventory.RemoveItem("Item10");
        Game.Setting.Inventory.RemoveItem("Item11");
        State = Dragonfly_UnLock;
        // Item14 held in Dragonfly_UnLock is wrong on the rock but right on the first dragonfly.
        // There it gives Item01, uses up Item14, hides the second dragonfly and moves to
        // Toad_Lock.
        Hold("Item14");
        Click("Rock");
        Assert.Equal(Wrong, TI);
        Click("Dragonfly1");
        Assert.True(Holds("Item01"));
        Assert.False(Holds("Item14"));
        Assert.False(Scene.Find("Dragonfly2").activeSelf);
        Assert.Equal(Toad_Lock, State);

        Hold("Item01");
        // Item01 used on the left toad hides both toads, shows the left block and smoke markers
        // and reaches Toad_Unlock.
        Click("ToadLeft");
        Assert.False(Scene.Find("ToadLeft").activeSelf || Scene.Find("ToadRight").activeSelf);
        Assert.True(Marker("Block_left").activeSelf && Marker("Smoke_turtle_left").activeSelf);
        Assert.False(Holds("Item01"));
        Assert.Equal(Toad_Unlock, State);
        // The state goes back to Toad_Lock so the right side can be checked through OnTouch_test,
        // with Item02 held on an object that rewards Item04.
        State = Toad_Lock;
        Hold("Item02");
        Obj("Item04", "UnlockedToad").OnTouch_test();
        Assert.True(Holds("Item04"));
        Assert.True(Marker("Block_right").activeSelf && Marker("Smoke_turtle_right").activeSelf);
        Assert.Equal(Toad_Unlock, State);

        Click("Piece1");
        Click("Piece3");
        Hold("Item15");
        // The door takes Item15 and Item18 one at a time. Once both are in, the up and down
        // markers show and DoorCheck opens the door.
        Click("Door");
        Hold("Item18");
        Click("Door");
        Assert.True(Marker("Door_up").activeSelf && Marker("Door_down").activeSelf);
        Assert.False(Holds("Item15") || Holds("Item18"));
        Click("DoorCheck");
        Assert.Equal(Door_Open, State);
        Assert.Equal("Door_Active", Anim(Scene.Find("Door").transform));
        // With nothing selected, touching the open door and winning its minigame gives Item13.
        DdInventorySlot.Selected = null;
        Click("Door");
        Game.EndMinigame(true);
        Assert.True(Holds("Item13"));
    }

    [Fact]
    public void Phase1_2TakesTheBoxesTheRedStoneTheMiddleDoorAndTheFinalDoors()
    {
        State = Stage1_2;
        DdDungeonPageObject box = Obj("Item24");
        // In Stage1_2 the box opens the second keypad window, Keypads[1], and hides itself.
        box.Onclick_Phase1_2();
        Assert.True(Keypads[1].gameObject.activeSelf);
        Assert.False(box.gameObject.activeSelf);

        State = Boxright_Unlock;
        // Touching Item28 from the right box in Boxright_Unlock collects it and moves to
        // SignActive_1_2.
        Obj("Item28").Onclick_Phase1_2();
        Assert.True(Holds("Item28"));
        Assert.Equal(SignActive_1_2, State);

        State = BackStage1_2;
        Obj("Item33").Onclick_Phase1_2();
        Assert.Equal(Redstone, State);
        DdDungeonPageObject left = Obj("Item26");
        Hold("Item33");
        // Item33 was collected in BackStage1_2, which moved the state to Redstone. Held on a wrong
        // object it gives the Wrong hint; on the Item26 object it shows the middle door marker and
        // is used up.
        Obj("Item99").Onclick_Phase1_2();
        Assert.Equal(Wrong, TI);
        left.Onclick_Phase1_2();
        Assert.True(Marker("Door_middle").activeSelf);
        Assert.False(Holds("Item33"));

        State = BackStage1_2_2;
        DdDungeonPageObject door50 = Obj("Item50");
        Hold("Item49");
        // The final door Item50 rejects Item49 with a shape hint. It accepts Item48, plays
        // FinalDoor_Active and uses the item up.
        door50.Onclick_Phase1_2();
        Assert.Equal("블록의 모양이 올바르지 않은 것 같아요.", TI);
        Hold("Item48");
        door50.Onclick_Phase1_2();
        Assert.Equal("FinalDoor_Active", Anim(door50));
        Assert.False(Holds("Item48"));

        State = Door1_2_Open;
        DdInventorySlot.Selected = null;
        DdDungeonPageObject sign = Obj("Item34");
        sign.Setting.OpenPageID = 2;
        // In Door1_2_Open the Item34 sign, touched with nothing held, opens page 2, hides itself
        // and moves to Stage1_3.
        sign.Onclick_Phase1_2();
        Assert.Equal(Stage1_3, State);
        Assert.True(Scene.Find("Page2").activeSelf);
        Assert.False(sign.gameObject.activeSelf);
    }

    [Fact]
    public void Phase1_3TakesTheWreathThePuzzlesItemAndTheCrown()
    {
        State = Stage1_3;
        // In Stage1_3 the Item41 object gives Item41 and moves to Stage1_3_myobi.
        Obj("Item41").Onclick_Phase1_3();
        Assert.True(Holds("Item41"));
        Assert.Equal(Stage1_3_myobi, State);
        Hold("Item41");
        Obj("Item99").Onclick_Phase1_3();
        Assert.Equal(Wrong, TI);

        DdInventorySlot.Selected = null;
        DdDungeonPageObject puzzle = Obj("Item36");
        puzzle.Setting.MinigameType = eMinigameType.Minigame5;
        // Starting the puzzle's minigame makes its button non-interactable, and the win gives
        // Item36.
        puzzle.Onclick_Phase1_3();
        Assert.False(puzzle.GetComponent<Button>().interactable);
        Game.EndMinigame(true);
        Assert.True(Holds("Item36"));

        State = Stage1_3_puzzle_clear;
        Obj("Item43").Onclick_Phase1_3();
        Assert.True(Holds("Item43"));
        State = SignActive_1_3;
        DdDungeonPageObject back = Obj("Item46");
        // The Item46 object in SignActive_1_3 plays 1_3Back_Idle and shows the phase 2 final popup
        // marker.
        back.Onclick_Phase1_3();
        Assert.Equal("1_3Back_Idle", Anim(back));
        Assert.True(Marker("Popup_final_phase2").activeSelf);
    }

    [Fact]
    public void Phase2_1CatchesTheFishCutsTheTreeAndColoursTheStones()
    {
        State = Stage2_1;
        // Item53 and Item54, the pair that the combination window turns into Item74, are collected
        // by touch in Stage2_1.
        Obj("Item53").Onclick_Phase2_1();
        Obj("Item54").Onclick_Phase2_1();
        Assert.True(Holds("Item53") && Holds("Item54"));

        State = Stage2_1_Fish;
        DdDungeonPageObject bird = Obj("Item73", active: false);
        DdDungeonPageObject fish = Obj("Item58");
        Hold("Item74");
        Obj("Item99").Onclick_Phase2_1();
        Assert.Equal(Wrong, TI);
        // Item74 used on the fish hides it and reveals the bird. A later empty-handed touch
        // collects the bird as Item73 and moves to Stage2_1_Bird.
        fish.Onclick_Phase2_1();
        Assert.True(bird.gameObject.activeSelf);
        Assert.False(fish.gameObject.activeSelf);
        Assert.False(Holds("Item74"));
        DdInventorySlot.Selected = null;
        bird.Onclick_Phase2_1();
        Assert.Equal(Stage2_1_Bird, State);
        Assert.True(Holds("Item73"));

        State = Stage2_1_Tree;
        DdDungeonPageObject sign = Obj("Item78", active: false);
        DdDungeonPageObject tree = Obj("Item77");
        Hold("Item76");
        // The tree takes five hits with Item76. After four, page 1 plays 2_1Tree_Active but the
        // sign stays hidden; the fifth hit reveals the sign and uses up Item76.
        for (int hit = 0; hit < 4; hit++)
            tree.Onclick_Phase2_1();
        Assert.Equal("2_1Tree_Active", Anim(Dino.Page1.transform));
        Assert.False(sign.gameObject.activeSelf);
        tree.Onclick_Phase2_1();
        Assert.True(sign.gameObject.activeSelf);
        Assert.False(Holds("Item76"));
        DdInventorySlot.Selected = null;
        // Touched with nothing held and OpenPageID 1, the sign shows the phase 3 final popup
        // marker.
        sign.Setting.OpenPageID = 1;
        sign.Onclick_Phase2_1();
        Assert.True(Marker("Popup_final_phase3").activeSelf);

        DdDungeonPageObject stone = Obj("Item60");
        // The stone colours the animators in its Reds array. With Item71 held, the single red one
        // plays 2_1Stone_Red and Item71 is used up.
        stone.Setting.Reds = new[] { Scene.Add<Animator>(Dino.Markers, "Red").gameObject };
        Hold("Item71");
        stone.Onclick_Phase2_1();
        Assert.Equal("2_1Stone_Red", Anim(stone.Setting.Reds[0].transform));
        Assert.False(Holds("Item71"));
    }

    [Fact]
    public void Phase5FeedsTheMonkeyChopsTheTreeAndSetsTheJewels()
    {
        State = Stage5;
        Obj("Item62").OnClick_Phase5();
        DdDungeonPageObject banana = Obj("Item85", active: false);
        DdDungeonPageObject palm = Obj("Item84");
        Hold("Item62");
        // Item62 on the palm hides it and reveals the banana. An empty-handed touch on the banana
        // then moves to Stage5_Monkey.
        palm.OnClick_Phase5();
        Assert.False(palm.gameObject.activeSelf);
        Assert.True(banana.gameObject.activeSelf);
        Assert.False(Holds("Item62"));
        DdInventorySlot.Selected = null;
        banana.OnClick_Phase5();
        Assert.Equal(Stage5_Monkey, State);

        Hold("Item85");
        // Holding Item85 on the Item66 object trades it for Item66 and moves to Stage5_QuizTime.
        Obj("Item66").OnClick_Phase5();
        Assert.Equal(Stage5_QuizTime, State);
        Assert.True(Holds("Item66"));
        Assert.False(Holds("Item85"));

        State = Stage5_HitTree;
        DdDungeonPageObject key = Obj("Item82", active: false);
        DdDungeonPageObject tree = Obj("Item83");
        Hold("Item65");
        // Five hits with Item65 reveal the key, move to Stage5_Key and use up Item65.
        for (int hit = 0; hit < 5; hit++)
            tree.OnClick_Phase5();
        Assert.True(key.gameObject.activeSelf);
        Assert.Equal(Stage5_Key, State);
        Assert.False(Holds("Item65"));

        DdDungeonPageObject stone = Obj("Item64");
        Hold("Item66");
        // Item66 set on the Item64 stone makes the yellow jewel marker play Stage5Stone_Y.
        stone.OnClick_Phase5();
        Assert.Equal("Stage5Stone_Y", Anim(Marker("Jewel_Y").transform));
        Assert.False(Holds("Item66"));
    }

    [Fact]
    public void Phase6OpensTheBoxesPlacesTheJewelAndFindsTheWayHome()
    {
        State = Stage6;
        // In Stage6 the Item90 box opens the fourteenth keypad window, Keypads[13], and the Item94
        // object moves to Stage6_Key.
        Obj("Item90").OnClick_Phase6();
        Assert.True(Keypads[13].gameObject.activeSelf);
        Obj("Item94").OnClick_Phase6();
        Assert.Equal(Stage6_Key, State);
        Hold("Item94");
        Obj("Item99").OnClick_Phase6();
        Assert.Equal(Wrong, TI);

        State = Stage6_Jewel;
        DdDungeonPageObject myobi = Obj("Item68", active: false);
        DdDungeonPageObject statue = Obj("Item69");
        Hold("Item95");
        // Item95 on the statue hides it and reveals the Item68 object. An empty-handed touch
        // collects that object and moves to Stage6_Sab.
        statue.OnClick_Phase6();
        Assert.True(myobi.gameObject.activeSelf);
        Assert.False(statue.gameObject.activeSelf);
        DdInventorySlot.Selected = null;
        myobi.OnClick_Phase6();
        Assert.Equal(Stage6_Sab, State);

        DdDungeonPageObject sand = Obj("Item70", active: false);
        DdDungeonPageObject door = Obj("Item67");
        door.Setting.MinigameType = eMinigameType.Minigame7;
        Hold("Item68");
        // Item68 on the Item67 door reveals the sand object and starts Minigame7. Touching the
        // sand then shows the phase 6 final popup marker.
        door.OnClick_Phase6();
        Assert.True(sand.gameObject.activeSelf);
        Assert.True(Game.Setting.Minigames[7].activeSelf);
        Assert.False(Holds("Item68"));
        DdInventorySlot.Selected = null;
        sand.OnClick_Phase6();
        Assert.True(Marker("Popup_final_phase6").activeSelf);
    }

    [Fact]
    public void PageChangersStartTheirMinigameAndOpenTheWayOn()
    {
        DdDungeonPageObject way = Obj("Item19", active: false);
        DdDungeonPageObject door = Obj("Item13");
        door.Setting.MinigameType = eMinigameType.Minigame2;
        // GoPage2 starts the door's minigame and makes the still inactive Item19 object play
        // Cursor_Active; the win gives Item13.
        door.GoPage2();
        Assert.True(Game.Setting.Minigames[2].activeSelf);
        Assert.Equal("Cursor_Active", Anim(way));
        Game.EndMinigame(true);
        Assert.True(Holds("Item13"));

        DdDungeonPageObject exit = Obj("Item34", active: false), exit2 = Obj("Item34", "Exit2", false);
        DdDungeonPageObject stone = Obj("Item26");
        stone.Setting.MinigameType = eMinigameType.Minigame4;
        // GoPage3 starts Minigame4 and activates both Item34 objects, not just the first one
        // found.
        stone.GoPage3();
        Assert.True(Game.Setting.Minigames[4].activeSelf && exit.gameObject.activeSelf && exit2.gameObject.activeSelf);

        way.gameObject.SetActive(false);
        DdDungeonPageObject top = Obj("Item64");
        top.Setting.MinigameType = eMinigameType.Minigame6;
        // GoPage6 and GoHome each start their minigame and activate the Item19 and Item34 objects
        // respectively.
        top.GoPage6();
        Assert.True(Game.Setting.Minigames[6].activeSelf && way.gameObject.activeSelf);

        exit.gameObject.SetActive(false);
        DdDungeonPageObject home = Obj("Item67");
        home.Setting.MinigameType = eMinigameType.Minigame7;
        home.GoHome();
        Assert.True(Game.Setting.Minigames[7].activeSelf && exit.gameObject.activeSelf);

        DdDungeonPageObject wreathStone = Dino.PageObject(Scene.Find("Page2"), "Item26", "Item26");
        DdDungeonPageObject finalDoor = Dino.PageObject(Scene.Find("Page2"), "Item50", "Item50");
        finalDoor.gameObject.SetActive(false);
        DdDungeonPageObject back = Obj("Item99");
        back.Setting.OpenPageID = 2;
        // GoStage3 opens page OpenPageID and, on page 2, hides the Item26 object and shows the
        // Item50 door. It also sets BackStage1_2_2.
        back.GoStage3();
        Assert.True(Scene.Find("Page2").activeSelf);
        Assert.False(wreathStone.gameObject.activeSelf);
        Assert.True(finalDoor.gameObject.activeSelf);
        Assert.Equal(BackStage1_2_2, State);

        back.Setting.OpenPageID = 1;
        back.Onclick_Phase2();
        Assert.True(Dino.Page1.activeSelf);
        Assert.False(Scene.Find("Page2").activeSelf);
        RunUntil(() => NetworkManager.isLogin);
        DdScene_Lobby.instance.PopupStageSelect.SetActive(false);
        // Once NetworkManager has logged in, OnClick_Final(2) leaves the lobby's stage-select
        // popup closed, while OnClick_Final(1) opens it.
        back.OnClick_Final(2);
        Assert.False(DdScene_Lobby.instance.PopupStageSelect.activeSelf);
        back.OnClick_Final(1);
        Assert.True(DdScene_Lobby.instance.PopupStageSelect.activeSelf);
    }

    [Fact]
    public void DoorChecksActOnlyWhenAllTheirPartsAreDone()
    {
        DdDungeonPageObject door50 = Obj("Item50"), door51 = Obj("Item51");
        // The phase 4 final popup shows only after GoFinal has run on both Item50 and Item51.
        door50.GoFinal();
        Assert.False(Marker("Popup_final_phase4").activeSelf);
        door51.GoFinal();
        Assert.True(Marker("Popup_final_phase4").activeSelf);

        DdDungeonPageObject door = Obj("Item13");
        Marker("Door_up").SetActive(true);
        // With only Door_up shown, DoorState plays nothing, so the animator's state is still null.
        // Once Door_down shows as well, it plays Door_Active.
        door.DoorState();
        Assert.Null(Anim(door));
        Marker("Door_down").SetActive(true);
        door.DoorState();
        Assert.Equal("Door_Active", Anim(door));

        DdDungeonPageObject middle = Obj("Item26");
        var middleCheck = Scene.Add<TopStateCheck>(middle.gameObject, "Check");
        // DoorState2 acts only once the Door_middle marker shows. Then the Item26 object plays
        // 1_2Door_Active and the state becomes Door1_2_Open.
        middleCheck.DoorState2();
        Assert.NotEqual(Door1_2_Open, State);
        Marker("Door_middle").SetActive(true);
        middleCheck.DoorState2();
        Assert.Equal("1_2Door_Active", Anim(middle));
        Assert.Equal(Door1_2_Open, State);

        DdDungeonPageObject knife = Obj("Item75", active: false);
        DdDungeonPageObject stones = Obj("Item60");
        // Reds, Blues and Yellows share one animator, so a single assertion covers the closing
        // animation of all three colours.
        stones.Setting.Reds = stones.Setting.Blues = stones.Setting.Yellows = new[] { Scene.Add<Animator>(Dino.Markers, "Stone").gameObject };
        var check = Scene.Add<TopStateCheck>(stones.gameObject, "Check");
        check.RedCheck = Scene.Add(check.gameObject, "Red");
        check.BlueCheck = Scene.Add(check.gameObject, "Blue");
        check.YellowCheck = Scene.Add(check.gameObject, "Yellow");
        check.Smoke = Scene.Add(check.gameObject, "Smoke", false);
        check.RedClose();
        check.BlueClose();
        // Statecheck does nothing until all three colours are closed. Then it reveals the Item75
        // object, shows the smoke, closes the stones and moves to Stage2_1_Knife.
        check.Statecheck();
        Assert.False(knife.gameObject.activeSelf);
        check.YellowClose();
        check.Statecheck();
        Assert.True(knife.gameObject.activeSelf && check.Smoke.activeSelf);
        Assert.Equal("2_1Stone_Closing", Anim(stones.Setting.Reds[0].transform));
        Assert.Equal(Stage2_1_Knife, State);

        DdDungeonPageObject way = Obj("Item19", active: false);
        DdDungeonPageObject top = Obj("Item64");
        var topCheck = Scene.Add<TopStateCheck>(top.gameObject, "Check");
        topCheck.Y_Check = Scene.Add(topCheck.gameObject, "Y");
        topCheck.B_Check = Scene.Add(topCheck.gameObject, "B");
        topCheck.G_Check = Scene.Add(topCheck.gameObject, "G");
        topCheck.Y_Close();
        topCheck.B_Close();
        // TopCheck likewise waits for Y, B and G. Then it reveals the Item19 object and the green
        // jewel marker plays Stage5Stone_Closing.
        topCheck.TopCheck();
        Assert.False(way.gameObject.activeSelf);
        topCheck.G_Close();
        topCheck.TopCheck();
        Assert.True(way.gameObject.activeSelf);
        Assert.Equal("Stage5Stone_Closing", Anim(Marker("Jewel_G").transform));
    }
}
