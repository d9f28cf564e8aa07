// Stand-in for the Flurry analytics client (no network): it logs what it is asked to do.
using UnityEngine;

namespace Analytics
{
	public enum LogLevel { All }

	public interface IAnalytics
	{
		void SetLogLevel(LogLevel level);
		void StartSession(string iosApiKey, string androidApiKey);
	}

	public class Flurry : MonoSingleton<Flurry>, IAnalytics
	{
		public void SetLogLevel(LogLevel level)
		{
		}

		public void StartSession(string iosApiKey, string androidApiKey)
		{
			Debug.Log("Flurry: session started");
		}
	}
}
