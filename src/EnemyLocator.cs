/*
 * Finds, within a radius, the enemy whose root is nearest this object and can be reached by a
 * complete NavMesh path from the attached agent. Colliders are filtered by layer mask and enemy
 * component type, with gunners and bazooka enemies included only when their flags allow.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyLocator : MonoBehaviour
{
    public bool engageGunners = true;
    public bool engageBazookas = true;
    public LayerMask mask;
    public NavMeshAgent agent;
    NavMeshPath updatePath;


    public Transform LocateClosestEnemies(float attackRange)
    {
        Transform closestEnemy = null;
        Collider[] col = Physics.OverlapSphere(transform.position, attackRange, mask);
        foreach (Collider c in col)
        {
            if (c != null)
            {
                // EnemyAI and EnemyAINew are checked on the root; EnemySniperAI and EnemyGunnerAI
                // are checked on the collider's own transform.
                if (c.transform.root.GetComponent<EnemyAI>() ||
                    ((c.transform.root.GetComponent<EnemyAINew>()) && c.transform.root.GetComponent<EnemyAINew>().bazookaEnemy && engageBazookas) ||
                    ((c.transform.root.GetComponent<EnemyAINew>()) && !c.transform.root.GetComponent<EnemyAINew>().bazookaEnemy) ||
                    (c.transform.GetComponent<EnemySniperAI>() || (c.transform.GetComponent<EnemyGunnerAI>() && engageGunners)))
                {
                    // The first candidate's path is tested to the collider position, later ones to
                    // their root position; several colliders of one enemy are each compared.
                    if (closestEnemy == null && NavPathIsValid(c.transform.position))
                    {
                        closestEnemy = c.transform.root;
                    }
                    else if (closestEnemy && Vector3.Distance(closestEnemy.position, transform.position) > Vector3.Distance(c.transform.root.position, transform.position) && NavPathIsValid(c.transform.root.position))
                    {
                        closestEnemy = c.transform.root;
                    }
                }
            }
        }

        return closestEnemy;
    }

    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        updatePath = new NavMeshPath();
    }



    bool NavPathIsValid(Vector3 targetPosition)
    {
        // Returns false whenever the agent is missing or inactive, so without an agent no enemy is
        // returned; updatePath is reused by every call.
        if (agent != null && agent.isActiveAndEnabled && agent.CalculatePath(targetPosition, updatePath) && updatePath.status == NavMeshPathStatus.PathComplete)
        {
           return true;
        }
        return false;
    }

}
