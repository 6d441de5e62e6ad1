/*
 * Forwards each GUI pass to the Reporter on this object for drawing.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
	private Reporter reporter;

	void Awake (){
		reporter = gameObject.GetComponent<Reporter>();
	}

	void OnGUI(){

		reporter.OnGUIDraw();
	}
}
