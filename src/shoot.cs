using UnityEngine;

public class shoot : MonoBehaviour
{
	// The projectile in flight; missilehit destroys it on a hit.
	public static GameObject bulletshot;
}
