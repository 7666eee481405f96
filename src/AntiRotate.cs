/*
 * Each frame cancels the parent's Z rotation, so this object stays upright.
 */
using UnityEngine;

public class AntiRotate : MonoBehaviour
{
	private void Update()
	{
		transform.localRotation = Quaternion.Euler(0f, 0f, -transform.parent.localRotation.eulerAngles.z);
	}
}
