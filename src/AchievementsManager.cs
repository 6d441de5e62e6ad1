using UnityEngine;

// SHELL: to be written
namespace Achievements
{
	public class AchievementsManager
	{
	}
}
