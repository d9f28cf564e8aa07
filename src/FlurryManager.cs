/*
 * Starts the Flurry analytics session only while CommonData.FirstLoad is set. That first Awake
 * clears the flag, enables full logging and passes both platform keys to the shared Flurry
 * instance. Calls to the assert helpers are kept only when UNITY_EDITOR is defined.
 */
using UnityEngine;

public class FlurryManager : MonoBehaviour
{
	[Header("Flurry Settings")]
	[SerializeField]
	private string _iosApiKey = string.Empty;
	[SerializeField]
	private string _androidApiKey = string.Empty;

	private void Awake()
	{
		if (CommonData.FirstLoad) {
			// The flag is cleared before the session starts, so any later Awake skips this block.
			CommonData.FirstLoad = false;
			Analytics.IAnalytics service = Analytics.MonoSingleton<Analytics.Flurry>.Instance;
			service.SetLogLevel (Analytics.LogLevel.All);
			service.StartSession (_iosApiKey, _androidApiKey);
		}
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void Assert(bool condition, string message, Object context)
	{
		if (condition) {
			return;
		}
		Debug.LogError (message, context);
	}

	[System.Diagnostics.Conditional("UNITY_EDITOR")]
	private void AssertNotNull(object target, string message, Object context)
	{
	}
}
