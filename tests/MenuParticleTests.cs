/*
 * Exercises the menu scene and the touch-particle scene through button clicks and direct calls.
 * The menu test checks which single menu object is active after each step, and the particle test
 * checks how many particles each effect has emitted and where.
 */
using System.Linq;
using UnityEngine;
using WoodenGUI;
using Xunit;
using Zensator.Galmeno;

public class MenuParticleTests : SceneTest
{
    [Fact]
    public void TheMainMenuOpensFirstAndEachBackButtonReturnsToTheMenuBefore()
    {
        UIManager ui = Scenes.Menus();
        Scene.Activate();
        Frames(1);
        // Single makes the test fail whenever no menu, or more than one, is active at the same
        // moment.
        string Showing() => ui.SceneMenus.Single(m => m.gameObject.activeSelf).name;
        Assert.Equal("MainMenu", Showing());
        foreach (string back in new[] { "LevelMenu/Back", "CompleteMenu/Back", "ConfirmationMenu/Cancel", "ConfirmationMenu/No", "ConfirmationMenu/Yes" })
        {
            string menu = back.Split('/')[0];
            // The opening button name comes from the menu name: "LevelMenu" becomes "Level" plus
            // "Button", giving "LevelButton". The three confirmation entries each reopen
            // "ConfirmationMenu".
            Click(menu.Replace("Menu", "") + "Button");
            Frames(1);
            Assert.Equal(menu, Showing());
            Click(back);
            // No frame runs between the back click and this check, so the return to the main menu
            // must be visible immediately.
            Assert.Equal("MainMenu", Showing());
        }

        ui.Open(Menu.Menus.Level);
        ui.Open(Menu.Menus.Complete);
        // Two Open calls are unwound one at a time. GoBack from Complete lands on Level, and the
        // next two calls end on MainMenu.
        ui.GoBack();
        Assert.Equal("LevelMenu", Showing());
        ui.GoBack();
        ui.GoBack();
        Assert.Equal("MainMenu", Showing());
    }

    [Fact]
    public void TouchParticleShowsOnlyTheChosenEffectAndEmitsItsCountAtTheTouch()
    {
        JTouchParticle touch = Scenes.Particles();
        Scene.Activate();
        ParticleSystem Effect(string name) => touch.transform.Find(name).GetComponent<ParticleSystem>();
        touch.PlayTouchParticle(new Vector3(1, 2, 0));
        // The true argument includes inactive children, so no effect, hidden or not, may emit
        // before one is chosen.
        Assert.All(touch.GetComponentsInChildren<ParticleSystem>(true), p => Assert.Equal(0, p.emitted));

        Click("Buttons/Star6");
        touch.PlayTouchParticle(new Vector3(3, 4, 0));
        Assert.Equal(15, Effect("Star6").emitted);
        Assert.Equal(new Vector3(3, 4, 0), Effect("Star6").transform.position);
        Click("Buttons/Sakura");
        touch.PlayTouchParticle(new Vector3(5, 6, 0));
        Assert.Equal(new[] { "Sakura" }, touch.GetComponentsInChildren<ParticleSystem>().Select(p => p.name));
        Assert.Equal(50, Effect("Sakura").emitted);
        // Switching to Sakura leaves Star6's earlier count of 15 unchanged.
        Assert.Equal(15, Effect("Star6").emitted);

        Click("Buttons/Off");
        Assert.Empty(touch.GetComponentsInChildren<ParticleSystem>());
    }
}
