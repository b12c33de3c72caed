/*
 * OnClickAgreeAll stores today's local date as yyyy-MM-dd under "BM_TermsAgree", saves PlayerPrefs
 * at once, then raises OnDidAgreedAllTOSKor. The two link handlers open URLs from the setting
 * passed to Initialize.
 */
using System;
using UnityEngine;

// The Korean terms panel (Resources "TOSKor"). Agreeing to all stores "BM_TermsAgree", which BMConsent checks.
public class TOSKor : MonoBehaviour
{
    public event Action OnDidAgreedAllTOSKor;

    BMConsentSetting setting;

    public void Initialize(BMConsentSetting setting)
    {
        this.setting = setting;
    }

    public void Show() { gameObject.SetActive(true); }

    public void Hide() { gameObject.SetActive(false); }

    void OnClickAgreeAll()
    {
        PlayerPrefs.SetString("BM_TermsAgree", DateTime.Now.ToString("yyyy-MM-dd"));
        PlayerPrefs.Save();
        if (OnDidAgreedAllTOSKor != null)
            OnDidAgreedAllTOSKor();
    }

    /// <summary>
    /// Initialize must run first, since setting stays null until then.
    /// </summary>
    void OnClickTermsOfService() { Application.OpenURL(setting.termsOfServiceURL); }

    void OnClickPrivacyPolicy() { Application.OpenURL(setting.privacyPolicyURL); }
}
