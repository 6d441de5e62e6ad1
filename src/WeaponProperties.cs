using UnityEngine;

// SHELL: to be written
public class WeaponProperties
{
	public class Weapons
	{
	}

	public class Grenade
	{
	}

	public class Armor
	{
	}
}
