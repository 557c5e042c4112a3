/*
 * Runs the login, shutdown-window, retry, play-time and star-record logic of NetworkManager and
 * StarDataManager against the local game server. Most tests count server hits per path through
 * Hits before acting, then run frames until the expected new request or reply arrives. The
 * shutdown and login cases depend on the account windows that SceneTest writes relative to the
 * current time.
 */
using System;
using System.Reflection;
using System.Threading;
using Dream;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;
using Zensator.DinoDungeonExplorer;

public class NetworkTests : SceneTest
{
    /// <summary>
    /// Builds only a NetworkManager and the popup under a root named "Net". Tests that need no full
    /// dungeon scene can then watch the popup directly.
    /// </summary>
    private static PopupManager ManagerScene()
    {
        GameObject root = Scene.Root("Net");
        Scene.Add<NetworkManager>(root, "NetworkManager");
        PopupManager popup = DinoScene.Popup(root);
        Scene.Activate();
        return popup;
    }

    [Fact]
    public void LoginMarksTheStagesStageClearSavedReadsTheShutdownWindowAndShowsTheStageSelect()
    {
        // With false, nothing is typed into a login panel, yet the scene still logs in. RunUntil
        // waits on isLogin alone.
        new DinoScene(false);
        Scene.Activate();
        RunUntil(() => NetworkManager.isLogin);
        // Taking the hit count first means the wait below ends on exactly one new save request.
        int saves = Hits("game/prog/save");
        NetworkManager.StageClear(2);
        RunUntil(() => Hits("game/prog/save") == saves + 1);
        NetworkManager.isLogin = false;
        // Logging in a second time reloads progress from the server. The lobby state checked below
        // therefore reflects the saved StageClear.
        NetworkManager.Login();
        RunUntil(() => NetworkManager.isLogin);

        DdScene_Lobby lobby = DdScene_Lobby.instance;
        // Stage 2 maps to index 1: its clear image shows and its button is disabled, while stage 1
        // at index 0 stays uncleared.
        Assert.True(lobby.Image_Clear[1].activeSelf);
        Assert.False(lobby.Button_Stage[1].GetComponent<Button>().interactable);
        Assert.False(lobby.Image_Clear[0].activeSelf);
        Assert.True(lobby.PopupStageSelect.activeSelf);
        Assert.Equal("7", NetworkManager.userNo);
        // The server sends kim's startTime as the "HH:mm" string WindowStart. The manager turns it
        // into today's date plus that time of day.
        Assert.Equal(DateTime.Today.Add(TimeSpan.Parse(WindowStart)), NetworkManager.shutDownStartDateTime);
    }

    [Fact]
    public void AnUnknownUuidOpensThePopupWhoseOkQuits()
    {
        NetworkManager.uuid = "nobody";
        new DinoScene(false);
        Scene.Activate();
        PopupManager popup = PopupManager.Instance;
        RunUntil(() => popup.Popup.activeSelf);
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is attached only around the Ok invoke, so it cannot fire during later tests.
        Application.quitting += onQuit;
        popup.OkButton.onClick.Invoke();
        Application.quitting -= onQuit;
        Assert.True(quit);
        Assert.False(popup.Popup.activeSelf);
        Assert.False(NetworkManager.isLogin);
    }

    [Fact]
    public void AndroidLoginShowsTheErrorKeepsTheUuidAndLogsInOrOpensTheShutdownPopup()
    {
        NetworkManager.uuid = "";
        // An empty uuid with true, "kim" and "wrong" brings up the login panel with a bad
        // password. The first click must therefore produce error text instead of a login.
        new DinoScene(true, "kim", "wrong");
        Scene.Activate();
        Frames(1);
        Assert.False(NetworkManager.isLogin);
        LogInPanel panel = UnityEngine.Object.FindObjectOfType<LogInPanel>();
        Click("LogInPanel/Login");
        RunUntil(() => panel.ErrorText.text != "");

        panel.passwordInput.text = "1234";
        Click("LogInPanel/Login");
        RunUntil(() => NetworkManager.isLogin);
        // After a successful id and password login, the uuid is replaced by the one the server
        // holds for kim.
        Assert.Equal("uuid-kim", NetworkManager.uuid);
        Assert.False(panel.gameObject.activeSelf);
        Assert.True(DdScene_Lobby.instance.PopupStageSelect.activeSelf);

        // Clearing isLoginning allows another attempt. The account "late" has a window from one
        // hour ago to one hour ahead, so its login opens the shutdown popup with a message.
        NetworkManager.isLoginning = false;
        panel.gameObject.SetActive(true);
        panel.idInput.text = "late";
        Click("LogInPanel/Login");
        RunUntil(() => PopupManager.Instance.Popup.activeSelf);
        Assert.NotEqual("", PopupManager.Instance.Message.text);
    }

    [Fact]
    public void UpdateOpensTheShutdownPopupInsideASameDayOrOvernightWindowOnly()
    {
        PopupManager popup = ManagerScene();
        NetworkManager.isLogin = true;
        DateTime now = DateTime.Now;
        bool Opens(DateTime start, DateTime end)
        {
            // Hiding the popup first, then running one frame, lets each case show whether Update
            // reopened it.
            popup.Popup.SetActive(false);
            NetworkManager.shutDownStartDateTime = start;
            NetworkManager.shutDownEndDateTime = end;
            Frames(1);
            return popup.Popup.activeSelf;
        }
        Assert.True(Opens(now.AddHours(-1), now.AddHours(1)));
        // If the end falls before the start, the window runs overnight. Starting an hour ago and
        // ending two hours ago therefore still contains now.
        Assert.True(Opens(now.AddHours(-1), now.AddHours(-2)));
        Assert.False(Opens(now.AddHours(1), now.AddHours(2)));
        // An overnight window from one hour ahead round to one hour ago leaves now outside it, so
        // no popup opens.
        Assert.False(Opens(now.AddHours(1), now.AddHours(-1)));
    }

