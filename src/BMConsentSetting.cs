using UnityEngine;

/// <summary>
/// Loaded from Resources under the company name. BMConsent asserts that DidFillEverything returns
/// true.
/// </summary>
public class BMConsentSetting : ScriptableObject
{
    public string companyDisplayName;           // company display name in TOS and privacy policy.
    public string termsOfServiceURL;            // external link for TOS
    public string privacyPolicyURL;             // external link for privacy policy
    public string advertisingPartnersURL;       // external link for advertising partners
    public string emailAddressForCRM;           // email address for GDPR's CRM

    /// <summary>
    /// Checker everything is filled
    /// </summary>
    /// <returns></returns>
    public bool DidFillEverything ()
    {
        // IsNullOrEmpty lets a whitespace-only value through as filled. The first empty field
        // makes the check return false.
        if (string.IsNullOrEmpty (companyDisplayName))
        {
            return false;
        }
        if (string.IsNullOrEmpty (termsOfServiceURL))
        {
            return false;
        }
        if (string.IsNullOrEmpty (privacyPolicyURL))
        {
            return false;
        }
        if (string.IsNullOrEmpty (advertisingPartnersURL))
        {
            return false;
        }
        if (string.IsNullOrEmpty (emailAddressForCRM))
        {
            return false;
        }
        return true;
    }
}
