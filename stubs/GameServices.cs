// Stand-ins for the social and game services (sharing, leaderboard, achievements): each writes
// the call it gets to standard output.
using System;
using UnityEngine;

public enum eACHIEVEMENT_TAGS
{
    Unlock_Vehicles, Unlock_Plowers, Unlock_Seeders, Unlock_CornHarvesters, Unlock_WheatHarvesters, Unlock_Trailers,
    Sell_Corn, Sell_Wheat, fuel, Com_1st_Levels, Unlock_5Levels, Unlock_AllLevels
}

public class FacebookHandler : MonoBehaviour
{
    public static FacebookHandler Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Share() => Debug.Log("Social: share");
}

public class PlayGameServicesHandler : MonoBehaviour
{
    public static PlayGameServicesHandler Instance;

    void Awake()
    {
        Instance = this;
    }

    public void PushScoreToLeaderBoard(int score, Action<bool> done) => Debug.Log("Leaderboard: score " + score);
}

public class AchievementsHandler : MonoBehaviour
{
    public static AchievementsHandler Instance;
    /// <summary>The pref key of the refuel count.</summary>
    public string FuelCount = "FuelCount";

    void Awake()
    {
        Instance = this;
    }

    public void CheckForAchievements(eACHIEVEMENT_TAGS tag) => Debug.Log("Achievements: check " + tag);
}
