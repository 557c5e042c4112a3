/*
 * Drives a solitaire scene with simulated drags, clicks and frame advances, then checks each
 * card's parent and its drag and drop settings. The constructor activates the scene and advances
 * one frame before each test. Under returns a card's parent name, which the assertions read as the
 * pile or card it lies on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SolitaireTests : SceneTest
{
    private readonly SolitaireController table = Scenes.Solitaire();

    public SolitaireTests()
    {
        Scene.Activate();
        Frames(1);
    }

    private static GameObject Card(string name) => Scene.Find(name);

    private static string Under(string card) => Card(card).transform.parent.name;

    [Fact]
    public void ACardDroppedOnAFittingCardMovesTurnsUpTheUncoveredCardAndTakesTheOtherColourOneLower()
    {
        // The accepted tags are emptied first, so the list checked below must have been rebuilt by
        // the move.
        Card("hearts-6").GetComponent<DDVessel>().dropInEnabledTags.Clear();
        Program.Drag(Card("hearts-6"), Card("spades-7"));
        Assert.Equal("spades-7", Under("hearts-6"));
        // An identity rotation is how these tests recognise a face-up card.
        Assert.Equal(Quaternion.Euler(0, 0, 0), Card("clubs-2").transform.rotation);
        Assert.True(Card("clubs-2").GetComponent<DDUnit>().canDrag);
        Assert.Equal(new[] { "spades-5", "clubs-5" }, Card("hearts-6").GetComponent<DDVessel>().dropInEnabledTags);
        Assert.Equal(40, Card("hearts-6").GetComponent<GridLayoutGroup>().padding.top);

        // clubs-1 is not among the tags hearts-6 accepts, so the drop is refused and it stays in
        // Pile5.
        Program.Drag(Card("clubs-1"), Card("hearts-6"));
        Assert.Equal("Pile5", Under("clubs-1"));
    }

    [Fact]
    public void AFoundationTakesTheSameSuitOneHigherAndEmptiedPilesAndWasteRefill()
    {
        Program.Drag(Card("hearts-1"), Card("hearts"));
        Assert.Equal("hearts", Under("hearts-1"));
        Assert.Equal(new[] { "hearts-2" }, Card("hearts-1").GetComponent<DDVessel>().dropInEnabledTags);
        Assert.Equal(new Vector2(0, -160), Card("hearts-1").GetComponent<GridLayoutGroup>().spacing);

        Program.Drag(Card("diamonds-13"), Card("Pile3"));
        Assert.Equal("Pile3", Under("diamonds-13"));

        Program.Drag(Card("hearts-2"), Card("hearts-1"));
        Assert.Equal("hearts-1", Under("hearts-2"));
        Assert.Equal("Waste", Under("spades-2"));
        Assert.True(Card("spades-2").GetComponent<DDUnit>().canDrag);
        Assert.Equal(new[] { "hearts-3" }, Card("hearts-2").GetComponent<DDVessel>().dropInEnabledTags);
    }

    [Fact]
    public void ADoubleClickWithinFourTenthsOfASecondSendsACardToItsFoundation()
    {
        // Sixty-four frames between the first two clicks is too long a gap, so spades-1 stays put;
        // the third click, ten frames later, counts as a double click.
        Frames(64);
        Program.Click(Card("spades-1"));
        Frames(64);
        Program.Click(Card("spades-1"));
        Assert.Equal("Pile6", Under("spades-1"));
        Frames(10);
        Program.Click(Card("spades-1"));
        Assert.Equal("spades", Under("spades-1"));
        Assert.True(Card("hearts-3").GetComponent<DDUnit>().canDrag);
        // No selected unit may be left marked as dragged after the automatic move.
        Assert.Empty(table.GetComponent<DDCanvas>().SelectedUnits.FindAll(u => u.IsBeingDragged));
    }
}
