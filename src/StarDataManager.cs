/*
 * Holds best star counts per grade, stage and level, and mirrors them in a JSON tree that is
 * synced with a server. A new record updates the array, patches the matching JSON entry and
 * uploads the whole tree. Loading replaces the tree with the server's copy and refills the array
 * from it. Both requests run as coroutines started on the persistent NetworkManager instance
 * rather than on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using SimpleJSON;
using UnityEngine.Networking;
using System;

public class StarDataManager : MonoBehaviour
{
    /// <summary>
    /// Indexed zero-based as [grade, stage, level], while the JSON keys are one-based, so [0, 2, 4]
    /// maps to grade1, stage3, element 4.
    /// </summary>
    int[,,] starDatas = new int[MAX_GRADE, MAX_STAGE, MAX_LEVEL];
    SimpleJSON.JSONNode jsonData = new SimpleJSON.JSONClass();

    #region Singleton
    private static StarDataManager _instance;
    public static StarDataManager Instance
    {
        get { return _instance; }
    }
    public int[,,] StarDatas
    {
        get { return starDatas; }
        set { starDatas = value; }
    }
    #endregion

    public const int MAX_GRADE = 6;
    public const int MAX_STAGE = 6;
    public const int MAX_LEVEL = 5;

    private void Awake()
    {
        // The last object to wake becomes the instance, and Instance stays null until one has
        // woken.
        _instance = this;
    }

    public void CheckNewRecord(int grade, int stage, int level, int curStar)
    {
        // Only a higher count is stored and sent, so replaying a level for fewer stars changes
        // nothing.
        if(StarDatas[grade, stage, level] < curStar)
        {
            StarDatas[grade, stage, level] = curStar;
            SendStarData(grade, stage, level);
        }
    }

    public void SendStarData(int grade, int stage, int level)
    {
        // A stage not yet in the tree first gets an array of MAX_LEVEL zeros, so the level index
        // written below exists.
        if(jsonData["grade" + (grade+1).ToString()]["stage" + (stage+1).ToString()] == null)
        {
            jsonData["grade" + (grade + 1).ToString()]["stage" + (stage + 1).ToString()] = new JSONArray();
            for (int i = 0; i < MAX_LEVEL; i++)
            {
                jsonData["grade" + (grade + 1).ToString()]["stage" + (stage + 1).ToString()].Add(new JSONData(0));
                jsonData["grade" + (grade + 1).ToString()]["stage" + (stage + 1).ToString()][i].AsInt = 0;
            }
        }
        jsonData["grade" + (grade + 1).ToString()]["stage" + (stage + 1).ToString()][level].AsInt = StarDatas[grade, stage, level];

        // The full tree is uploaded each time, not just the changed entry.
        SingletonDonDestoryMono<NetworkManager>.Instance.StartCoroutine(SendToServer());
    }

    public void GetStarData()
    {
        SingletonDonDestoryMono<NetworkManager>.Instance.StartCoroutine(GetFromServer());
    }

    string sendPath = "game/prog/detail/save";
    string getPath = "game/get/prog/detail";
    IEnumerator SendToServer()
    {
        Debug.Log($"[송신할 데이터] {jsonData.ToString()}");
        WWWForm form = new WWWForm();
        form.AddField("gameId", NetworkManager.gameId);
        form.AddField("starData", jsonData.ToString());
        form.AddField("uuid", NetworkManager.uuid);
        yield return SingletonDonDestoryMono<NetworkManager>.Instance.StartCoroutine(NetworkManager.GameConnect(sendPath, form, (data) => {
            try
            {
                SimpleJSON.JSONNode response = SimpleJSON.JSON.Parse(data);
                // A code of 1 marks success, and any other code logs the server's error field.
                // Parse failures are caught and logged without changing any state.
                if(response["code"].AsInt == 1)
                {
                    Debug.Log("[송신 성공]");
                } else {
                    Debug.LogWarning($"[송신 실패] {(string)response["error"]}");
                }
            }
            catch (Exception e)
            {
                Debug.LogError("[송신 중 알 수 없는 오류] " + e.Message);
            }
        }, null));
    }

    IEnumerator GetFromServer()
    {
        WWWForm form = new WWWForm();
        form.AddField("uuid", NetworkManager.uuid);
        form.AddField("gameId", NetworkManager.gameId);
        yield return SingletonDonDestoryMono<NetworkManager>.Instance.StartCoroutine(NetworkManager.GameConnect(getPath, form, (data) => {
            try
            {
                SimpleJSON.JSONNode jsonNode = SimpleJSON.JSON.Parse(data);

                if(jsonNode["code"].AsInt == 1)
                {
                    // The saved progress arrives as a JSON string inside the response, so it is
                    // parsed a second time, and a null result falls back to an empty object.
                    jsonData = SimpleJSON.JSON.Parse((string)jsonNode["data"]["progDetailContent"]) ?? new SimpleJSON.JSONClass();

                    for (int grade = 0; grade < MAX_GRADE; grade++)
                    {
                        for (int stage = 0; stage < MAX_STAGE; stage++)
                        {
                            for (int level = 0; level < MAX_LEVEL; level++)
                            {
                                // Every slot is overwritten from the loaded tree, so a local count
                                // for an entry missing on the server is replaced by whatever AsInt
                                // yields for that entry.
                                StarDatas[grade, stage, level] = jsonData["grade" + (grade + 1).ToString()]["stage" + (stage + 1).ToString()][level].AsInt;
                            }
                        }
                    }
                } else {
                    Debug.LogWarning($"[수신 실패] {(string)jsonNode["error"]}");
                }
            }
            catch (Exception e)
            {
                Debug.LogError("[수신 중 알 수 없는 오류] " + e.Message);
            }
        }, null));
    }
}
