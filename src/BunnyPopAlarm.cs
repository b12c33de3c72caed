/*
 * Schedules local notifications. RegisterAlarm clears every alarm and then re-registers the daily
 * reminders, the daily-reward reminder and the spin reminder. Each registration runs only while
 * the user's notice setting is on. The reward and spin alarms also need a saved time in
 * PlayerPrefs.
 */
using PriveLio;

using System;
using System.Text;

using UnityEngine;
using UnityEngine.Networking;

public static class BunnyPopAlarm
{
    public static void RegisterAlarm()
    {
        AllUnRegister();
        RegisterDailyAlarm();
        RegisterRewardDailyAlarm();
        RegisterSpinAlarm();
    }

	public static void RegisterDailyAlarm()
	{
        if (DataContainer<Data.Root>.Data.userdata.record.notice == true)
        {
            string game_name = "Happy Bubble";
            string[] randomMessages = new string[5]{
                "⭐ 'Happy Bubble' is the best way to pass time.⭐",
                "⏰ Let's have a BUBBLE TIME! ⏰",
                "⏰ It's time to play 'Happy Bubble'! ⏰",
                "⏰ It's time to train your brain with us! ⏰",
                "⭐ Come back and pop more bubbles! ⭐",
            };

            // Registers 31 reminders, one per day from today at 19:00. Each uses the ID
            // "DailyAlarm" plus the day index and a randomly picked message.
            for (int i = 0; i < 31; i++)
            {
                Alarm.Register("DailyAlarm" + i, game_name, randomMessages[UnityEngine.Random.Range(0, randomMessages.Length)], GetFireTickAfterDays(i), false);
            }
        }
	}

    public static void RegisterRewardDailyAlarm()
	{
        // Skips the alarm when no reward time is stored. The parsed time fires one day later, and
        // DateTime.Parse throws on a string it cannot read under the current culture.
        if (DataContainer<Data.Root>.Data.userdata.record.notice == true && !PlayerPrefs.GetString("REWARD_TIME", "NONE").Equals("NONE"))
        {
            DateTime rewardTime = DateTime.Parse(PlayerPrefs.GetString("REWARD_TIME", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
            
            string game_name = "Happy Bubble";
            string message = "✨ Claim your daily reward and pop more bubbles! ✨";

            Alarm.Register("DailyRewardAlarm", game_name, message, rewardTime.AddDays(1), false);
        }
	}

    public static void RegisterSpinAlarm()
	{
        if (DataContainer<Data.Root>.Data.userdata.record.notice == true)
        {
            string spinReward = PlayerPrefs.GetString("SPIN_REWARD_TIME", "NONE");
            if (!spinReward.Equals("NONE"))
            {
                DateTime spinTime = DateTime.Parse(spinReward);

                string game_name = "Happy Bubble";
                string message = "⚡Spin to Win⚡ Your 'Lucky Spin' is ready!";
                // Fires at the stored spin time itself, with no offset.
                Alarm.Register("SpinAlarm", game_name, message, spinTime, false);
            }
        }
    }


	/// <summary>
	/// Keeps the date and sets the time to 19:00:00. Called at 10:30 with days 2, it returns 19:00
	/// two days later. AddDays handles the month and year rollover.
	/// </summary>
	static DateTime GetFireTickAfterDays(int days)
	{
        DateTime tempDate = DateTime.Now.AddDays(days);

        DateTime dateTime = new DateTime(
            tempDate.Year,
            tempDate.Month,
            tempDate.Day,
            19, 
            0, 0);
        return dateTime;
	}

    public static void AllUnRegister()
    {
        Alarm.AllUnregister();

        // Deletes the PlayerPrefs keys for all 31 daily IDs registered above.
        for (int i = 0; i < 31; ++i)
        {
            if (PlayerPrefs.HasKey("BM_ALARM_DailyAlarm" + i) == true)
            {
                PlayerPrefs.DeleteKey("BM_ALARM_DailyAlarm" + i);
            }
        }
    }
}
