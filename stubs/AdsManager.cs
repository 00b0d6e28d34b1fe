// Stand-in for the ad service: it writes what the game asks for to standard output and shows
// nothing, so no ad is ever filled and no reward is granted by it. The rewards a finished video
// would grant stay the game's own public calls, which the host can send.
using System;
using UnityEngine;

public enum RewardType { Coins, Unlock }

public enum ReachedPage { InGame, LevelComplete, LevelFail }

public class AdsManager : MonoBehaviour
{
    [Serializable]
    public class Product
    {
        public string id;
    }

    public static AdsManager Instance;
    public Product[] productIds;
    public bool isDiscountOn;

    void Awake()
    {
        Instance = this;
    }

    public void ShowToast(string message) => Debug.Log("Ads: toast " + message);
    public void ShowMoreGames() => Debug.Log("Ads: more games");
    public void ShowRewardedVideo(RewardType reward) => Debug.Log("Ads: rewarded video for " + reward + ", none filled");
    public void SetStatus(ReachedPage page, int level) => Debug.Log("Ads: status " + page + " level " + level);
}
