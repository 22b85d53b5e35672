using UnityEngine;

public class Tracer : MonoBehaviour
{
  /// <summary>
  /// Logs the current call stack as an error every time this object is enabled.
  /// </summary>
  void OnEnable()
  {
    string strStackTrace = System.Environment.StackTrace;
    Debug.LogError(strStackTrace);
  }

  void Update()
  {
  }
}
