using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the leaderboard: the rank, name and score texts.
/// </summary>
public class LeaderBoardEntry : MonoBehaviour
{
	public Text rankText;
	public Text nameText;
	public Text scoreText;

	public void PopulateTextItems(string rank, string name, string score)
	{
		rankText.text = rank;
		nameText.text = name;
		scoreText.text = score;
	}
}
