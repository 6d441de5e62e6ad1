/*
 * Drives a jeep along waypoints with a NavMeshAgent in the jungle-night sniper mission, and in
 * every other mission switches its root object off. When the last waypoint is reached, it stops
 * and shows canvas and enables cube. It then spawns the mission enemies and aims the start camera
 * at the object that spawn call returns. Once the kill count reaches enemiesShouldDie, the canvas
 * is hidden again.
 */
using UnityEngine;

public class JeepMove : MonoBehaviour
{
   public bool carstopped;
   private CharacterController controller;
   private float vSpeed;
   private float gravity = 9.8f;
   public GameObject canvas;
   public Collider cube;
   public Transform[] waypoints;
   private int waypointIndex;
   private UnityEngine.AI.NavMeshAgent agent;
   public Animator animator;

   /// <summary>
   /// Used as the agent's speed, and halved for the final waypoint.
   /// </summary>
   public float timeTillStop = 5f;

   private void Awake()
   {
      // Outside the sniper mission, the whole root object is deactivated and the object named
      // Grenade_Low is destroyed.
      if (GameState.GetInstance.currentMission != GameState.AllMissions.k_JungleNight_Sniper)
      {
         transform.root.gameObject.SetActive(false);
         enabled = false;
         Destroy(GameObject.Find("Grenade_Low"));
      }
   }

   // Use this for initialization
   void Start()
   {
      agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
   }

   // Update is called once per frame
   void Update()
   {
      if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper && !carstopped)
      {
         if (agent != null)
         {
            agent.stoppingDistance = 1;

            // The destination is set again every frame while the jeep is driving.
            agent.destination = waypoints[waypointIndex].position;

            // With 5 waypoints, only index 4 (the last) passes this test, so with the default of 5
            // the final approach runs at 2.5.
            if (waypointIndex > waypoints.Length - 2)
               agent.speed = timeTillStop / 2;
            else
               agent.speed = timeTillStop;

            // A waypoint counts as reached within 2 units, more than the agent's stopping distance
            // of 1.
            if (Vector3.Distance(this.transform.position, waypoints[waypointIndex].position) < 2f)
            {
               if (waypointIndex < waypoints.Length - 1)
               {
                  waypointIndex++;

                  // With 5 waypoints, the animator is set to state 1 when the index moves to 2,
                  // three waypoints before the end.
                  if (waypointIndex == waypoints.Length - 3)
                  {
                     animator.SetInteger("animState", 1);
                  }
               }
               else
               {
                  // Setting carstopped first means the driving branch no longer runs on later
                  // frames, so the enemy spawn below happens only once.
                  carstopped = true;
                  agent.enabled = false;
                  canvas.SetActive(true);
                  cube.enabled = true;

                  GameObject lastEnemy = GameController.Instance.SpawnMissionEnemies();
                  // The start camera is aimed at the transform of the object returned by
                  // SpawnMissionEnemies.
                  GameController.Instance.startCam.GetComponent<StartCamScript>().AssignStartCameraTarget(lastEnemy.transform);

               }
            }
         }
      }
      else if (GameState.GetInstance.currentMission == GameState.AllMissions.k_JungleNight_Sniper && carstopped && GUIManagerInGame.KilledEnemies >= GameController.enemiesShouldDie && canvas.activeSelf)
      {
         // The activeSelf check in the condition above means this hides the canvas once, not every
         // frame.
         canvas.SetActive(false);
      }
   }
}
