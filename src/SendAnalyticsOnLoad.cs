using UnityEngine;

#pragma warning disable 618

public class SendAnalyticsOnLoad : MonoBehaviour
{
    [SerializeField]
    private string zoneName;

    public void TrackEnvironment()
    {
    }
}
