/*
 * Tutorial target. Spawn resets it with a random 1.5–3 second delay, Update raises it through the
 * TargetUp flag once that delay runs out, and ApplyDamage kills it only once.
 */
using UnityEngine;

public class TargetAI : MonoBehaviour
{
	public bool isOn;

	public float timer;

	public bool isDead;

	private int waveNumber;

	private Animator anim;

	public bool once = true;

	public TutorialManager tutManager;

	private void Start()
	{
		tutManager = GameObject.FindWithTag("Tutorial").GetComponent<TutorialManager>();
		waveNumber = tutManager.index;
		anim = GetComponentInChildren<Animator>();
	}

	public void Spawn()
	{
		tutManager = GameObject.FindWithTag("Tutorial").GetComponent<TutorialManager>();
		anim = GetComponentInChildren<Animator>();
		// Caches the wave index at spawn, so a later kill is credited to this wave even if the
		// tutorial index has moved on.
		waveNumber = tutManager.index;
		isDead = false;
		anim.SetBool("isDead", false);
		isOn = true;
		timer = Random.Range(1.5f, 3f);
		once = true;
	}

	public void ApplyDamage()
	{
		if (!isDead && isOn)
		{
			tutManager.tutorialWave[waveNumber].killed++;
			anim.SetBool("isDead", true);
			anim.SetBool("TargetUp", false);
			isDead = true;
			isOn = false;
		}
	}

	private void Update()
	{
		if (isOn)
		{
			timer -= Time.deltaTime;
			if (timer <= 0f)
			{
				anim.SetBool("TargetUp", true);
			}
		}
	}
}
