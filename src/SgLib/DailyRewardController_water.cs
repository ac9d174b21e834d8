/*
 * Works out when the timed reward is due from one stored DateTime: ResetNextRewardTime sets it to
 * now plus rewardIntervalHours, TimeUntilReward counts down to it, and CanRewardNow reads that
 * countdown.
 */
using System;
using UnityEngine;

namespace SgLib
{
    /// <summary>
    /// Timed reward of the water runner's menu. The next reward time is kept in PlayerPrefs; with
    /// none kept, a reward is due now.
    /// </summary>
    public class DailyRewardController_water : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the last instance to wake is the one reached through it.
        /// </summary>
        public static DailyRewardController_water Instance;

        public bool disable;
        public int rewardIntervalHours = 6;
        public int minRewardValue = 20;
        public int maxRewardValue = 100;

        const string NextRewardTimeKey = "NextDailyRewardTime";

        void Awake()
        {
            Instance = this;
        }

        public TimeSpan TimeUntilReward
        {
            get
            {
                TimeSpan left = NextRewardTime() - DateTime.Now;
                // Clamped so that a time already passed reads as zero rather than negative, which
                // is what makes CanRewardNow true.
                return left > TimeSpan.Zero ? left : TimeSpan.Zero;
            }
        }

        public bool CanRewardNow()
        {
            return TimeUntilReward <= TimeSpan.Zero;
        }

        public int GetRandomReward()
        {
            // Unity's int Range excludes its maximum, so the +1 makes maxRewardValue reachable: 20
            // to 100 inclusive with the defaults.
            return UnityEngine.Random.Range(minRewardValue, maxRewardValue + 1);
        }

        public void ResetNextRewardTime()
        {
            DateTime next = DateTime.Now.AddHours(rewardIntervalHours);
            // ToBinary packs the ticks and the DateTime's Kind into one long; NextRewardTime
            // reverses it with long.Parse and FromBinary.
            PlayerPrefs.SetString(NextRewardTimeKey, next.ToBinary().ToString());
        }

        DateTime NextRewardTime()
        {
            string saved = PlayerPrefs.GetString(NextRewardTimeKey, string.Empty);
            return saved == string.Empty ? DateTime.Now : DateTime.FromBinary(long.Parse(saved));
        }
    }
}
