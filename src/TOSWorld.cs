using System;
using PriveLio;
using UnityEngine;

// The worldwide terms panel (Resources "TOSWorld"). Accepting records the GDPR agreement; its buttons send OnClick*.
public class TOSWorld : MonoBehaviour
{
    public event Action OnDidAcceptTOSWorld;

    BMConsentSetting setting;

    public void Initialize(BMConsentSetting setting)
    {
        this.setting = setting;
    }

    public void Show() { gameObject.SetActive(true); }

    public void Hide() { gameObject.SetActive(false); }

    void OnClickAccept()
    {
        Platform.IsGDPRAgreed = true;
        if (OnDidAcceptTOSWorld != null)
            OnDidAcceptTOSWorld();
    }

    void OnClickTermsOfService() { Application.OpenURL(setting.termsOfServiceURL); }

    void OnClickPrivacyPolicy() { Application.OpenURL(setting.privacyPolicyURL); }
}
