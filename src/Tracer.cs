/*
 * Logs the current call stack as an error each time this component is enabled.
 */
using UnityEngine;

public class Tracer : MonoBehaviour
{
  void OnEnable()
  {
    Debug.LogError(System.Environment.StackTrace);
  }

  void Update()
  {
  }
}
