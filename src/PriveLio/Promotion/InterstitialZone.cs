using JsonFx.Json;

namespace PriveLio.Promotion
{
    /// <summary>
    /// One interstitial trigger read from JSON: zone name, direction and interval.
    /// </summary>
    public class InterstitialZone
    {
        /// <summary>
        ///  if condition match, the WHEN, then show intertitial ad
        /// </summary>
        public enum WHEN
        {
            /// <summary>
            /// Default value, so an entry without When never matches IN or OUT.
            /// </summary>
            NONE,// find error
            IN, // when condition is enter  game, then start show interstitial ad
            OUT, // when condition is esc game, then start show interstitial ad
        }
        public string Name { get; set; }
        public WHEN When { get; set; }
        public int Interval { get; set; }

        /// <summary>
        /// Case-sensitive exact name match, and the direction must also agree.
        /// </summary>
        public bool IsStatusMatch(string condition, WHEN when)
        {
            return Name == condition && When == when;
        }

        public override string ToString()
        {
            return "Zone (" + Name + ") When (" + When + ") Interval (" + (Interval) + ")";
        }
    }//iterstitial zone
}//privelio
