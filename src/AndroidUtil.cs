/*
 * Fetches the current Android activity through the Unity player class on first access and keeps it
 * cached while it is non-null.
 */
using UnityEngine;

public static class AndroidUtil
{
	private static AndroidJavaObject activity;
	public static AndroidJavaObject Activity
	{
		get
		{
			if (activity == null)
				activity = GetActivity();
			return activity;
		}
	}
	
	private static AndroidJavaObject analyticsManager;
	
	private static AndroidJavaObject GetActivity()
	{
		using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
}
