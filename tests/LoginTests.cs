// The login screen's language list and "enter client", which opens the HUD.
using System.IO;
using UnityEngine;
using Xunit;

public class LoginTests
{
    private static string Label(string path)
    {
        // Reads the UILabel text of the object at this scene path.
        return EngineHost.FindPath(path).GetComponent<UILabel>().text;
    }

    private static void Start()
    {
        // Reset clears earlier state. Each scene maps to its prefabs, and one frame lets the
        // loaded objects start.
        EngineHost.Reset();
        EngineHost.Scenes["Login"] = new[] { "UI/Login" };
        EngineHost.Scenes["ClientUI"] = new[] { "UI/ClientUI" };
        EngineHost.LoadScene("Login");
        EngineHost.RunFrame(1f / 60);
    }

    [Fact]
    public void LanguageListSwitchesTheLabelsAndSavesTheChoice()
    {
        // This is the language file the choice is saved to. Its index attribute records the entry
        // picked.
        string saved = Path.Combine(Application.streamingAssetsPath, LanguageManager.LanguageXml);
        Start();
        UIPopupList list = EngineHost.FindPath("Login/LoginPanel/Language").GetComponent<UIPopupList>();
        try
        {
            list.Set("English");
            Assert.Equal("Enter Client", Label("Login/LoginPanel/BtnLoginClient/Label"));
            // English is saved as index 2, and Japanese below as index 3.
            Assert.Contains("index=\"2\"", File.ReadAllText(saved));

            list.Set("日本語");
            Assert.NotEqual("Enter Client", Label("Login/LoginPanel/BtnLoginClient/Label"));
            Assert.Contains("index=\"3\"", File.ReadAllText(saved));
        }
        finally
        {
            // Switches back to Simplified Chinese in finally, so the saved choice is restored even
            // after a failed assertion.
            list.Set("简体中文");
        }
        Assert.Equal("进入客户端", Label("Login/LoginPanel/BtnLoginClient/Label"));
    }

    [Fact]
    public void EnterClientOpensTheHud()
    {
        Start();
        EngineHost.Click(EngineHost.FindPath("Login/LoginPanel/CurSelection"));
        // Two frames let the picker that just opened start and register its buttons.
        EngineHost.RunFrame(1f / 60);
        EngineHost.RunFrame(1f / 60);
        // Picks Red6, whose type shows up again on the login screen at the end.
        EngineHost.Click(EngineHost.FindPath("Login/LoginPanel/Picker/Grid/Red6"));
        EngineHost.Click(EngineHost.FindPath("Login/LoginPanel/BtnLoginClient"));
        EngineHost.RunFrame(1f / 60);
        EngineHost.RunFrame(1f / 60);

        Assert.Null(EngineHost.FindPath("Login"));
        Assert.NotNull(EngineHost.FindPath("ClientUI/TopWidget(Clone)"));
        Assert.NotNull(EngineHost.FindPath("ClientUI/RedBaseHP(Clone)"));
        // After entering, the tab panel is hidden, the cursor is locked and the buff table is
        // loaded.
        Assert.False(EngineHost.FindPath("ClientUI/TabPanel(Clone)").activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.NotNull(BuffConfig.GetBuffItem(0x0E));

        // back on the login screen, the chosen robot shows with its own type
        EngineHost.LoadScene("Login");
        EngineHost.RunFrame(1f / 60);
        Assert.Equal("red_aerial_icon", EngineHost.FindPath("Login/LoginPanel/CurSelection/Head").GetComponent<UISprite>().spriteName);
    }
}