    [Fact]
    public void LogTimeReportsPlayTimeAgainAfterSixtySeconds()
    {
        ManagerScene();
        NetworkManager.userNo = "7";
        int reports = Hits("game/over");
        float start = Time.time;
        NetworkManager.LogTime();
        RunUntil(() => Hits("game/over") == reports + 1);
        while (Time.time < start + 59)
            EngineLoop.Frame();
        // The sleep gives any request sent before 59 seconds time to reach the server. The count
        // must still be one.
        Thread.Sleep(100);
        Assert.Equal(reports + 1, Hits("game/over"));
        RunUntil(() => Hits("game/over") == reports + 2);
    }

    [Fact]
    public void AFailingRequestIsRetriedOnItsOwnServerAndPastSixtyTriesErrorActionGetsTheStatus()
    {
        ManagerScene();
        string status = null;
        NetworkManager.Instance.StartCoroutine(NetworkManager.GameConnect("game/missing", null, _ => { }, s => status = s));
        RunUntil(() => status != null);
        Assert.Equal("404", status);
        // 61 hits are the first try plus 60 retries, after which the error action receives the
        // status "404".
        Assert.Equal(61, Hits("game/missing"));

        // The main server unreachable: its connection errors have no body, and the temporary
        // server's retries still go to the temporary server.
        FieldInfo gameUrl = typeof(NetworkManager).GetField("gameUrl", BindingFlags.NonPublic | BindingFlags.Static);
        object mainUrl = gameUrl.GetValue(null);
        gameUrl.SetValue(null, "http://127.0.0.1:1/api/");
        string tempStatus = null;
        bool failed = false;
        NetworkManager.Instance.StartCoroutine(NetworkManager.TempGameConnect("game/gone", null, _ => { }, s => tempStatus = s));
        // Both coroutines run together: the main-server call must fail, while the temporary call
        // keeps retrying on its own server.
        NetworkManager.Instance.StartCoroutine(NetworkManager.GameConnect("game/userInfo", null, _ => { }, _ => failed = true));
        try
        {
            RunUntil(() => tempStatus != null && failed);
        }
        finally
        {
            // Restoring the URL in finally keeps later tests pointed at the server even if the
            // wait times out.
            gameUrl.SetValue(null, mainUrl);
        }
        Assert.Equal("404", tempStatus);
        Assert.Equal(61, Hits("game/gone"));
    }

    [Fact]
    public void TempGameConnectPostsToItsSettingAndDownLoadConnectHandsOnTheRequest()
    {
        ManagerScene();
        var form = new WWWForm();
        form.AddField("gameNo", NetworkManager.gameId);
        form.AddField("uuid", "uuid-kim");
        string reply = null;
        UnityWebRequest finished = null;
        NetworkManager.Instance.StartCoroutine(NetworkManager.TempGameConnect("game/userInfo", form, r => reply = r));
        NetworkManager.Instance.StartCoroutine(NetworkManager.DownLoadConnect("game/userInfo", form, r => finished = r));
        RunUntil(() => reply != null && finished != null);
        Assert.Equal("7", (string)JSONNode.Parse(reply)["data"]["userNo"]);
        Assert.Equal(UnityWebRequest.Result.Success, finished.result);
        // Both calls posted the same form, so the reply text and the finished request's download
        // text must match.
        Assert.Equal(reply, finished.downloadHandler.text);
    }

    [Fact]
    public void StarRecordsSendOnlyAHigherRecordAndLoadWhatWasSavedIntoTheStars()
    {
        new DinoScene(false);
        Scene.Activate();
        StarDataManager stars = StarDataManager.Instance;
        RunUntil(() => NetworkManager.isLogin);
        // A player with no progress saved yet starts from zero.
        NetworkManager.uuid = "uuid-new";
        stars.StarDatas[0, 0, 1] = 3;
        stars.GetStarData();
        RunUntil(() => stars.StarDatas[0, 0, 1] == 0);
        int saves = Hits("game/prog/detail/save");
        stars.CheckNewRecord(0, 0, 1, 2);
        RunUntil(() => Hits("game/prog/detail/save") == saves + 1);
        // A record of 1 is below the stored 2. No save follows, even after ten frames and a sleep.
        stars.CheckNewRecord(0, 0, 1, 1);
        Frames(10);
        Thread.Sleep(100);
        Assert.Equal(saves + 1, Hits("game/prog/detail/save"));

        // A fresh array proves the 2 comes back from the server and not from memory.
        stars.StarDatas = new int[6, 6, 5];
        stars.GetStarData();
        RunUntil(() => stars.StarDatas[0, 0, 1] == 2);
        GameObject panel = Scene.Find("Stars");
        panel.SetActive(true);
        // Index [0, 0, 1] is shown on the child "Level2", one above the last index, using the
        // sprite for two stars.
        Assert.Equal("Star2", panel.transform.Find("Level2").GetComponent<Image>().sprite.name);
        Assert.Equal("Star0", panel.transform.Find("Level1").GetComponent<Image>().sprite.name);
    }
}
