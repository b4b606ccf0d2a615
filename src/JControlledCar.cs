using UnityEngine;

/// <summary>
/// The player car. The effect objects are set on it in the scene and shared when it wakes, as
/// they may start inactive.
/// </summary>
public class JControlledCar : MonoBehaviour
{
	public static int currentlevel;
	public static int zombieskilled;
	public static bool stopvehicle;
	public static GameObject hurteffect;
	public static GameObject destoyproceed;
	public static GameObject welldone;

	public GameObject hurteffectObject;
	public GameObject destoyproceedObject;
	public GameObject welldoneObject;

	void Awake () {
		hurteffect = hurteffectObject;
		destoyproceed = destoyproceedObject;
		welldone = welldoneObject;
	}
}
