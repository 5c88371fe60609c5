/*
 * A first launch must open on the menu; after a second, show must list its three buttons and a
 * frame-time line such as 16.7ms 60.00FPS.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void GarageStartsOnTheMenu()
    {
        Play.Start();
        Assert.True(PanelBase<MenuView>.Instance.UIGameObject.activeInHierarchy);
        string shown = Play.Do("wait 1", "show");
        Assert.Contains("buttons: btnStart btnQuit btnMore", shown);
        Assert.Matches(@"\nFPS Display: \d+\.\dms \d+\.\d\dFPS\n", shown);
        Assert.Null(Engine.LastException);
    }
}
