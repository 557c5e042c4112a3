/*
 * Connects this game to a web API and enforces a daily play window once logged in. Every request
 * goes through a POST coroutine that runs on the persistent singleton instance. A failed request
 * is retried on a fresh coroutine up to a fixed limit, and the response text is handed to a
 * callback. Login fills the shared static session state: user number, uuid, guest flag and
 * shutdown times. Update then checks those shutdown times every frame, and a repeating "game/over"
 * call runs every minute after a successful login.
 */
using System;
using System.Collections;
using Dream;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Networking;

public class NetworkManager : SingletonDonDestoryMono<NetworkManager>
{
    /// <summary>
    /// Empty until a successful Login response sets it; QuitGame sends nothing while it is null or
    /// empty.
    /// </summary>
    public static string userNo;
    public const int gameId = 11;
    public static int grade;
    public static int stageNum;
    public static int level;
    /// <summary>
    /// Both shutdown bounds carry today's date plus a server-given HH:mm time. They stay at
    /// DateTime's default until Login parses them.
    /// </summary>
    public static DateTime shutDownStartDateTime;
    public static DateTime shutDownEndDateTime;
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void closeWindow();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern string getUUid();
    /// <summary>
    /// Both server bases come from environment variables when set, otherwise from the fallback
    /// literal.
    /// </summary>
    private static readonly string serverUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "https://school.example";
    private static readonly string tempServerUrl = Environment.GetEnvironmentVariable("GAME_TEMP_SERVER_URL") ?? "http://203.0.113.10:8051";
    private static readonly AcceptAllCertificates certificates = new AcceptAllCertificates();
    /// <summary>
    /// Built once during static initialization, so it always reflects serverUrl as it was then.
    /// </summary>
    private static string gameUrl = serverUrl + "/api/";
    /// <summary>
    /// The text "null" is treated the same as empty when Login decides whether to ask the page for
    /// a uuid.
    /// </summary>
    public static string uuid = "";

    public static bool isLogin = false;
    /// <summary>
    /// Guards AndroidLogin against overlapping attempts; only a -1 response clears it again.
    /// </summary>
    public static bool isLoginning = false;
    public static bool isGuestLogin = false;
    protected override void Awake()
    {
        base.Awake();
    }

    private void Update()
    {
        // The shutdown check runs only after Login succeeds.
        if (isLogin)
        {
            // A start later than the end means the window wraps past midnight. For start 22:00 and
            // end 06:00, any time at or after 22:00 or at or before 06:00 qualifies, hence the OR.
            if (shutDownStartDateTime > shutDownEndDateTime)
            {
                if (shutDownStartDateTime <= DateTime.Now || shutDownEndDateTime >= DateTime.Now)
                    PopupManager.Instance.PopupOpen(false, "종료시간이 되어 게임이 종료됩니다.", () => { Application.Quit(); });
            }
            else
            {
                // Same-day window, such as 12:00 to 13:00: now must lie inside both bounds.
                if (shutDownStartDateTime <= DateTime.Now && shutDownEndDateTime >= DateTime.Now)
                    PopupManager.Instance.PopupOpen(false, "종료시간이 되어 게임이 종료됩니다.", () => { Application.Quit(); });
            }
        }
    }
    
    /// <summary>
    /// Public entry point: makes one attempt at gameUrl + path. The caller's yield ends once this
    /// first request ends, even when retries continue on their own coroutines.
    /// </summary>
    public static IEnumerator GameConnect(string path, WWWForm data, Action<string> action, Action<string> errorAction = null)
    {
        if (data == null)
        {
            // A null form becomes an empty one, so the POST and every retry share a non-null form.
            data = new WWWForm();
        }
        using (var req = UnityWebRequest.Post(gameUrl + path, data))
        {
            yield return req.SendWebRequest();
            if (req.result == UnityWebRequest.Result.ConnectionError ||
                req.result == UnityWebRequest.Result.ProtocolError ||
                req.result == UnityWebRequest.Result.DataProcessingError)
            {
                // The first failure hands off to the retry chain with errorCount 1, with no delay
                // between attempts.
                StartGameConnect(path, data, action, errorAction, 1);
            }
            else
            {
                action(req.downloadHandler.text);
            }
        }
    }

