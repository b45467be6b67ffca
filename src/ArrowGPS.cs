using UnityEngine;

/// <summary>
/// Points the GPS arrow at the current target: the stand, the stop or the next passenger.
/// </summary>
public class ArrowGPS : MonoBehaviour
{
	public static GameObject target;

	void Update ()
	{
		if (target != null) {
			transform.LookAt (target.transform);
		}
	}
}
