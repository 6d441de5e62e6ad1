/*
 * Resolves what a missile or bullet hits through trigger contacts. "Dirt" surfaces explode
 * missiles and, for the two named houses, advance a collateral-damage countdown that ends in
 * mission failure. "Flesh"-rooted objects either explode a missile on enemy AI or take bullet
 * damage, and children of "destroyableHouse" parents take heavy or bullet damage. Explode runs the
 * GrenadeScript blast and notifies the firing helicopter.
 */
using UnityEngine;

public class Missilecollision : MonoBehaviour
{
    public bool isBullet;
    /// <summary>
    /// Guards Explode so repeated trigger contacts blast only once.
    /// </summary>
    private bool exploded;
    public float bulletDamage = 150;

    public bool EnableCollateralDemage = true;
    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Dirt")
        {

            if (!isBullet)
            {
                Explode();
                // A missile explodes on any "Dirt" contact before this house check runs.
                if (collider.gameObject.name == "House_One" || collider.gameObject.name == "House_Two")
                {
                    if (EnableCollateralDemage == false)

                    {


                        return;
                    }

                    // The count is read before decrementing: 3 warns, 2 is critical, and any other
                    // value fails the mission 3 seconds later.
                    if (GameController.Instance.CollateralDamageCount == 3)
                    {
                        ObjectivesManager.Instance.ShowNotificiationAlert("Avoid Collateral Damage", 0);

                    }
                    else if (GameController.Instance.CollateralDamageCount == 2)
                    {
                        ObjectivesManager.Instance.ShowNotificiationAlert("Collateral Damage Reached Critical Level", 0);

                    }
                    else
                    {
                        //Failmission
                        ObjectivesManager.Instance.ShowNotificiationAlert("Too Much Collateral Damage", 0);
                        GUIManagerInGame.Instance.TooMuchCollateralDemage = true;
                        Invoke("FailMission", 3f);
                    }
                    // Only the first house this missile touches is counted.
                    EnableCollateralDemage = false;
                    GameController.Instance.CollateralDamageCount--;
                }
            }

        }
        else
        {
            // Anything rooted under a "Flesh" tag is treated as a character, whichever child
            // collider was hit.
            if (collider.transform.root.tag == "Flesh")
            {
                //check if ai
                if (!isBullet)
                {


                    // Missiles only explode on characters carrying these AI components; on other
                    // Flesh contacts they pass through.
                    if (collider.transform.root.GetComponent<EnemyAINew>())
                    {


                        Explode();
                    }
                    else if (collider.transform.GetComponent<EnemyGunnerAI>())
                    {
                        Explode();
                    }


                    else if (collider.transform.root.GetComponentInChildren<EnemyGunnerAI>())
                    {
                        Explode();
                    }
                }
                else
                {
                    // Bullet damage goes to the first match: root CharacterDamage, then the
                    // collider's own EnemyGunnerAI, then any EnemyGunnerAI under the root.
                    if (collider.transform.root.GetComponent<CharacterDamage>())
                    {
                        collider.transform.root.GetComponent<CharacterDamage>().ApplyDamage(bulletDamage, Vector3.zero, Vector3.zero, false);
                    }
                    else
                    if (collider.transform.GetComponent<EnemyGunnerAI>())
                    {
                        collider.transform.GetComponent<EnemyGunnerAI>().ApplyDamage(bulletDamage, Vector3.zero, Vector3.zero, false);
                    }
                    else if (collider.transform.root.GetComponentInChildren<EnemyGunnerAI>())
                    {
                        collider.transform.root.GetComponentInChildren<EnemyGunnerAI>().ApplyDamage(bulletDamage, Vector3.zero, Vector3.zero, false);
                    }

                }

            }
            else if (collider.transform.parent)
            {
                // Missiles deal 999 to the house, while bullets deal bulletDamage, which defaults
                // to 150.
                if (collider.transform.parent.tag == "destroyableHouse")
                {
                    //destroyhouse
                    if (!isBullet)
                    {
                        if (collider.transform.parent.GetComponent<DestroyableHouse>())
                        {
                            collider.transform.parent.GetComponent<DestroyableHouse>().ApplyDamage(999);
                        }
                    }
                    else
                    {
                        if (collider.transform.parent.GetComponent<DestroyableHouse>())
                        {
                            collider.transform.parent.GetComponent<DestroyableHouse>().ApplyDamage(bulletDamage);
                        }
                    }
                }
            }

        }
    }
    public void Explode()
    {



        // Bullets never explode, even when MissileController.DestroyMissile calls this.
        if (exploded || isBullet)
            return;
        exploded = true;
        // Needs both a GrenadeScript and a MissileController with heli set on this object.
        transform.GetComponent<GrenadeScript>().ExplodeLandMine();
        GetComponent<MissileController>().heli.MissilHit();
    }
    /// <summary>
    /// Runs through Invoke 3 seconds after the collateral limit, switching the GUI state to failed.
    /// </summary>
    private void FailMission()
    {

        GUI_Controller.resume = false;
        GUI_Controller.missionfailed = true;
        GUIManagerInGame.Instance.stateGame = GUIManagerInGame.GamePlayState.FAILED;
    }
}
