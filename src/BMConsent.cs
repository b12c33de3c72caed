using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// BMConsent Main Entry()
/// </summary>
public class BMConsent : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Static and single: each Begin or ShowOptOutAdsSetting call overwrites it, so only the latest
    /// callback runs.
    /// </summary>
    private static System.Action _callback;                                             // callback after closing opt-out ads
    private TOSWorld tosWorld;                                                          // reference to terms of the service
    private TOSKor tosKor;                                                              // reference to terms of the service
    private OptOutAds optOutAds;                                                        // reference to opt-out ads
    private static BMConsent _instance;                                                 // private instance
    private static BMConsentSetting _settingInstance;                                   // Handle for setting instance
    #endregion

    #region Thread Safety
    private static object _lock = new object ();
    #endregion

    #region Singletone
    public static BMConsent Instance
    {
        get
        {
            lock (_lock)
            {
                // The lock only guards this lazy lookup and creation.
                if (_instance == null)
                {
                    // Search for existing instance.
                    _instance = (BMConsent)FindObjectOfType (typeof (BMConsent));

                    // Protect agains non-singletone when accidentally more than 1 instances are detected by findObjectOfType.
                    if (FindObjectsOfType (typeof (BMConsent)).Length > 1)
                    {
                        // With more than one BMConsent in the scene, the found one is returned
                        // early and no settings asset is loaded.
                        return _instance;
                    }

                    // Create new instance if one doesn't already exist.
                    if (_instance == null)
                    {
                        _instance = Instantiate<BMConsent> (Resources.Load<BMConsent> ("BMConsent"));
                    }

                    // Create setting instance when there isn't already exist one.
                    if (_settingInstance == null)
                    {
                        // The settings asset is loaded from Resources by a name equal to
                        // Application.companyName. All five of its fields must be filled.
                        _settingInstance = Instantiate<BMConsentSetting> (Resources.Load<BMConsentSetting> (Application.companyName));
                        Debugger.Assert (_settingInstance.DidFillEverything (), "BMConsent : Fill everything!");
                    }
                }
                return _instance;
            }
        }
    }
    #endregion

    #region Properties
    public string PubID
    {
        get
        {
            return Application.companyName;
        }
    }
    public static bool IsTermsAgreed
    {
        get
        {
            // Only the key's presence counts, not its value. Deleting the key shows the Korean
            // terms again.
            return PlayerPrefs.HasKey ("BM_TermsAgree");
        }
    }
    #endregion

    #region Public Interfaces
    /// <summary>
    /// Immediately call this
    /// </summary>
    /// <param name="callback">"This callback function is performed when opt-out is closed."</param>
    public static void Begin (System.Action callback)
    {
        // Every path through the flow must reach FinishConsent, because that is the only place
        // Scene.Unlock is called.
        Scene.Lock ();
        _callback = callback;
        if (EventSystem.current == null)
        {
            Instantiate<EventSystem> (Resources.Load<EventSystem> ("EventSystem"));
        }
        string _code = NativeInterface.GetCurrentLocaleID();
        // A locale ID containing "KR" takes the Korean terms path, and the GDPR check is never
        // made for it.
        if(_code.Contains("KR"))
        {
            if(!IsTermsAgreed)
            {
                Instance.ShowTOSKOR();
            }
            else
            {
                Instance.FinishConsent();
            }
        }
        else if (!Platform.IsGDPRAgreed)
        {
            Instance.ShowTOSWorldwide ();
        }
        else
        {
            Instance.FinishConsent ();
        }
    }

    /// <summary>
    /// This is for game setting.
    /// </summary>
    /// <param name="callback">After closing TargetingAds.</param>
    public static void ShowOptOutAdsSetting (System.Action callback = null)
    {
        Scene.Lock ();
        _callback = callback;
        Instance.ShowOptOutAds (OptOutAds.PAGE.IN_GAME_SETTING);
    }
    #endregion

    #region Privates
    /// <summary>
    /// Show Terms of Service for Korea
    /// </summary>
    private void ShowTOSKOR ()
    {
        if (tosKor == null)
        {
            tosKor = Instantiate<TOSKor> (Resources.Load<TOSKor> ("TOSKor"), transform, false);
            tosKor.Initialize (_settingInstance);
        }
        // A subscription is added on every show and removed in the handler. If they fall out of
        // step, the handler runs more than once.
        tosKor.OnDidAgreedAllTOSKor += OnDidAgreedAllTOSKor;
        tosKor.Show ();
    }

    /// <summary>
    /// Show Terms of Service in Worldwide having GDPR
    /// </summary>
    private void ShowTOSWorldwide ()
    {
        if (tosWorld == null)
        {
            tosWorld = Instantiate<TOSWorld> (Resources.Load<TOSWorld> ("TOSWorld"), transform, false);
            tosWorld.Initialize (_settingInstance);
        }
        tosWorld.OnDidAcceptTOSWorld += OnDidAcceptTOSWorld;
        tosWorld.Show ();
    }

    /// <summary>
    /// Show TargetingAds content
    /// </summary>
    private void ShowOptOutAds (OptOutAds.PAGE page)
    {
        if (optOutAds == null)
        {
            optOutAds = Instantiate<OptOutAds> (Resources.Load<OptOutAds> ("OptOutAds"), transform, false);
            optOutAds.Initialize (_settingInstance);
        }
        optOutAds.Show (page);
        // This is removed in OnDidAgreeTargetingAds. Each show needs exactly one matching removal.
        optOutAds.OnDidAgreeTargetingAds += OnDidAgreeTargetingAds;
    }

    /// <summary>
    /// DidAccept TOSWorld event handler
    /// </summary>
    private void OnDidAcceptTOSWorld ()
    {
        tosWorld.OnDidAcceptTOSWorld -= OnDidAcceptTOSWorld;
        tosWorld.Hide ();
        if (Platform.IsEU ())
        {
            // This is set before the first-launch opt-out page opens, so the page starts with
            // targeting ads agreed.
            Platform.IsTargetingAdsAgreed = true;   // opt-out is default enable in EU. [GDPR]
            ShowOptOutAds (OptOutAds.PAGE.FIRST_LAUNCH);
        }
        else
        {
            // Outside the EU the flow finishes without showing the opt-out page.
            FinishConsent ();
        }
    }
    private void OnDidAgreedAllTOSKor()
    {
        tosKor.OnDidAgreedAllTOSKor -= OnDidAgreedAllTOSKor;
        tosKor.Hide();
        FinishConsent();
    }

    /// <summary>
    /// DidAgree TargetingAds event handler
    /// </summary>
    private void OnDidAgreeTargetingAds ()
    {
        optOutAds.OnDidAgreeTargetingAds -= OnDidAgreeTargetingAds;
        optOutAds.Hide ();
        FinishConsent ();
    }

    /// <summary>
    /// After closing the consent process...
    /// </summary>
    private void FinishConsent ()
    {
        // The scene is unlocked before the callback runs, so the callback sees an unlocked scene.
        Scene.Unlock ();
        if (_callback != null)
        {
            _callback ();
        }
    }
    #endregion
}
