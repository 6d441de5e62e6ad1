/// <summary>
/// A helicopter control key held down, as ControlPanel reports it.
/// </summary>
public enum PressedKeyCode
{
	SpeedUpPressed,
	SpeedDownPressed,
	ForwardPressed,
	BackPressed,
	LeftPressed,
	RightPressed,
	TurnLeftPressed,
	TurnRightPressed
}
