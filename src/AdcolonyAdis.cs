/*
 * Configures AdColony with its single zone when the object starts, then raises initIsReady.
 */
using UnityEngine;

public class AdcolonyAdis : MonoBehaviour
{
    public string bundleVersion;
    public string appId = string.Empty;
    public string zoneId = string.Empty;

    [System.NonSerialized]
    public bool initIsReady;

    void Start()
    {
        AdColony.Configure(bundleVersion, appId, new string[] { zoneId });
        initIsReady = true;
    }
}
