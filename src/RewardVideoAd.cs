/*
 * Tracks rewarded-video state in PlayerPrefs: a daily watch count capped at five, reset when the
 * stored midnight date falls on an earlier day, plus a one-time alert flag and an in-memory
 * coin-roulette flag. Ad readiness and display go through PriveLio.Context.AdManager, with network
 * reachability checked first. Init clears the roulette flag and rolls the stored date and count
 * over when a new day has begun.
 */
using System;
using UnityEngine;

public static class RewardVideoAd
{
    /// <summary>
    /// The cap applies while the stored date is less than DAY days old.
    /// </summary>
    static int DAILY_REWARD_COUNT = 5;
    static int DAY = 1;
    static string rewardDateKey = "REWARD_DATE";
    static string rewardCountKey = "REWARD_COUNT";
    static bool isPossibleToCoinRoulette;

    public static void Init()
    {
        isPossibleToCoinRoulette = false;

        SetRewardDate();
    }

    public static bool IsPossibleToCoinRoulette()
    {
        return isPossibleToCoinRoulette;
    }

    public static bool IsPossibleToShowVideo()
    {
        bool isPossible = false;

        // Both must hold: the device has some network path and the ad manager reports a video
        // ready.
        if (Application.internetReachability != NetworkReachability.NotReachable &&
            PriveLio.Context.AdManager.IsPossibleToShowVideo())
        {
            isPossible = true;
        }

        return isPossible;
    }

    public static void SetPossibleToCoinRoulette(bool isPossible)
    {
        isPossibleToCoinRoulette = isPossible;
    }

    public static void ShowVideo(Action<bool> callback)
    {
        // The banner is reloaded after the caller's callback returns, whatever the result.
        PriveLio.Context.AdManager.ShowVideo("rvzone", (result) =>
        {
            callback(result);
            PriveLio.Context.AdManager.BannerReload();
        });
    }

    public static void SetRewardCount()
    {
        // Uses the same key as rewardCountKey, so it raises the count that IsAvailableReward
        // checks and SetRewardDate clears.
        int rewardCount = PlayerPrefs.GetInt("REWARD_COUNT", 0);
        rewardCount += 1;
        PlayerPrefs.SetInt("REWARD_COUNT", rewardCount);
        PlayerPrefs.Save();
    }

    static bool IsAvailableReward()
    {
        bool isPossible = false;

        string rewardDate = PlayerPrefs.GetString(rewardDateKey, "NONE");
        
        // No stored date means no watch has been recorded, so a reward is allowed without touching
        // the count.
        if (rewardDate == "NONE")
        {
            isPossible = true;
        }
        else
        {
            // Both sides are midnights, so Days counts whole calendar days: a date stored
            // yesterday gives 1 and rolls over, one stored today gives 0 and falls to the count
            // check, where counts 0 to 4 pass and 5 fails.
            DateTime today = DateTime.Parse(DateTime.Now.ToString("yyyy/MM/dd 00:00:00"));
            DateTime prevRewardday = DateTime.Parse(rewardDate);
            TimeSpan value = today - prevRewardday;

            if (value.Days < DAY)
            {
                if (PlayerPrefs.GetInt(rewardCountKey, 0) < DAILY_REWARD_COUNT)
                {
                    isPossible = true;
                }
            }
            else
            {
                // Resets date and count before allowing, so the new day starts from zero.
                SetRewardDate();
                isPossible = true;
            }
        }

        return isPossible;
    }

    private static void SetRewardDate()
    {
        string rewardDate = PlayerPrefs.GetString(rewardDateKey, "NONE");

        if (rewardDate == "NONE")
        {
            PlayerPrefs.SetInt(rewardCountKey, 0);
            // Stores today's midnight in the same format the Parse calls read back.
            PlayerPrefs.SetString(rewardDateKey, DateTime.Now.ToString("yyyy/MM/dd 00:00:00"));
            PlayerPrefs.Save();
        }
        else
        {
            DateTime today = DateTime.Parse(DateTime.Now.ToString("yyyy/MM/dd 00:00:00"));
            DateTime prevRewardday = DateTime.Parse(rewardDate);
            TimeSpan value = today - prevRewardday;

            // Only a later calendar day resets; a stored date equal to or after today leaves the
            // count alone.
            if (value.Days > 0)
            {
                PlayerPrefs.SetInt(rewardCountKey, 0);
                PlayerPrefs.SetString(rewardDateKey, DateTime.Now.ToString("yyyy/MM/dd 00:00:00"));
                PlayerPrefs.Save();
            }
        }
    }

    public static bool IsShowRewardAdAlaertPopup()
    {
        bool isPossible = false;

        // Stays true until SetShowRewardAdAlertPopup writes 1, after which it returns false.
        if (PlayerPrefs.GetInt("REWARD_VIDEOAD_POPUP", 0) == 0)
        {
            isPossible = true;
        }

        return isPossible;
    }
    public static void SetShowRewardAdAlertPopup()
    {
        PlayerPrefs.SetInt("REWARD_VIDEOAD_POPUP", 1);
        PlayerPrefs.Save();
    }
}
