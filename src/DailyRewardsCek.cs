/*
 * Checks whether a daily reward is due and, if so, posts the rewards stored locally together with
 * client, device, version and bundle fields. It merges the entries the server returns into
 * GameManager.userDailyRewards, saves them and opens the daily rewards menu. The islemYapiliyor
 * flag is raised when Hazir starts. Paths that open the menu leave it raised until Claim lowers
 * it, and paths that end with an error, a null GameManager or an unmet condition lower it again.
 * Claim posts the same payload to a second endpoint and does not read the reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Prime31;

public class DailyRewardsCek : MonoBehaviour
{
    /// <summary>
    /// Other code can read this public flag to see that a check is running or that the menu it
    /// opened is waiting for Claim.
    /// </summary>
    public bool islemYapiliyor = false;

    public void Hazir()
    {
        islemYapiliyor = true;
        // With no GameManager instance nothing can be checked, so the flag is dropped at once.
        if (GameManager.Instance != null)
        {
            //Gunluk acilmayanlarin sayisi, toplam reward sayisindan kucukse ve 20 saatlik zaman asimi uygunsa
            if (GameManager.Instance.userDailyRewards.Count < GameManager.Instance.dailyRewards.Count && Custom.IsPassTime(GameManager.Instance.GetLastRewardTime(), 20 * 3600))
            {
                StartCoroutine(DailyRewardsCo());
            }
            else
            {
                islemYapiliyor = false;
            }
        }
        else
        {
            islemYapiliyor = false;
        }
    }

    IEnumerator DailyRewardsCo()
    {
        // A component that is disabled when the coroutine starts sends no request.
        if (!enabled)
            yield break;


        ServerForm form = new ServerForm();
        // The whole userDailyRewards dictionary is sent, not only the entries that are new.
        form.AddField("rewards", GameManager.Instance.userDailyRewards);
        form.AddField("client_id", GameManager.Instance.clientId);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("v", GameManager.Instance.appVersion);
        form.AddField("bundle", GameManager.Instance.bundle);
        WWWForm wwwform = new WWWForm();
        // The ServerForm is complete before GetForm and GetToken are called; both results travel
        // in one WWWForm under "data" and "token".
        wwwform.AddField("data", form.GetForm());
        wwwform.AddField("token", form.GetToken(GameManager.Instance.serverSignature));
        using UnityWebRequest request = UnityWebRequest.Post("https://rewards.example/Rewards/daily_rewards.php", wwwform);
        yield return request.Send();

        // When CheckWWError reports a problem with the request, the coroutine ends without opening
        // the menu.
        if (GameManager.Instance.CheckWWError(request, Custom.DebugType.DailyRewards))
        {
            islemYapiliyor = false;
            StopCoroutine(DailyRewardsCo());
            yield break;
        }

        ServerResponse serverResponse = GameManager.Instance.GetServerResponseObj(request.downloadHandler.text);
        if (serverResponse == null)
        {
            islemYapiliyor = false;
            //Hic bir sey gelmedi
            Custom.DebugLog("DAILY REWARDS: SUNUCUDAN CEVAP GELMEDi", Custom.DebugType.None);
            StopCoroutine(DailyRewardsCo());
            yield break;
        }

        var response = serverResponse.data;
        object rewardsObj = null;
        // The menu opens in three cases, and the flag stays raised in each: a missing dailyRewards
        // key, an empty or undecodable map, or a merged set that is still short and past 24 hours.
        if (response.TryGetValue("dailyRewards", out rewardsObj))
        {
            //Gelen rewardlari objeye cevir
            var rewards = Json.decodeObject<Dictionary<string, long>>(rewardsObj);

            #region Dailyreward null, gonder kapat
            if (rewards == null || rewards.Count == 0)
            {
                MenuManager.Instance.OpenDailyRewards();
                StopCoroutine(DailyRewardsCo());
                yield break;
            }
            #endregion

            //Gelenleri User rewards a ekliyorum
            foreach (var item in rewards)
            {
                if (!GameManager.Instance.userDailyRewards.ContainsKey(item.Key))
                {
                    // Keys already held locally are skipped, so a stored entry keeps its value;
                    // new values arrive as long and are narrowed with Custom.ToUInt32.
                    GameManager.Instance.userDailyRewards.Add(item.Key, Custom.ToUInt32(item.Value));
                }
            }
            // The merged set is saved before the re-check. The re-check uses 24 hours measured
            // from GetLastRewardTime, not the 20 hours used in Hazir, so an answer arriving
            // between 20 and 24 hours after the last reward leaves the menu closed.
            GameManager.Instance.SaveLocalDailyRewards();
            //Gunluk acilmayanlarin sayisi, toplam reward sayisindan kucukse VE 24 saatlik zaman asimi uygunsa
            if (GameManager.Instance.userDailyRewards.Count < GameManager.Instance.dailyRewards.Count && Custom.IsPassTime(GameManager.Instance.GetLastRewardTime(), 24 * 3600))
            {
                MenuManager.Instance.OpenDailyRewards();
            }
            else
            {
                islemYapiliyor = false;
            }
        }
        else
        {
            //Ortamlarda bir sorun oldugu icin rewardi cekemedik
            MenuManager.Instance.OpenDailyRewards();
            StopCoroutine(DailyRewardsCo());
            yield break;
        }

        yield return null;
    }

    public void Claim()
    {
        // Claim drops the flag before posting, and ClaimDailyRewards does nothing with the
        // server's reply or with any error.
        islemYapiliyor = false;
        StartCoroutine(ClaimDailyRewards());
    }

    IEnumerator ClaimDailyRewards()
    {
        ServerForm form = new ServerForm();
        form.AddField("rewards", GameManager.Instance.userDailyRewards);
        form.AddField("client_id", GameManager.Instance.clientId);
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        form.AddField("v", GameManager.Instance.appVersion);
        form.AddField("bundle", GameManager.Instance.bundle);

        WWWForm wwwform = new WWWForm();
        wwwform.AddField("data", form.GetForm());
        wwwform.AddField("token", form.GetToken(GameManager.Instance.serverSignature));
        using UnityWebRequest request = UnityWebRequest.Post("https://rewards.example/Rewards/claim_daily_rewards.php", wwwform);
        yield return request.Send();
    }
}
