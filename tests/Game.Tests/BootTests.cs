/*
 * Boots a fresh game to the main menu, then checks the active scene, the UI pool, the open menu, a
 * saved flag and the SDK interface.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void Boot_loads_UIScene_finds_the_pools_and_opens_the_main_menu()
    {
        // Boot fails here unless the run reaches the main menu.
        Boot();
        Assert.Equal("UIScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(Data.self.uiPool);
        Assert.True(PanelMainMenu.bePanelActive());
        Assert.Equal("1", PlayerPrefs.GetString("beShowAnimation"));
        Assert.IsType<DefaultSDKInfImpl>(LAldenia.Instance.sdkInf);
    }
}
