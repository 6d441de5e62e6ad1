/*
 * Scales an element up as its screen x position nears the horizontal centre, and restores the
 * start scale outside a band of 0.66 screen widths on either side.
 */
using UnityEngine;

public class Scrollitems : MonoBehaviour
{
	Vector3 orignalScale;
	
	float area;
	
	// Use this for initialization
	void Start ()
	{
		orignalScale = transform.localScale;
		
		area = Screen.width * 0.66f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (transform.position.x < Screen.width * 0.5f - area || transform.position.x > Screen.width * 0.5f + area) {
			transform.localScale = orignalScale;
		} else {
			float distanceX = Mathf.Abs (transform.position.x - Screen.width * 0.5f);
			
			distanceX = area - distanceX;
			
			// At the centre the factor is 1.5; at a third of the band from the centre it drops to
			// 1.0, and beyond that the clamp holds it at 1.
			transform.localScale = orignalScale * Mathf.Clamp (1.5f * (distanceX / area), 1f, 1.5f);
		}
	}
}
