/*
 * Checks two start-up behaviours: the loading menu's percentage text must read half after 96
 * frames and full after 196, and the NetworkManager singleton must keep the first of two instances
 * and destroy the second copy's object.
 */
using TMPro;
using UnityEngine;
using WoodenGUI;
using Xunit;

public class BuildTests : SceneTest
{
    [Fact]
    public void LoadingMenuCountsToAHundredPercentInThreeSecondsOfFrames()
    {
        GameObject root = Scene.Root("Loading");
        var menu = Scene.Add<LoadingMenu>(root, "LoadingMenu");
        menu.PercentageText = Scene.Add<TMP_Text>(root, "Percentage");
        Scene.Activate();
        Frames(96);
        Assert.Equal("50.0%", menu.PercentageText.text);
        Frames(100);
        Assert.Equal("100.0%", menu.PercentageText.text);
    }

    [Fact]
    public void SingletonKeepsTheFirstInstanceAndDestroysASecondCopysObject()
    {
        GameObject root = Scene.Root("Managers");
        var first = Scene.Add<NetworkManager>(root, "First");
        var second = Scene.Add<NetworkManager>(root, "Second");
        Scene.Activate();
        Frames(1);
        Assert.Same(first, NetworkManager.Instance);
        // The destroyed copy compares equal to null, as a destroyed Unity object does, while the
        // C# reference still lets its gameObject be read. Assert.True(first) uses the object's
        // implicit bool conversion for a live object.
        Assert.True(second == null && second.gameObject == null);
        Assert.True(first);
    }
}
