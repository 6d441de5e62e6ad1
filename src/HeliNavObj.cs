/*
 * Holds a public Transform named heli and a private range of 20, with no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeliNavObj : MonoBehaviour 
{
	public Transform heli;
	private float range =20;
}
