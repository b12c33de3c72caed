/*
 * Holds one ad order parsed from the adconfig JSON: network, type, primary key, placements and
 * label.
 */
using JsonFx.Json;

namespace PriveLio.Promotion
{
    public class Order
    {
		public string adNetwork;
		public AdManager.AdType adType;
		public string primaryKey;
		public string[] placementID;
        public string label;
    }
}
