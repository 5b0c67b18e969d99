/*
 * Initializes Unity Ads on Start with this object as its listener. ShowAds shows an ad on about
 * one call in three and otherwise sets finishWatch at once. When a shown ad ends with any result,
 * the listener sets finishWatch and sets Time.timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsData : MonoBehaviour, IUnityAdsListener
{
    string GameId = "YOUR_GAME_ID";
    public bool finishWatch;

    void Start()
    {
        Advertisement.AddListener(this);
        Advertisement.Initialize(GameId);
    }

    public void ShowAds()
    {
        // The int overload excludes the upper bound, so randAd is 0, 1 or 2, and only 2 shows an
        // ad.
        int randAd = Random.Range(0,3);

        if(randAd == 2)
        {
            Advertisement.Show();
        }
        else
        {
            finishWatch = true;
        }
    }

    #region IUnityAdsListner
    // Implement IUnityAdsListner interface methods:
    public void OnUnityAdsReady(string placementId)
    {
    }

    public void OnUnityAdsDidError(string message)
    {
    }

    public void OnUnityAdsDidStart(string placementId)
    {
    }

    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        // Define conditional logic for each ad completion status:
        if (showResult == ShowResult.Finished)
        {
        }
        else if (showResult == ShowResult.Skipped)
        {
        }
        else if (showResult == ShowResult.Failed)
        {
            Debug.LogWarning("The ad did not finish due to an error.");
        }
        
        finishWatch = true;
        Time.timeScale = 1;
    }
    #endregion
}
