using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void GarageStartsOnTheMenu()
    {
        Play.Start();
        Assert.True(PanelBase<MenuView>.Instance.UIGameObject.activeInHierarchy);
        Assert.Contains("buttons: btnStart btnQuit btnMore", Play.Do("show"));
        Assert.Null(Engine.LastException);
    }
}
