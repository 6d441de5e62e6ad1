/*
 * Flies a helicopter through the Path waypoints, turning only in the horizontal plane. It starts
 * halted and moves only while stopHeli is false. At some checkpoints it pauses to match the
 * current wave or plays voice-overs. ClearToDeploye jumps it to the last waypoint and flies it to
 * DeployemenPoint, where GenerateTroop releases one troop or, once all are out, flags the level to
 * finish.
 */
using UnityEngine;


public class CargoHelliControl : MonoBehaviour {

	public GameObject[] Path ;
	
	int CurrentCheckpointIndex ;

	
	public GameObject Target;

	
	public float RotationSpeed;

	public HeliRotorController MainRotorController;
	public HeliRotorController SubRotorController;

	public float MainRotatorSpeed;
	public float TailRotatorSpeed;

	public GameObject[] LandingPath;

	public bool stopHeli;

	public bool Deploye;

	public GameObject[] TropsToDeploye;

	int NoOfTropsDeployed;

	public float XAxis;
	public float YAxis;
	 
	public bool HasReachedFinaPoint;

	public GameObject DeployemenPoint;
	public GameObject PointToEnableSSGComando;


	void Start () {

		// CurrentCheckpointIndex defaults to 0, so the first target is Path[0]; Path must not be
		// empty.
		Target=Path[CurrentCheckpointIndex];
		
		if (MainRotorController) {
			
			MainRotorController.RotarSpeed=MainRotatorSpeed;
		}
		
		if (SubRotorController) {
			
			SubRotorController.RotarSpeed=TailRotatorSpeed;
		}
		// Other code has to clear this flag before the helicopter moves at all.
		stopHeli = true;
}

	
	public Vector3 NormalizeYAxis (Vector3 ToNormalize)
	{
		// Dropping y makes the heading horizontal, so the helicopter stays level while it turns.
		return new Vector3 (ToNormalize.x,0,ToNormalize.z);
	}
	
	
	public float GetAngle (Vector3 from,Vector3 to)
	{
		// Both parameters are ignored; the angle is always from the current forward to Target.
		Vector3 targetDir = Target.transform.position - transform.position;
		float angle = Vector3.Angle(targetDir, transform.forward);
		return angle;
	}
	
	public void ClearToDeploye ()
	{
		Deploye = true;
		transform.position = Path[Path.Length-1].transform.position;
		transform.LookAt (DeployemenPoint.transform);
		stopHeli = false;
	}
	
	void Update () {

		if (stopHeli)
			return;
		
		if (Deploye) {

			if (DeployemenPoint) {
				
				Vector3 targetDir = NormalizeYAxis (DeployemenPoint.transform.position)-NormalizeYAxis(transform.position);
				float step = RotationSpeed* Time.deltaTime;
				Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0F);
				transform.rotation = Quaternion.LookRotation(newDir);
				
				  // Movement speed is tied to turn speed. With RotationSpeed 2 at 60 fps it turns
				  // 2/60 radian and moves about 0.33 units each frame.
				  float actualSpeed=RotationSpeed*10*Time.deltaTime;
				
				transform.position = Vector3.MoveTowards(transform.position, DeployemenPoint.transform.position, actualSpeed);
				
				float dist =Vector3.Distance(transform.position, DeployemenPoint.transform.position);
				Debug.Log (dist);

				// Within 2 units one troop is released and the helicopter halts, so each
				// ClearToDeploye call releases a single troop.
				if (dist<2) {
					GenerateTroop();
					stopHeli=true;
				}
				
			}
		} else {

			Vector3 targetDir = NormalizeYAxis(Target.transform.position)-NormalizeYAxis(transform.position);
			float step = RotationSpeed* Time.deltaTime;
			Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0F);
			transform.rotation = Quaternion.LookRotation(newDir);
			
			float actualSpeed=RotationSpeed*10*Time.deltaTime;
			
			transform.position = Vector3.MoveTowards(transform.position, Target.transform.position, actualSpeed);
			
			float distanceToTarget =Vector3.Distance(transform.position, Target.transform.position);
			
			
			if (distanceToTarget<2) {
				
				if (CurrentCheckpointIndex<Path.Length-1) {
					
					CurrentCheckpointIndex++;

	
					if(GameController.Instance == null){
						stopHeli = false;
	
					}else{
					// The helicopter pauses when the wave index equals the checkpoint just
					// reached. For example, wave 0 halts it at Path[0], and Path[1] is set as the
					// next target. Without a GameController it never pauses here.
					if(GameController.Instance.currentWaveIndex == (CurrentCheckpointIndex-1))
					{
						stopHeli = true;
					}
					}
					if(CurrentCheckpointIndex == 1){ // Speak about where to drop chute
						LevelSoundManager.Instance.PlayLevelAVoiceOver(2,0f);
						LevelSoundManager.Instance.PlayLevelAVoiceOver(3,4f);
					}else if(CurrentCheckpointIndex == 2){ // Speak about where to drop chute
						LevelSoundManager.Instance.PlayLevelAVoiceOver(8,1f);
						LevelSoundManager.Instance.PlayLevelAVoiceOver(9,5f);
					}else if(CurrentCheckpointIndex == 4){ // Speak about where to drop chute
						LevelSoundManager.Instance.PlayLevelAVoiceOver(13,1f);
						LevelSoundManager.Instance.PlayLevelAVoiceOver(14,5f);
					}
					
					
					
				}else{
					
					// At the last waypoint Target is left unchanged, so the helicopter holds there
					// on later frames.
					if(!HasReachedFinaPoint)
					{
						HasReachedFinaPoint=true;
						
						
					}
					return;
				}
				
				
				Target=Path[CurrentCheckpointIndex];
			}
		}
	}
	
	public void GenerateTroop ()
	{
		// Each troop's target is the StartPoint child at that troop's index, so StartPoint needs
		// at least as many children as there are troops.
		if (NoOfTropsDeployed<TropsToDeploye.Length) {
			
			TropsToDeploye[NoOfTropsDeployed].GetComponent<DeployeTrops>().target=TropsToDeploye[NoOfTropsDeployed].GetComponent<DeployeTrops>().StartPoint.gameObject.transform.GetChild(NoOfTropsDeployed).transform;
			TropsToDeploye[NoOfTropsDeployed].SetActive (true);
			NoOfTropsDeployed++;
		}
		else{
			
			Debug.LogError ("Should finish level called ");
			GameState.GetInstance.shouldFinishLevel=true;
		}
	}
}
