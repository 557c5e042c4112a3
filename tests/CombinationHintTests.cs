/*
 * Tests the combination window and the hint button. Open puts the given items in the inventory and
 * clicks the combination button; item slots then show each item's sprite and name, while empty
 * slots are transparent and cannot be ticked. Checks tick toggles by slot index, then read the
 * fail text or the success popup. A right pair in its state becomes a tool, uses up both parts and
 * moves the combination state on. The hint test reads which slot, marker or animator the hint
 * lights for a given state.
 */
using LeTai.TrueShadow;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zensator.DinoDungeonExplorer;
using static Zensator.DinoDungeonExplorer.eCombinationState;

public class CombinationHintTests : DungeonTest
{
    private GameObject[] Slots => Dino.Combination.ItemSlot;

    private string Label(int i) => Slots[i].transform.Find("Label").GetComponent<Text>().text;

    private Image Background(int i) => Slots[i].transform.Find("Background").GetComponent<Image>();

    private void Open(params string[] items)
    {
        foreach (string item in items)
            Game.Setting.Inventory.AddItem(item);
        Click("CombinationButton");
    }

    [Fact]
    public void OpeningListsTheItemsAndTheTitleForTheState()
    {
        State = Stage2_1;
        Open("Item53", "Item54");
        Assert.Equal("Item53", Background(0).sprite.name);
        Assert.Equal(1f, Background(0).color.a);
        Assert.Equal("낚싯대", Label(0));
        Assert.Equal("미끼", Label(1));
        Assert.True(Slots[1].GetComponent<Toggle>().interactable);
        // The third slot has no item, so its background is transparent, its label is empty and its
        // toggle cannot be ticked.
        Assert.Equal(0f, Background(2).color.a);
        Assert.Equal("", Label(2));
        Assert.False(Slots[2].GetComponent<Toggle>().interactable);
        // The title names the tool that this state's pair makes, the same name the success text
        // gives for Item74.
        Assert.Equal("만들아이템 : 미끼를 걸어둔 낚싯대", Dino.Combination.Title.text);
    }

    [Fact]
    public void CheckFailsOnFewerOrMoreThanTwoItemsAndOnPartsThatDoNotFitTogether()
    {
        Open("Item10", "Item11", "Item43");
        // Ticks exactly the listed slot indexes, hides the fail popup and runs the check. It
        // returns the fail text if the popup came back, else null.
        string Check(params int[] ticked)
        {
            for (int i = 0; i < Slots.Length; i++)
                Slots[i].GetComponent<Toggle>().isOn = System.Array.IndexOf(ticked, i) >= 0;
            Dino.Combination.Fail.SetActive(false);
            Dino.Combination.OnClick_CombinationCheck();
            return Dino.Combination.Fail.activeSelf ? Dino.Combination.Fail_text.text : null;
        }
        Assert.Equal("선택한 아이템 갯수가 적습니다.", Check(0));
        Assert.Equal("선택한 아이템 갯수가 너무 많습니다.", Check(0, 1, 2));
        // Slots fill in the order the items were added, so (0, 2) and (1, 2) pair Item10 or Item11
        // with Item43, which belongs to another recipe.
        Assert.Equal("선택한 아이템이 올바르지 않습니다.", Check(0, 2));
        Assert.Equal("선택한 아이템이 올바르지 않습니다.", Check(1, 2));
        // A failed check leaves every item in the inventory.
        Assert.True(Holds("Item10") && Holds("Item43"));
    }

    [Theory]
    [InlineData("Item10", "Item11", Stage1_1, "잠자리채 획득!", "Item14", Dragonfly_UnLock)]
    [InlineData("Item43", "Item44", Stage1_3_puzzle_clear, "진주박힌 왕관 획득!", "Item45", SignActive_1_3)]
    [InlineData("Item53", "Item54", Stage2_1, "미끼를 걸어둔 낚싯대 획득!", "Item74", Stage2_1_Fish)]
    [InlineData("Item59", "Item75", Stage2_1_Knife, "정글칼 획득!", "Item76", Stage2_1_Tree)]
    [InlineData("Item86", "Item87", Stage5_QuizTime, "도끼 획득!", "Item65", Stage5_HitTree)]
    public void EachPairCombinesIntoItsToolAndMovesTheStateOn(string part1, string part2, eCombinationState state, string success, string tool, eCombinationState next)
    {
        // Page 3 gets an inactive Back object rewarding Item46, so the test can see that only the
        // Stage1_3_puzzle_clear pair switches it on.
        GameObject page3 = Scene.Add<DdDungeonPage>(Dino.Page1.transform.parent.gameObject, "Page3", false).gameObject;
        DdDungeonPageObject back = Dino.PageObject(page3, "Back", "Item46");
        back.gameObject.SetActive(false);
        State = state;
        Open(part1, part2);
        Slots[0].GetComponent<Toggle>().isOn = Slots[1].GetComponent<Toggle>().isOn = true;
        // For example, Item10 and Item11 in Stage1_1 show the net's success text; OK then gives
        // Item14, removes both parts and moves to Dragonfly_UnLock.
        Dino.Combination.OnClick_CombinationCheck();
        Assert.True(Dino.Combination.Success.activeSelf);
        Assert.False(Dino.Combination.gameObject.activeSelf);
        Assert.Equal(success, Dino.Combination.Success_text.text);
        Click("Success/OK");
        Assert.True(Holds(tool));
        Assert.False(Holds(part1) || Holds(part2));
        Assert.Equal(next, State);
        Assert.Equal(state == Stage1_3_puzzle_clear, back.gameObject.activeSelf);
    }

    [Fact]
    public void TheHintHighlightsTheHeldItemAndShowsWhereToUseIt()
    {
        State = Dragonfly_UnLock;
        // Without Item14 in the inventory the hint does not show the spider marker.
        Click("Hint");
        Assert.False(Marker("Hint_Spider").activeSelf);
        Game.Setting.Inventory.AddItem("Item14");
        Click("Hint");
        DdInventorySlot slot = Slot("Item14");
        Assert.True(slot.GetComponent<TrueShadow>().enabled);
        Assert.True(slot.transform.Find("Target").gameObject.activeSelf);
        Assert.Equal("Cursor_Active", Anim(slot.transform.Find("Target")));
        Assert.True(Marker("Hint_Spider").activeSelf);

        State = SignActive_1_2;
        // In SignActive_1_2 the hint lights a page object instead: the Item29 sign on page 2 plays
        // Sign_Active once Item28 is held.
        DdDungeonPageObject sign = Dino.PageObject(Scene.Find("Page2"), "Sign", "Item29");
        Game.Setting.Inventory.AddItem("Item28");
        Click("Hint");
        Assert.Equal("Sign_Active", Anim(sign));

        foreach ((eCombinationState state, string item) in new[] { (BackStage1_2_2_RightStone, "Item47"), (Stage2_1_Fish, "Item74"), (Stage2_1_Tree, "Item76") })
        {
            State = state;
            Game.Setting.Inventory.AddItem(item);
            Click("Hint");
            Assert.True(Slot(item).transform.Find("Target").gameObject.activeSelf);
            Assert.Equal("Cursor_Active", Anim(Slot(item).transform.Find("Target")));
        }
    }
}
