// Stand-in for the ads plug-in, an ad service: it reaches no network, keeps the user's consent in
// PlayerPrefs and prints what it would do.
using System;
using UnityEngine;

public class Advertisements
{
    public static Advertisements Instance { get; } = new Advertisements();

    public void Initialize()
    {
        Console.WriteLine("Ads: initialised, personalised " + (PlayerPrefs.GetInt("UserConsent") > 0));
    }

    public bool UserConsentWasSet()
    {
        return PlayerPrefs.HasKey("UserConsent");
    }

    public void SetUserConsent(bool consent)
    {
        PlayerPrefs.SetInt("UserConsent", consent ? 1 : 0);
    }

    public void ShowInterstitial()
    {
        Console.WriteLine("Ads: interstitial would show here");
    }
}
