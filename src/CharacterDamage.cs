/*
 * Tracks a character's hit points, reacts to each hit and turns the character into a corpse when
 * health runs out. ApplyDamage lowers health, updates the health bar, records hit statistics on
 * whichever AI component Start found, and alerts nearby EnemyAI characters. A lethal hit schedules
 * Die a quarter second later, or makes a qualifying suicide bomber explode. Die plays a sound,
 * then either spawns the deadReplacement ragdoll (copying the pose and pushing it away from the
 * attacker) or switches the living rig to a ragdoll in place. Start must run before damage
 * arrives, since it fills the AI references and maxHealth.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class CharacterDamage : MonoBehaviour
{
	//hitpoints
	public float hitPoints = 100;
	//prepare for corpse removal
	public float bodyStayTime = 15;
	//attackers
	private EnemyAI AIComponent;
	/// <summary>
	/// Start sets at most one of these three, trying EnemyAI, then EnemyAINew, then CoopAI, so a
	/// character with several keeps only the first found.
	/// </summary>
	private EnemyAINew AIComponentNew;
	private CoopAI AIComponentCoOp;
	private RemoveBody RemoveBodyComponent;
	//this should point to a ragdoll normally
	public Transform deadReplacement;
	//sounds when dying
	public AudioClip[] dieSound;
    public AudioClip dieSoundKnife;
    //for destruction of parent object if not parent
    public bool notParent = false;
	//corpse gets removed after bodyStayTime when enabled
	public bool removeBody = false;
	//self
	Vector3 attackerPos2;
	/// <summary>
	/// Stored by every ApplyDamage call so that Die, which runs later through Invoke, can aim the
	/// ragdoll push from the last attack.
	/// </summary>
	Vector3 attackDir2;
	Transform myTransform;
	//this layer characters are on
	LayerMask raymask = (1<<9);

    //start time of applying damages
    private float startTime = -1;

    /// <summary>
    /// ApplyDamage shows this bar on every call, even for hits on a character already at zero
    /// health.
    /// </summary>
    public GameObject healthBar;
    public Image healthBarImage;
    /// <summary>
    /// Starting hit points captured in Start; the bar fill is hitPoints / maxHealth, so a starting
    /// value of zero would divide by zero.
    /// </summary>
    float maxHealth;

    RagdollManager ragdollManager;
    /// <summary>
    /// Every enabled-object MonoBehaviour on this object and its children, this one included,
    /// gathered once so Die can disable them when it ragdolls in place.
    /// </summary>
    MonoBehaviour[] scripts;

    public bool isSuicideBomber = false;
    /// <summary>
    /// Set by a hit of exactly 2499 damage; Die then plays dieSoundKnife instead of a random clip.
    /// </summary>
    public bool isKnifeKill = false;

	void Start()
	{
        // Cached because Die reads myTransform.position when pushing the chest.
        myTransform = transform;

        if (GetComponent<EnemyAI>())
        {
            AIComponent = GetComponent<EnemyAI>();
        }
        else if (GetComponent<EnemyAINew>())
        {
            AIComponentNew = GetComponent<EnemyAINew>();
        }
        else if (GetComponent<CoopAI>())
        {
            AIComponentCoOp = GetComponent<CoopAI>();
        }

        maxHealth = hitPoints;
        ragdollManager = GetComponentInChildren<RagdollManager>();
        // GetComponentsInChildren without includeInactive leaves out scripts on inactive children.
        scripts = GetComponentsInChildren<MonoBehaviour>();
    }

	//apply damage to object, cal die() if no hitpoints left
	//attackDir - direction force
	//attackerpos - origin of force
    //isHeadShot - counted as head shot
	public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, bool isHeadShot)
	{
        healthBar.SetActive(true);
        
        // don't apply damage if health is zero
        if (hitPoints <= 0)
        {
            // Once at zero, further hits change nothing, so a late hit can neither touch the stats
            // nor schedule Die again.
            return;
        }

        // Exact float equality: only a hit of precisely 2499 counts as a knife kill.
        if (damage == 2499f)
        {
            CanvasBloodEffects.Instance.PlayKnfieKillAnimation();
            isKnifeKill = true;
        }

        // apply damage if it does not equal or go below zero
        if ((hitPoints - damage) > 0)
        {
            // Health is clamped at zero: with 30 left and a 50 hit, 30 - 50 = -20 is not above
            // zero, so hitPoints becomes 0.
            hitPoints -= damage;            
        }
        else
        {
            hitPoints = 0;
        }

        healthBarImage.fillAmount = hitPoints / maxHealth;
        // Above half health the bar is yellow, otherwise red: with maxHealth 100, 60 left gives
        // 0.6 and yellow, while exactly 50 gives 0.5 and red.
        if (hitPoints / maxHealth > 0.5f)
        {
            healthBarImage.color = Color.yellow;
        }
        else
        {
            healthBarImage.color = Color.red;
        }

		
		//direction of force on death
		attackDir2 = attackDir;
		attackerPos2 = attackerPos;

        if (AIComponent)
        {
            // Knife hits always count as body shots, even when flagged as head shots.
            if(isHeadShot && GameState.GetInstance.currentWeapon != GameState.AllGuns.Knife)
            {
                AIComponent.hitHeadShotCount++;
            }
            else
            {
                AIComponent.hitBodyShotCount++;
            }

            // A startTime of -1 means no hit yet; the first hit stores the time and the lethal hit
            // turns it into the kill duration, e.g. first hit at 10.0 s and lethal hit at 13.5 s
            // gives 3.5 s.
            if (startTime == -1)
            {
                startTime = Time.time;
            }

            if (hitPoints <= 0)
            {
                AIComponent.timeTakenToKillFromFirstHit = Time.time - startTime;
            }

            AIComponent.enemyState = EnemyAI.EnemyState.Attack;
			AIComponent.GoToAttack();
			//increase attack range after being attacked, once: on the first hit
			if (AIComponent.hitHeadShotCount + AIComponent.hitBodyShotCount == 1)
				AIComponent.attackRange = AIComponent.attackRange * 3;

            // Hits from any weapon but the knife or M1911S alert EnemyAI characters not already
            // attacking within two thirds of their deathRange; a deathRange of 30 reaches those
            // closer than 20 units.
            if(GameState.GetInstance.currentWeapon != GameState.AllGuns.Knife && GameState.GetInstance.currentWeapon != GameState.AllGuns.M1911S)
            {
                foreach (EnemyAI enemy in FindObjectsOfType<EnemyAI>())
                {
                    if (enemy != this &&
                        enemy.enemyState != EnemyAI.EnemyState.Attack &&
                        enemy.deathRange / 1.5f > Vector3.Distance(transform.position, enemy.transform.position))
                        enemy.LookingAround();
                }
            }
            
        }
        else if(AIComponentNew)
        {
            if (isHeadShot && GameState.GetInstance.currentWeapon != GameState.AllGuns.Knife)
            {
                AIComponentNew.hitHeadShotCount++;
            }
            else
            {
                AIComponentNew.hitBodyShotCount++;
            }

            if (startTime == -1)
            {
                startTime = Time.time;
            }

            if (hitPoints <= 0)
            {
                AIComponentNew.timeTakenToKillFromFirstHit = Time.time - startTime;
            }

            // Unlike the EnemyAI branch, an EnemyAINew is only switched to Attack from Idle, so
            // any other state it is in keeps running.
            if (AIComponentNew.enemyState == EnemyAINew.EnemyState.Idle)
            {
                AIComponentNew.enemyState = EnemyAINew.EnemyState.Attack;
                AIComponentNew.GoToAttack();
            }
            //increase attack range after being attacked, once: on the first hit
            if (AIComponentNew.hitHeadShotCount + AIComponentNew.hitBodyShotCount == 1)
                AIComponentNew.attackRange = AIComponentNew.attackRange * 3;
        }

        //if no hitpoints left, put dead thing in place, add force
        if (hitPoints <= 0)
        {
            if (AIComponent)
            {
                // The bomber explodes through GrenadeScript instead of dying only when its EnemyAI
                // reports isSuicideBomber and the lethal hit is exactly 999.
                if (GetComponent<EnemyAI>().isSuicideBomber && damage == 999)
                {
                    GetComponent<GrenadeScript>().ExplodeBomber();
                }
                else
                {
                    Invoke("Die", 0.25f);
                }
            }
            else if (GetComponent<BossAI>())
            {
                // A boss that also has EnemyAI takes the branch above, so this boss handling runs
                // only for a BossAI without EnemyAI.
                if(GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundNight_Boss)
                {
                    if (GameObject.Find("NextWaveTrigger"))
                    {
                        GameObject.Find("NextWaveTrigger").GetComponent<NextWaveTrigger>().blockade.SetActive(false);
                    }
                    ObjectivesManager.Instance.ObjectiveCompleted(0);
                }

                Invoke("Die", 0.25f);
            }
            else if (AIComponentNew)
            {
                Invoke("Die", 0.25f);
            }
            else if(AIComponentCoOp)
            {
                Invoke("Die", 0.25f);
            }
        }
        else if(GetComponent<BossAI>())
        {
            // A surviving boss is told to flee on every non-lethal hit.
            GetComponent<BossAI>().EnableFlee();
        }

    }


	public void DieAfter(float sec){
        // Runs Die after sec seconds through Unity's Invoke, which finds the method by name.
        Invoke("Die", sec);
    }

	public void Die()
	{
        // Stats go to whichever AI reference is set; a CoopAI only frees its cover point, and only
        // when it holds one.
        if (AIComponentNew)
        {
            AIComponentNew.DieStats();
        }
        else if (AIComponent)
        {
            AIComponent.DieStats();
        }
        else if (AIComponentCoOp && AIComponentCoOp.coverPoint)
        {
            // A fallen ally's cover spot is free for the others.
            AIComponentCoOp.coverPoint.ReleaseCoverPoint();
        }

        // The whole sound block is skipped when dieSound is empty or the soundfx preference is not
        // 1, so a knife kill is heard only if dieSound has at least one entry.
        if(dieSound.Length > 0 && PlayerPrefs.GetInt("soundfx") == 1)
        {
            //play random sound
            if (isKnifeKill)
            {
                AudioSource.PlayClipAtPoint(dieSoundKnife, transform.position);
            }
            else
            {
                AudioSource.PlayClipAtPoint(dieSound[Random.Range(0, dieSound.Length)], transform.position);
            }
        }

        EnemyAI[] enemyScripts = FindObjectsOfType<EnemyAI>();
        foreach (var script in enemyScripts)
        {
            // Death alerts reach EnemyAI characters within their full deathRange, wider than the
            // two-thirds range used for hits.
            if (script != this && script.enemyState != EnemyAI.EnemyState.Attack && script.deathRange > Vector3.Distance(transform.position, script.transform.position))
                script.LookingAround();
        }

        if (deadReplacement){
			// Instantiate dead body
			Transform dead = Instantiate(deadReplacement, transform.position + Vector3.up * 0.33f, transform.rotation);
			// RemoveBody is looked up only on the spawned root, not on its children.
			RemoveBodyComponent = dead.GetComponent<RemoveBody>();
			// copy bone transforms from degrees and down to ragdoll
			CopyTransformsRecurse(transform, dead);
			
			// Add force from the attacker to the chest
			RaycastHit hit;
			// The push goes to the rigidbody a 0.2-radius sphere cast from the attacker hits first
			// on layer 9 within 750 units; if nothing with a rigidbody is hit, or attackDir2.x is
			// zero, every child rigidbody named Chest is pushed directly away from the attacker
			// instead.
			if (Physics.SphereCast(attackerPos2, 0.2f, attackDir2, out hit, 750f , raymask) && hit.rigidbody && attackDir2.x != 0){
				hit.rigidbody.AddForce(attackDir2 * 10, ForceMode.Impulse);
			}
			else
			{
				Rigidbody[] ragdollRigidbodies = dead.GetComponentsInChildren<Rigidbody>();

				foreach (Rigidbody rb in ragdollRigidbodies)
				{
					if (rb.transform.name == "Chest")
					{
						rb.AddForce((myTransform.position - attackerPos2).normalized * 10f, ForceMode.Impulse);
					}
				}
			}
			
			//set up removal of dead body with time to despawn
			if (RemoveBodyComponent){
				// With removeBody off the corpse's RemoveBody is disabled, so the body stays.
				if (removeBody){
					RemoveBodyComponent.enabled = true;
					RemoveBodyComponent.bodyStayTime = bodyStayTime;
				}
				else
				{
					RemoveBodyComponent.enabled = false;
				}
			}
			
			// remove parent object
			if (notParent){
				// With notParent set the whole parent object is destroyed, so this character must
				// have a parent.
				Destroy(transform.parent.gameObject);
			}
			// remove this object
			else
			{
				Destroy(transform.gameObject);
			}

            // Destroy takes effect at the end of the frame, so this object's components can still
            // be reached here.
            if (AIComponent)
            {
                EnemyAI enemyAI = GetComponent<EnemyAI>();
                enemyAI.DestroyWaypoint();
            }

            // Only non-CoopAI deaths raise the kill and wave counters.
            if (!GetComponent<CoopAI>())
            {
                GUI_Controller.KilledEnemies++;
                GUIManagerInGame.KilledEnemies++;
                GameController.waveIndexCounter++;
            }
        }
        else
		{           
            if (!GetComponent<CoopAI>())
            {
                GUI_Controller.KilledEnemies++;
                GUIManagerInGame.KilledEnemies++;
                GameController.waveIndexCounter++;
            }
            else // Killed coop AI is red alert
            {
                if (GameState.GetInstance.currentMission == GameState.AllMissions.k_Sherdil_M2)
                {
                    // In this mission, a co-op death with fewer than two objects tagged CoOp
                    // remaining fails the mission after 3 seconds.
                    if(GameObject.FindGameObjectsWithTag("CoOp").Length < 2)
                    {
                        GUIManagerInGame.Instance.FailMissionWithWait(3.0F);
                    }
                    
                }
            }

            if (isSuicideBomber)
            {
                GUIManagerInGame.Instance.EnableSuicideWarning(false);

                if (GameState.GetInstance.currentMission == GameState.AllMissions.k_PathwayToTunnel_Part2 || GameState.GetInstance.currentMission == GameState.AllMissions.k_CompoundDay_Bombers)
                {
                    ObjectivesManager.Instance.suicideDied++;

                    string message1 = GameState.GetInstance.GetLocalizedString("Dead Bombers", LocalizationManager.CurrentLanguage);
                    // With three bombers, the third death shows the count 3/3 and, since the
                    // counters are then equal, completes objective 0.
                    ObjectivesManager.Instance.ShowNotificiationAlert(message1 + " " + ObjectivesManager.Instance.suicideDied + "/" + ObjectivesManager.Instance.suicdeBombers, 0);


                    if (ObjectivesManager.Instance.suicideDied == ObjectivesManager.Instance.suicdeBombers)
                    {
                        ObjectivesManager.Instance.ObjectiveCompleted(0);
                    }
                }
            }

			// if not suicide bomber or is suicide bomber and did not trigger then do ragdoll
            if(!isSuicideBomber || (isSuicideBomber && !GetComponent<GrenadeScript>().isTrigger && !GetComponent<GrenadeScript>().broken))
            {
                if (GameState.GetInstance.currentMission == GameState.AllMissions.k_TunnelBombs && GetComponent<EnemyAI>() && GetComponent<EnemyAI>().isStealthMode)
                {
                    ObjectivesManager.Instance.ObjectiveCompleted(0);
                    ObjectivesManager.Instance.ShowNotificiationAlert("Locate and diffuse all explosives.", 2.0F);
                }

                // Scripts on objects tagged EnemySoldier or EnemyBoss stay enabled; all others are
                // disabled together with their child skinned mesh renderers, but only when
                // makeRagDoll returns true.
                if (ragdollManager.makeRagDoll())
                {
                    foreach (var script in scripts)
                    {
                        if (script.gameObject.tag != "EnemySoldier" && script.gameObject.tag != "EnemyBoss")
                        {
                            script.enabled = false;
                            if (script.gameObject.GetComponentInChildren<SkinnedMeshRenderer>())
                            {
                                script.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // A bomber whose GrenadeScript was triggered or broken gets no ragdoll; the
                // ragdoll object is deactivated instead.
                ragdollManager.gameObject.SetActive(false);
            }
        }
	}

	/// <summary>
	/// Pairs bones by name, using src.Find on direct children at each level; each matched bone is
	/// placed 0.1 above its source, and this overrides the 0.33 spawn offset on the root, while
	/// unmatched ragdoll children keep their prefab pose.
	/// </summary>
	static void CopyTransformsRecurse(Transform src, Transform dst){
		dst.position = src.position + Vector3.up * 0.1f;
		dst.rotation = src.rotation;
		foreach (Transform child in dst){
			Transform curSrc = src.Find(child.name);
			if (curSrc){
				CopyTransformsRecurse(curSrc, child);
			}
		}
	}
	
}
