/*
 * Reports quest progress and unlocked achievements to GameSparks analytics. Both public methods
 * build a GSRequestData payload with the player level and character name, derive a key, and pass
 * both to SendAnalytic. SendAnalytic records each key in ObscuredPrefs before sending, so a key
 * goes out at most once while that stored flag exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;
using GameSparks.Core;

public class AnalyticsController : Singleton<AnalyticsController>, IAnalyticsController
{
    public void QuestProgress(int questId, int questSegmentId, int playerLevel, QuestAnalyticEvent qae)
    {
        var keyPostFix = string.Empty;
        if(qae == QuestAnalyticEvent.Started)           keyPostFix = "started";
        else if(qae == QuestAnalyticEvent.Completed)    keyPostFix = "completed";
        else if(qae == QuestAnalyticEvent.Updated)      keyPostFix = "updated";

        // The key depends only on segment and event, not on quest id; for example, segment 7
        // completed gives QPBETA-7-completed. An event that matches none of the three leaves an
        // empty suffix, giving QPBETA-7-.
        var key = "QPBETA-" + questSegmentId + "-" + keyPostFix;

        var requestdata = new GSRequestData();
        requestdata.AddNumber("questId", questId);
        requestdata.AddNumber("questSegmentId", questSegmentId);
        requestdata.AddNumber("playerLevel", playerLevel);
        requestdata.AddString("name", Character.Instance.Name);
        requestdata.AddNumber("questEventType", (int)qae);
        SendAnalytic(requestdata, key);
    }

    public void Achivement(int achivementId, int playerLevel)
    {
        // Achievement 3 gives the key ACHBETA-3, so each achievement is reported only once.
        var key = "ACHBETA-" + achivementId;

        var requestdata = new GSRequestData();
        requestdata.AddNumber("AchivementId", achivementId);
        requestdata.AddNumber("playerLevel", playerLevel);
        requestdata.AddString("name", Character.Instance.Name);
        SendAnalytic(requestdata, key);
    }

    static Action<AnalyticsResponse> AnalyticResponse = (response) =>
    {
        var scriptData = response.ScriptData;
    };

    private void SendAnalytic(GSRequestData requestData, string key)
    {
        // A key that is already stored is skipped, so repeated calls for the same quest event or
        // achievement send nothing.
        if(ObscuredPrefs.HasKey(key))
        {
            return;
        }

        // The flag is written before the request is sent, so a send that fails is not tried again
        // with the same key.
        ObscuredPrefs.SetBool(key, true);
        new AnalyticsRequest()
            .SetData(requestData)
            .SetKey(key)
            .Send(AnalyticResponse);
    }
}