    private static void StartGameConnect(string path, WWWForm data, Action<string> action, Action<string> errorAction, int errorCount, string url = null)
    {
        Instance.StartCoroutine(GameConnect(path, data, action, errorAction, errorCount, url));
    }
    /// <summary>
    /// One retry attempt; url overrides gameUrl so temp-server retries stay on the temp server.
    /// </summary>
    private static IEnumerator GameConnect(string path, WWWForm data, Action<string> action, Action<string> errorAction, int errorCount, string url = null)
    {
        using (var req = UnityWebRequest.Post((url ?? gameUrl) + path, data))
        {
            yield return req.SendWebRequest();
            if (req.result == UnityWebRequest.Result.ConnectionError ||
                req.result == UnityWebRequest.Result.ProtocolError ||
                req.result == UnityWebRequest.Result.DataProcessingError)
            {
                // Attempts with errorCount 1 through 60 are made. When the attempt carrying 60
                // fails, the count becomes 61 and retrying stops, which makes 61 requests counting
                // the first one.
                if (++errorCount > 60)
                {
                    if (errorAction != null)
                    {
                        // The error body is parsed as JSON and its "status" value is passed to
                        // errorAction. With no errorAction, nothing is reported.
                        JSONNode errorData = JSONNode.Parse(req.downloadHandler.text);
                        errorAction((string)errorData?["status"]);
                        yield break;
                    }
                }
                else
                {
                    StartGameConnect(path, data, action, errorAction, errorCount, url);
                }
            }
            else
            {
                action(req.downloadHandler.text);
            }
        }
    }

    /// <summary>
    /// Same as GameConnect but aimed at tempServerUrl + "/api/", and it passes that base on to the
    /// retries.
    /// </summary>
    public static IEnumerator TempGameConnect(string path, WWWForm data, Action<string> action, Action<string> errorAction = null)
    {
        if (data == null)
        {
            data = new WWWForm();
        }
        using (var req = UnityWebRequest.Post(tempServerUrl + "/api/" + path, data))
        {
            yield return req.SendWebRequest();
            if (req.result == UnityWebRequest.Result.ConnectionError ||
                req.result == UnityWebRequest.Result.ProtocolError ||
                req.result == UnityWebRequest.Result.DataProcessingError)
            {
                StartGameConnect(path, data, action, errorAction, 1, tempServerUrl + "/api/");
            }
            else
            {
                action(req.downloadHandler.text);
            }
        }
    }

    /// <summary>
    /// Single attempt with no retry. On success the whole request object is handed over rather than
    /// its text, and on failure only the error "status" is reported.
    /// </summary>
    public static IEnumerator DownLoadConnect(string path, WWWForm data, Action<UnityWebRequest> action, Action<string> errorAction = null)
    {
        using (var req = UnityWebRequest.Post(gameUrl + path, data))
        {
            yield return req.SendWebRequest();
            if (!(req.result == UnityWebRequest.Result.ConnectionError ||
                  req.result == UnityWebRequest.Result.ProtocolError ||
                  req.result == UnityWebRequest.Result.DataProcessingError))
            {
                action(req);
            }
            else if (errorAction != null)
            {
                errorAction((string)JSONNode.Parse(req.downloadHandler.text)?["status"]);
            }
        }
    }
    /// <summary>
    /// The stage argument is sent as stageNum. The level and grade parameters hide the static
    /// fields of the same names, so 0 is sent unless they are passed.
    /// </summary>
    public static void StageClear(int stage = 0, int level = 0, int grade = 0)
    {
        Instance.StartCoroutine(Co());
        IEnumerator Co()
        {
            WWWForm data = new WWWForm();
            data.AddField("userNo", userNo);
            data.AddField("gameNo", gameId);
            data.AddField("grade", grade);
            data.AddField("stageNum", stage);
            data.AddField("level", level);
            yield return Instance.StartCoroutine(GameConnect("game/prog/save", data, data =>
            {
                try
                {
                    // The response is only logged; nothing in the class changes.
                    Debug.Log(JSONNode.Parse(data));
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }

            }));
        }
    }

