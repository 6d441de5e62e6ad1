using UnityEngine;

/// <summary>
/// The level list of campaign 1 on the legacy campaign tabs: shown when its tab is picked, hidden
/// when another tab takes over.
/// </summary>
public class compaign1Animation : MonoBehaviour
{
	public void loadAnimation ()
	{
		gameObject.SetActive (true);
	}

	public void stopanimation ()
	{
		gameObject.SetActive (false);
	}
}
