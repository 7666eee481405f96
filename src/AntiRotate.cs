using UnityEngine;

public class AntiRotate : MonoBehaviour
{
	private void Update()
	{
		// Cancels the parent's z rotation so this object stays upright.
		base.transform.localRotation = Quaternion.Euler(0f, 0f, 0f - base.transform.parent.localRotation.eulerAngles.z);
	}
}
