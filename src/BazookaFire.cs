/*
 * Fires a physics projectile at a target after a delay, with random sideways spread that grows as
 * accuracy drops. The aim direction is fixed when the call is made, not when the shot leaves.
 * While a shot is pending, the aim line is drawn for debugging.
 */
using UnityEngine;
using System.Collections;

public class BazookaFire : MonoBehaviour
{
	public GameObject bulletPrefab;
	public Transform firePosition;
	public float force = 100;
	public float accuracy = 75;
	private Vector3 direction;
	private Transform t;

	public float targetWidth;
	public float inAccuracyFactor;
	public float inAccuracyFactorRand;
	private Vector3 inAccuracy;
	private Vector3 targetDir;
	private Vector3 rayOrigin;

	private float alarmTimer = 0;
	private bool alarmTimerStarted = false;

	public void FireBazooka(Vector3 direction, Transform trans, float wait)
	{
		StartCoroutine(FireBazookaAfter (direction, trans, wait));
	}

	IEnumerator FireBazookaAfter(Vector3 targetPosition, Transform trans, float wait)
	{
		CalculateInaccuracy ();
		targetPosition = targetPosition + inAccuracy;
		// The direction is not normalized, so the launch impulse grows with the distance to the
		// target.
		direction = targetPosition - trans.position;
		t = trans;
		yield return new WaitForSeconds(wait);

		GameObject bullet = Instantiate(bulletPrefab, firePosition.position, trans.rotation);
		// The impulse scale is the frame's deltaTime at launch, except at accuracy 100, where a
		// fixed 0.02 gives repeatable shots.
		float mul = Time.deltaTime;
		if (accuracy == 100) {
			mul = 0.02f;
		}
		bullet.GetComponent<Rigidbody>().AddForce(direction * mul * force, ForceMode.Impulse);
		t = null;
	}

	void CalculateInaccuracy()
	{
		EnemyAINew eai = GetComponent<EnemyAINew>();
		if (eai && eai.targetPlayer && eai.targetTag == "Player" && accuracy < 100) {
			targetWidth = eai.target.GetComponent<BoxCollider>().size.x;
			targetWidth *= 4;
			float targetHeight = eai.target.GetComponent<BoxCollider>().size.x;

			// This reduces to targetWidth / (2 * accuracy / 100). For example, a collider width of
			// 0.5 gives targetWidth 2, and at accuracy 75 the x offset is picked from ±1.333.
			inAccuracyFactor = (((targetWidth/(accuracy/100)) - (targetWidth))/2) + (targetWidth/2);
			inAccuracyFactorRand = Random.Range (-inAccuracyFactor, inAccuracyFactor);
			inAccuracy = new Vector3 (inAccuracyFactorRand, 0, 0);
		} else {
			inAccuracy = new Vector3(0, 0, 0);
		}
	}

	void Update()
	{
		if (t) {
			Debug.DrawRay(t.position, direction, Color.yellow);
		}
	}
}
