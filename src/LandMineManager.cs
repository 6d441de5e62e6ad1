using UnityEngine;
using I2.Loc;

/// <summary>
/// Counts the land mines left in the scene as they go off.
/// </summary>
public class LandMineManager : MonoBehaviour
{
	private static LandMineManager instance;

	public static LandMineManager Instance
	{
		get{ return instance;}
	}

	public int minesLeft;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		minesLeft = FindObjectsOfType<MineScript>().Length;
	}

	public void DecrementMine()
	{
		minesLeft--;
		string minesStr = GameState.GetInstance.GetLocalizedString("Land Mines Left", LocalizationManager.CurrentLanguage);
		ObjectivesManager.Instance.ShowNotificiationAlert(minesStr + ": " + minesLeft, 0);
	}
}
