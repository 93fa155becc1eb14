/*
 * Keeps the first instance as a global access point and asks the attached PlayHaven requester for
 * the "ad" placement.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {

    public static AdManager singleton;

    void Awake()
    {
        if (singleton == null)
            singleton = this;
    }

    public void ShowAd()
    {
        PlayHavenContentRequester r = GetComponent<PlayHavenContentRequester>();
        r.placement = "ad";
        r.Request();
    }
}
