using UnityEngine;

/// <summary>
/// Shifts the render queue of this object's renderer material, or its projector material when there
/// is no renderer, by AddQueue so effects draw in a set order.
/// </summary>
public class ExplosionsShaderQueue : MonoBehaviour {
	private Renderer rend;
	
	public int AddQueue = 1;
	
	
	void Start () 
	{
		rend = GetComponent<Renderer>();
		if(rend != null)
		{
			// This changes the shared material, so every renderer using it is shifted; set from the
			// shader's own queue, so each new instance gives the same value.
			rend.sharedMaterial.renderQueue = rend.sharedMaterial.shader.renderQueue + AddQueue; 
		}else{
			Invoke("SetProjectorQueue", 0.1f);
		}
	}
	
	void SetProjectorQueue()
	{
		GetComponent<Projector>().material.renderQueue = GetComponent<Projector>().material.shader.renderQueue + AddQueue;
	}
	

	void OnDisable()
	{
		if(rend != null)
		{
			// -1 restores the shader's own queue.
			rend.sharedMaterial.renderQueue = -1; //STD instead!
		}
	}
}
