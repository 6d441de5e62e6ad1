using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the helicopter keys on every physics step and raises KeyPressed with the keys held, when
/// any is held. The keys are those of DummyHeli: W and S forward and back, A and D sideways, Q and
/// E turn, Z and X up and down.
/// </summary>
public class ControlPanel : MonoBehaviour {

	public event Action<PressedKeyCode[]> KeyPressed;

	static readonly KeyCode[] keys = { KeyCode.Z, KeyCode.X, KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.Q, KeyCode.E };
	static readonly PressedKeyCode[] codes = {
		PressedKeyCode.SpeedUpPressed, PressedKeyCode.SpeedDownPressed, PressedKeyCode.ForwardPressed, PressedKeyCode.BackPressed,
		PressedKeyCode.LeftPressed, PressedKeyCode.RightPressed, PressedKeyCode.TurnLeftPressed, PressedKeyCode.TurnRightPressed
	};

	void FixedUpdate () {
		List<PressedKeyCode> pressed = new List<PressedKeyCode> ();
		for (int i = 0; i < keys.Length; i++) {
			if (Input.GetKey (keys[i])) {
				pressed.Add (codes[i]);
			}
		}
		if (pressed.Count > 0 && KeyPressed != null) {
			KeyPressed (pressed.ToArray ());
		}
	}
}
