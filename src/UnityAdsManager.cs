/*
 * Shows rewarded ads through Unity Ads, with the loading cover up while one plays, and hands the
 * result to GameManager: AdsViewFinished when the ad was watched to the end, AdsViewFailed
 * otherwise.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{
    public static UnityAdsManager instance = null;

    public string gameId;
    public bool testMode = true;
    private const string placementId = "rewardedVideo";

    void Awake()
    {
        instance = this;
        Advertisement.Initialize(gameId, testMode);
    }

    void OnDestroy()
    {
        instance = null;
    }

    public bool IsUnityAdsReady()
    {
        return Advertisement.IsReady(placementId);
    }

    public void ShowRewardedAd()
    {
        GameManager.instance.isloading = true;
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(placementId, options);
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GameManager.instance.AdsViewFinished();
        }
        else
        {
            GameManager.instance.AdsViewFailed();
        }
    }
}
