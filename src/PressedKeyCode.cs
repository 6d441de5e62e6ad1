// SHELL: to be written
public enum PressedKeyCode
{
}
