using UnityEngine;

/// <summary>
/// One weapon shot of the battle animations: the bullet and its two particle effects.
/// A value type: AnimationController keeps the loaded prefabs in fields it fills member by member.
/// </summary>
public struct Projectile
{
	public GameObject projectile;
	public GameObject shotParticule;
	public GameObject explosionParticule;
}
