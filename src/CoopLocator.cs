/*
 * Returns the closest object within a radius whose root carries CoopAI and that this object's
 * NavMeshAgent can reach by a complete path, or null when none qualifies.
 */
using UnityEngine;
using UnityEngine.AI;

public class CoopLocator : MonoBehaviour
{
    public LayerMask mask;

    public NavMeshAgent agent;
    NavMeshPath updatePath;

    public Transform LocateClosestCoops(float attackRange)
    {
        Transform target = null;
        // Only colliders on mask layers are considered, and several colliders of one unit resolve
        // to the same root.
        Collider[] enemies = Physics.OverlapSphere(transform.position, attackRange, mask);
        for (int i = 0; i < enemies.Length; i++)
        {

            Collider enemy = enemies[i];
            if (enemy != null && enemy.transform.root.GetComponent<CoopAI>())
            {
                // The first candidate is path-tested at its collider's position, later ones at
                // their root; a closer root replaces the current one only if reachable.
                if (target == null)
                {
                    if (NavPathIsValid(enemy.transform.position))
                        target = enemy.transform.root;
                }
                else if (target && Vector3.Distance(target.position, transform.position) > Vector3.Distance(enemy.transform.root.position, transform.position))
                {
                    if (NavPathIsValid(enemy.transform.root.position))
                        target = enemy.transform.root;
                }
            }
        }

        return target;
    }

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        updatePath = new NavMeshPath();
    }

    bool NavPathIsValid(Vector3 targetPosition)
    {
        // Without an active, enabled agent every position is treated as unreachable, so nothing is
        // returned.
        if (agent != null)
        if (agent.isActiveAndEnabled)
        if (agent.CalculatePath(targetPosition, updatePath))
        {
            if (updatePath.status == NavMeshPathStatus.PathComplete)
            {
                return true;
            }
        }
        return false;
    }
}
