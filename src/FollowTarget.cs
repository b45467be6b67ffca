using UnityEngine;

/// <summary>
/// While enabled, walks its object towards target at speed units a second.
/// </summary>
public class FollowTarget : MonoBehaviour
{
	public Transform target;

	public float speed = 1f;

	void Update ()
	{
		transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
	}
}
