/*
 * Turns an animated enemy into a physics ragdoll when it dies, then fades the body out and removes
 * it. makeRagDoll is called from outside and relies on Start having filled ragdollComps, anim and
 * deadBodies. It disables the colliders and the Animator, hands every child Rigidbody to physics,
 * reparents the body under the DeadBodies object and sets isDead. From then on Update waits
 * waitDeathTimer seconds, swaps the renderers to deadShader and hides hardObjects. It then counts
 * bodyFadeTime down while lowering the alpha, and destroys the object when the count reaches zero.
 */
using UnityEngine;

public class RagdollManager : MonoBehaviour
{
	
	Rigidbody[] ragdollComps;
	Animator anim;

	public GameObject deadBodies;
	public GameObject gun;
	public GameObject muzzle;
	public GameObject powerUp;
	public SkinnedMeshRenderer enemyMesh;
	public SkinnedMeshRenderer gunMesh;
	public SkinnedMeshRenderer headMesh;
	public SkinnedMeshRenderer[] allOtheRenderers;
	public GameObject[] hardObjects;
	public Shader deadShader;
	public Collider mainParent;
	public Collider head;
	private float waitDeathTimer = 5f;
	public float bodyFadeTime = 10f;
	public bool isDead = false;
	private float fadeFactor = 0;
	public bool isFading = false;
	bool oncePower;
	
	void Start ()
	
	
	{
		oncePower = true;

		if (enemyMesh == null) {
			enemyMesh = GetComponentInChildren<SkinnedMeshRenderer> ();
		}
		ragdollComps = GetComponentsInChildren<Rigidbody> ();
		anim = GetComponent<Animator> ();
		deadBodies = GameObject.FindWithTag ("DeadBodies");
		// Using the reciprocal makes alpha equal fadeFactor times the remaining time; with 10
		// seconds the alpha runs from 1 at the start of the fade down to 0 at its end.
		fadeFactor = 1 / bodyFadeTime;
	}
	
	void Update ()
	{

		if (isDead) {
			if (oncePower) {
				if (GameState.GetInstance.currentMission != GameState.AllMissions.k_JungleNight_Sniper && GameState.GetInstance.currentMission != GameState.AllMissions.k_JungleNight_Getaway&& GameState.GetInstance.currentMission != GameState.AllMissions.k_JungleDaySniper_Legendary) {
					int rndnm = Random.Range (1, 100);
					if (rndnm < 20) {
					}
					oncePower = false;
				}
			}
			if (muzzle) {
				muzzle.SetActive (false);
			}
			// During this wait bodyFadeTime is still at its full value, so the alpha written below
			// stays at 1.
			if (waitDeathTimer > 0) {
				waitDeathTimer -= Time.deltaTime;
			} else {
				waitDeathTimer = 0;
				// The isFading guard makes the shader swap happen once rather than on every frame.
				if (!isFading) {
					gunMesh.material.shader = deadShader;

					enemyMesh.material.shader = deadShader;
					if (headMesh != null) {
						headMesh.material.shader = deadShader;
					}
					foreach (SkinnedMeshRenderer g in allOtheRenderers) {
						g.material.shader = deadShader;
					}

					foreach (GameObject g in hardObjects) {
						g.SetActive (false);
					}
					isFading = true;
				}
			}
			if (isFading) {
				if (bodyFadeTime > 0) {
					bodyFadeTime -= Time.deltaTime;
				} else {
					bodyFadeTime = 0;
					// Returning right after Destroy skips the colour writes for this last frame.
					Destroy (this.gameObject);
					return;
				}
			}
			if (headMesh != null) {
				headMesh.material.color = new Color (1, 1, 1, fadeFactor * bodyFadeTime);
			}
			enemyMesh.material.color = new Color (1, 1, 1, fadeFactor * bodyFadeTime);
			gunMesh.material.color = new Color (1, 1, 1, fadeFactor * bodyFadeTime);

			foreach (SkinnedMeshRenderer g in allOtheRenderers) {
				g.material.color = new Color (1, 1, 1, fadeFactor * bodyFadeTime);
			}
		}
	}
	
	public bool makeRagDoll ()
	{
		// Colliders and the Animator are turned off before the rigidbodies stop being kinematic,
		// so physics alone drives the bones.
		mainParent.enabled = false;
		if (head) {
			head.enabled = false;
		}
		anim.enabled = false;
		foreach (Rigidbody rb in ragdollComps) {
			rb.isKinematic = false;
		}
		transform.parent = deadBodies.transform;
		Destroy (mainParent.gameObject);
		isDead = true;
		return true;
	}
	

}
