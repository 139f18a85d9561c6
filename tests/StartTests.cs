/*
 * Drives start-up from the first scene: with no saved login it reaches the login scene, a good
 * login leads to prize_open, and a refused saved login shows Login Failed and removes the login
 * key.
 */
using EngineHost;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartUpGoesToLoginWithoutSavedLoginAndHomeWithIt()
    {
        Game.Start();
        Game.UntilScene("login");

        Game.Run("type mobile 9000000002");
        Game.Run("type password 1234");
        Game.Run("click login loginadd");
        Game.UntilScene("prize_open");

        // Reloads the first scene in the same session, so the start-up path runs again after the
        // login just made and must again end at prize_open.
        Runner.LoadSceneNow(SceneList.FirstScene);
        Runner.Frame();
        Game.UntilScene("prize_open");
        Game.Until(() => Game.Text("coin") != "");
    }

    [Fact]
    public void RefusedSavedLoginShowsLoginFailedAndClearsPrefs()
    {
        Game.Start();
        UnityEngine.PlayerPrefs.SetString("login", "yes");
        UnityEngine.PlayerPrefs.SetString("mobile", "9000000002");
        UnityEngine.PlayerPrefs.SetString("password", "wrong");
        Runner.LoadSceneNow(SceneList.FirstScene);
        Game.Until(() => Game.Active("pop"));
        Assert.Equal("Login Failed", Game.Text("pop_text"));
        Assert.False(UnityEngine.PlayerPrefs.HasKey("login"));
    }
}
