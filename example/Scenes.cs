/*
 * Builds the solitaire, menus and particles scenes, each under its own inactive root. Solitaire
 * piles and cards are DDVessels listing the tags they accept. A foundation takes only its suit's
 * ace, and a card takes the other colour one lower. Once all cards exist, every ManageCardDrops
 * gets the controller and canvas. Menus gets each menu's Type from its object name, and the main
 * menu gets a button for each other menu; Particles adds one effect and one button per effect
 * type.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WoodenGUI;
using Zensator.Galmeno;

/// <summary>
/// Host example: the solitaire, menus and particles scenes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A few cards on the seven piles, the waste and the four foundations. A card's tag is its name;
    /// a face-down card lies turned over and can't be dragged.
    /// </summary>
    public static SolitaireController Solitaire()
    {
        GameObject root = Scene.Root("Solitaire");
        var canvas = root.AddComponent<DDCanvas>();
        var controller = root.AddComponent<SolitaireController>();
        GameObject table = Scene.Add(root, "Table");
        // Seven table piles, Pile1 to Pile7, under Table; isSuit is false for them.
        controller.tableDecks = Enumerable.Range(1, 7).Select(n => Pile(table, "Pile" + n, false)).ToArray();
        controller.unfoldedDeck = Scene.Add(root, "Waste");
        controller.unfoldedDeckHidden = Scene.Add(root, "WasteHidden");
        controller.suits = Scene.Add(root, "Suits").transform;
        foreach (string suit in new[] { "hearts", "diamonds", "spades", "clubs" })
            Pile(controller.suits.gameObject, suit, true).GetComponent<DDVessel>().dropInEnabledTags.Add(suit + "-1");

        // Both of this pile's cards are direct children of the pile: face-down clubs-2 first,
        // face-up hearts-6 second.
        Card(controller.tableDecks[0], "clubs-2", false);
        Card(controller.tableDecks[0], "hearts-6", true);
        Card(controller.tableDecks[1], "spades-7", true);
        Card(controller.tableDecks[2], "hearts-1", true);
        Card(controller.tableDecks[3], "diamonds-13", true);
        Card(controller.tableDecks[4], "clubs-1", true);
        Card(controller.tableDecks[5], "hearts-3", false);
        Card(controller.tableDecks[5], "spades-1", true);
        Card(controller.tableDecks[6], "diamonds-1", true);
        Card(controller.unfoldedDeck, "hearts-2", true);
        Card(controller.unfoldedDeckHidden, "spades-2", false);
        // This runs after every pile and card exists and includes inactive objects, so the cards'
        // own ManageCardDrops are wired too.
        foreach (ManageCardDrops drops in root.GetComponentsInChildren<ManageCardDrops>(true))
        {
            drops.solitaireController = controller;
            drops.DDcanvas = canvas;
        }
        return controller;

        GameObject Pile(GameObject parent, string name, bool isSuit)
        {
            GameObject pile = Scene.Add(parent, name);
            pile.AddComponent<DDVessel>();
            pile.AddComponent<ManageCardDrops>().isSuit = isSuit;
            return pile;
        }
    }

    /// <summary>
    /// A card that takes the other colour one lower, as a table card does.
    /// </summary>
    public static DDUnit Card(GameObject pile, string tag, bool faceUp)
    {
        GameObject card = Scene.Add(pile, tag);
        // The card string is both the object's name and its tag, which DDVessel compares with its
        // accepted tags.
        card.tag = tag;
        // A face-down card is turned 180 degrees on y, which Program.Show reports as face down;
        // face-down cards can be neither dragged nor selected.
        card.transform.rotation = Quaternion.Euler(0, faceUp ? 0 : 180, 0);
        var unit = card.AddComponent<DDUnit>();
        unit.canDrag = unit.canSelect = faceUp;
        string[] parts = tag.Split('-');
        // For example, "hearts-6" gives lower 5 and accepts "spades-5" and "clubs-5". An ace gives
        // 0, so it accepts only "-0" tags. A tag without '-' or a number throws here.
        int lower = int.Parse(parts[1]) - 1;
        string[] otherColour = parts[0] == "hearts" || parts[0] == "diamonds" ? new[] { "spades", "clubs" } : new[] { "hearts", "diamonds" };
        card.AddComponent<DDVessel>().dropInEnabledTags.AddRange(otherColour.Select(suit => suit + "-" + lower));
        card.AddComponent<ManageCardDrops>();
        card.AddComponent<GridLayoutGroup>();
        return unit;
    }

    /// <summary>
    /// GameManager, UIManager and the WoodenGUI menus; the main menu's buttons open the others.
    /// </summary>
    public static UIManager Menus()
    {
        GameObject root = Scene.Root("Menus");
        root.AddComponent<GameManager>();
        var ui = root.AddComponent<UIManager>();
        // Every menu starts hidden.
        var main = Scene.Add<Menu>(root, "MainMenu", false);
        var level = Scene.Add<LevelMenu>(root, "LevelMenu", false);
        level.BackButton = Scene.Add<Button>(level.gameObject, "Back");
        var complete = Scene.Add<CompleteMenu>(root, "CompleteMenu", false);
        complete.BackButton = Scene.Add<Button>(complete.gameObject, "Back");
        var confirmation = Scene.Add<ConfirmationMenu>(root, "ConfirmationMenu", false);
        confirmation.CancelButton = Scene.Add<Button>(confirmation.gameObject, "Cancel");
        confirmation.NoButton = Scene.Add<Button>(confirmation.gameObject, "No");
        confirmation.YesButton = Scene.Add<Button>(confirmation.gameObject, "Yes");
        var loading = Scene.Add<LoadingMenu>(root, "LoadingMenu", false);
        loading.PercentageText = Scene.Add<TMP_Text>(loading.gameObject, "Percentage");
        ui.SceneMenus = new Menu[] { main, level, complete, confirmation, loading };
        foreach (Menu menu in ui.SceneMenus)
        {
            // The type comes from the name with "Menu" removed: "LevelMenu" becomes Level, and
            // "MainMenu" becomes Main. A name with no matching value throws.
            menu.Type = Enum.Parse<Menu.Menus>(menu.name.Replace("Menu", ""));
            if (menu != main)
                Scene.Button(main.gameObject, menu.Type + "Button", () => ui.Open(menu.Type));
        }
        return ui;
    }

    /// <summary>
    /// A JTouchParticle with one effect for each type, in the type's order, and a button for each
    /// (and one that turns them off).
    /// </summary>
    public static JTouchParticle Particles()
    {
        GameObject root = Scene.Root("Particles");
        var touch = Scene.Add<JTouchParticle>(root, "TouchParticle");
        GameObject buttons = Scene.Add(root, "Buttons");
        // Every type except the last one Enum.GetValues returns gets a hidden ParticleSystem child
        // and a button named after it; these children follow the enum's order. The separate Off
        // button calls OffParticle.
        foreach (JTouchParticle.eTouchParticle type in Enum.GetValues<JTouchParticle.eTouchParticle>().SkipLast(1))
        {
            Scene.Add<ParticleSystem>(touch.gameObject, type.ToString(), false);
            Scene.Button(buttons, type.ToString(), () => touch.ChangeParticle(type));
        }
        Scene.Button(buttons, "Off", touch.OffParticle);
        return touch;
    }
}
