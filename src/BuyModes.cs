// SHELL: to be written
public enum BuyModes
{
	k_Standard,
}
