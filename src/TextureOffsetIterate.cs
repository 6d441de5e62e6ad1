/*
 * While iterate is set, scrolls the renderer's material texture every physics step by xOffset and
 * yOffset.
 */
using UnityEngine;

public class TextureOffsetIterate : MonoBehaviour 
{
	public float yOffset;
	public float xOffset = 0.01f;
	public bool  iterate = true;
	public Material mat;

	void  Start(){
		// .material gives this renderer its own instance, so the scrolling does not touch other
		// objects sharing the material.
		mat = GetComponent<Renderer>().material;
	}

	void FixedUpdate ()
	{
		if(iterate)
			mat.mainTextureOffset = new Vector2( mat.mainTextureOffset.x + xOffset , mat.mainTextureOffset.y + yOffset);
	}
}
