/*
 * On Start, stores the inspector-set zone name as the manager's current level zone name.
 */
using UnityEngine;

#pragma warning disable 618

public class SendAnalyticsOnLoad : MonoBehaviour
{
    [SerializeField]
    private string zoneName;

    void Start()
    {
        TrackEnvironment();
    }

    public void TrackEnvironment()
    {
        MySingleton<Manager>.Instance.currentLevelZoneName = zoneName;
    }
}