    public static void Login()
    {
        Instance.StartCoroutine(Co());
        IEnumerator Co()
        {
            string loginPath = "";
            // The uuid is asked from the hosting page only when none is stored yet, so a uuid set
            // by AndroidLogin is reused.
            if (uuid == "" || uuid == "null")
            {
                uuid = getUUid();
            }
            WWWForm data = new WWWForm();
            data.AddField("gameNo", gameId);
            data.AddField("uuid", uuid);
            loginPath = "game/userInfo";

            yield return Instance.StartCoroutine(GameConnect(loginPath, data, data =>
            {
                try
                {
                    JSONNode dataJson = JSONNode.Parse(data);

                    // Code 1 is success, -1 shows the server error and quits on confirm, and any
                    // other code is ignored.
                    int code = dataJson["code"].AsInt;
                    switch (code)
                    {
                        case 1:
                            isLogin = true;
                            userNo = (string)dataJson["data"]["userNo"];
                            uuid = (string)dataJson["data"]["uuid"];
                            // Starts the one-minute "game/over" loop; each successful Login starts
                            // another one.
                            LogTime();
                            if (dataJson["data"]["isGuest"].AsBool)
                            { // 임시 로그인인 경우
                                isGuestLogin = true;
                            }
                            else
                            { // 로그인이 된 경우
                                isGuestLogin = false;
                            }

                            //Check Shut Down Time
                            string endTime = (string)dataJson["endTime"];
                            // Shutdown times are read from the top level of the response, not from
                            // "data". They are parsed only when neither is the text "null".
                            string startTime = (string)dataJson["startTime"];
                            if (endTime != "null" && startTime != "null")
                            {
                                // The times are combined with today's date, so "06:00" becomes
                                // today at 06:00 in the format yyyy-MM-dd HH:mm.
                                shutDownEndDateTime = DateTime.ParseExact(String.Format("{0:yyyy-MM-dd} {1}", DateTime.Now, endTime), "yyyy-MM-dd HH:mm", null);
                                shutDownStartDateTime = DateTime.ParseExact(String.Format("{0:yyyy-MM-dd} {1}", DateTime.Now, startTime), "yyyy-MM-dd HH:mm", null);
                            }

                            if(dataJson["DinoDungeonExplorerInfo"].Count!=0)
                            {
                                // progStg is 1-based, so stage 3 marks index 2. That stage gets
                                // its clear image shown and its button disabled.
                                for (int i = 0; i < dataJson["DinoDungeonExplorerInfo"].Count; i++)
                                {
                                    Zensator.DinoDungeonExplorer.DdScene_Lobby.instance.Image_Clear[dataJson["DinoDungeonExplorerInfo"][i]["progStg"].AsInt-1].SetActive(true);
                                    Zensator.DinoDungeonExplorer.DdScene_Lobby.instance.Button_Stage[dataJson["DinoDungeonExplorerInfo"][i]["progStg"].AsInt -1].GetComponent<UnityEngine.UI.Button>().interactable = false;
                                }
                            }

                            // Runs only after the session state and lobby marks are set.
                            Zensator.DinoDungeonExplorer.DdScene_Lobby.instance.OnClick_GameStart();
                            break;
                        case -1:
                            PopupManager.Instance.PopupOpen(false, (string)dataJson["error"], () =>
                            {
                                Application.Quit();
                            });
                            break;
                        default:

                            break;
                    }
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
            }));
        }
    }

    public static void AndroidLogin(bool isGuest)
    {
        if (!isLoginning)
        {
            // StartCoroutine runs Co synchronously up to its first yield, so isLoginning is
            // already true when this call returns.
            Instance.StartCoroutine(Co(isGuest));
        }

        IEnumerator Co(bool isGuest)
        {
            isLoginning = true;
            LogInPanel login = FindObjectOfType<LogInPanel>();
            WWWForm data = new WWWForm();
            data.AddField("gameNo", gameId);
            data.AddField("loginId", isGuest ? "dream" : login.idInput.text);
            // A guest login sends fixed credentials; otherwise the text typed into the panel is
            // sent.
            data.AddField("loginPw", isGuest ? "<GUEST_PASSWORD>" : login.passwordInput.text);
            yield return Instance.StartCoroutine(GameConnect("game/login", data, data =>
            {
                try
                {
                    JSONNode dataJson = JSONNode.Parse(data);

                    int code = dataJson["code"].AsInt;
                    switch (code)
                    {
                        case 1:
                            // Success only stores the uuid and hides the panel; isLoginning stays
                            // true.
                            uuid = (string)dataJson["data"]["uuid"];
                            login.gameObject.SetActive(false);
                            break;
                        case -1:
                            string error = (string)dataJson["error"];
                            login.ErrorPopup(error);
                            isLoginning = false;
                            break;
                        case -2:
                            // Code -2 shows the server message and quits the application on
                            // confirm.
                            PopupManager.Instance.PopupOpen(false, (string)dataJson["error"], () =>
                            {
                                Application.Quit();
                            });
                            break;
                        default:

                            break;
                    }
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
            }));
        }
    }

    public static void LogTime()
    {
        Instance.StartCoroutine(LogTimeCo());
    }
    /// <summary>
    /// Never ends on its own; it sends "game/over" right away and then every 60 seconds.
    /// </summary>
    public static IEnumerator LogTimeCo()
    {
        while (true)
        {
            NetworkManager.QuitGame();
            yield return new WaitForSeconds(60);
        }
    }

    public static void QuitGame(bool isQuit = false)
    {
        // Without a user number no request is started, so the calls made before login do nothing.
        if (!string.IsNullOrEmpty(userNo))
        {
            Instance.StartCoroutine(Co());
        }

        IEnumerator Co()
        {
            WWWForm data = new WWWForm();
            data.AddField("userNo", userNo);
            data.AddField("gameNo", gameId);
            data.AddField("uuid", uuid);
            yield return Instance.StartCoroutine(GameConnect("game/over", data, data =>
            {
                try
                {
                    // The reply is only parsed; a parse failure is logged as an exception and
                    // nothing else happens.
                    JSONNode.Parse(data);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }

            }));
        }
    }

    void OnApplicationQuit()
    {
        // Sends the same "game/over" request when the application closes.
        QuitGame();
    }

    public static string GetServerURL()
    {
        // Returns the base address without the "/api/" suffix that gameUrl adds.
        return serverUrl;
    }
}
