using UnityEngine;

/// <summary>
/// Fades a dead body's renderers out after it has lain for waitTime seconds, then removes it.
/// </summary>
public class FadeOut : MonoBehaviour
{
	public float waitTime = 5f;
	public float fadeTime = 5f;

	bool fading;
	float timer;

	public void EnableFading()
	{
		fading = true;
		timer = 0f;
	}

	void Update()
	{
		if (!fading)
		{
			return;
		}

		timer += Time.deltaTime;

		if (timer < waitTime)
		{
			return;
		}

		float alpha = 1f - (timer - waitTime) / fadeTime;

		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			Color c = r.material.color;
			r.material.color = new Color(c.r, c.g, c.b, Mathf.Clamp(alpha, 0f, 1f));
		}

		if (alpha <= 0f)
		{
			Destroy(gameObject);
		}
	}
}
