using UnityEngine;

/// <summary>
/// The tutorial shooting range (object tagged "Tutorial"): raises the targets of one wave at a
/// time; when all targets of a wave are down the next wave comes up, and after the last the range
/// objective (0) is complete.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	[System.Serializable]
	public class TutorialWave
	{
		public TargetAI[] targets;
		public int killed;
	}

	public TutorialWave[] tutorialWave;
	public int index;

	void Start()
	{
		SpawnWave();
	}

	void Update()
	{
		if(index >= tutorialWave.Length || tutorialWave[index].killed < tutorialWave[index].targets.Length)
			return;

		index++;
		if(index < tutorialWave.Length)
			SpawnWave();
		else
			ObjectivesManager.Instance.ObjectiveCompleted(0);
	}

	void SpawnWave()
	{
		foreach(TargetAI t in tutorialWave[index].targets)
		{
			t.Spawn();
		}
	}
}
