using System;
using PriveLio;
using UnityEngine;

// The targeted-ads choice (Resources "OptOutAds"), on first launch in the EU and from the game settings.
// The player's choice becomes Platform.IsTargetingAdsAgreed.
public class OptOutAds : MonoBehaviour
{
    public enum PAGE
    {
        FIRST_LAUNCH,
        IN_GAME_SETTING
    }

    public event Action OnDidAgreeTargetingAds;

    BMConsentSetting setting;

    public void Initialize(BMConsentSetting setting)
    {
        this.setting = setting;
    }

    public void Show(PAGE page)
    {
        Debug.Log("OptOutAds.Show " + page + ", targeting agreed : " + Platform.IsTargetingAdsAgreed);
        gameObject.SetActive(true);
    }

    public void Hide() { gameObject.SetActive(false); }

    void OnClickAgree() { Choose(true); }

    void OnClickDisagree() { Choose(false); }

    void OnClickAdvertisingPartners() { Application.OpenURL(setting.advertisingPartnersURL); }

    void Choose(bool agreed)
    {
        Platform.IsTargetingAdsAgreed = agreed;
        if (OnDidAgreeTargetingAds != null)
            OnDidAgreeTargetingAds();
    }
}
