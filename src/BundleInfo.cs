/*
 * Defines the purchasable bundle data and a fixed catalog of five bundles. Each bundle carries
 * display sprite names, a coin amount, a price, four booster counts, optional badge and back-light
 * flags, and the shop item ID used to buy it.
 */
using UnityEngine;

public class BundleInfo
{
    [System.Serializable]
    public class Bundle
    {
        public string bgName;
        public string innerName;
        public string spriteName = "";
        /// <summary>
        /// Shown as the bundle's coin amount by BundleItem.
        /// </summary>
        public int coinPrice;
        public float iapPrice;
        public int rainbow;
        public int bomb;
        public int lightning;
        public int rocket;
        public bool hasBadge;
        public string badgeName;
        public string badgeText = "";
        public bool backLight;
        /// <summary>
        /// Shop item ID that BundleItem passes to GetShopItemByID when buying.
        /// </summary>
        public string iap = "";

        public Bundle(
            string _bgName
            ,string _innerName
            , string _spriteName
            , int _coinPrice
            , float _iapPrice
            , int _rainbow, int _bomb, int _lightning, int _rocket
            , bool _hasBadge, string _badgeName, string _badgeText
            , bool _backLight, string _iap)
        {
            bgName = _bgName;
            innerName = _innerName;
            spriteName = _spriteName;
            coinPrice = _coinPrice;
            iapPrice = _iapPrice;
            rainbow = _rainbow;
            bomb = _bomb;
            lightning = _lightning;
            rocket = _rocket;
            hasBadge = _hasBadge;
            badgeName = _badgeName;
            badgeText = _badgeText;
            backLight = _backLight;
            iap = _iap;
        }
    }

    /// <summary>
    /// Catalog order sets display order. For example, the third entry grants 1400 coins and 4 of
    /// each booster and shows a "Hot!" badge.
    /// </summary>
    public static Bundle[] BundleSet = new Bundle[]{
        new Bundle("bg_list_blue", "bg_list_inner_blue", "bundle_1.99",200, 1.99f, 1,1,1,1, false, "", "", false, "bubblebundle"),
        new Bundle("bg_list_blue", "bg_list_inner_blue", "bundle_8.99",700, 8.99f, 3,3,3,3, false, "", "", false, "happybundle"),
        new Bundle("bg_list_blue", "bg_list_inner_blue", "bundle_14.99",1400, 14.99f, 4,4,4,4, true, "img_badge_pink", "Hot!", false, "mightybundle"),
        new Bundle("bg_list_blue", "bg_list_inner_blue", "bundle_30.99",2940, 30.99f, 8,8,8,8, false, "", "", false, "superiorbundle"),
        new Bundle("bg_list_blue", "bg_list_inner_blue", "bundle_64.99",7700, 64.99f, 12,12,12,12, true, "img_badge_red", "Best!", false, "legendarybundle"),
    };
}
