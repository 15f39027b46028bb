// the values are PowerupParticle's (its prefab index is the value - 2) and the crystal's 7 (PlayerNetwork.SlowedByCrystal)
public enum PowerupType
{
	None = 0,
	Bucket = 2,
	Herb = 3,
	Horseshoe = 4,
	Immunity = 5,
	SurfaceImmunity = 6,
	Crystal = 7
}
