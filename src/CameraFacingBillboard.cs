/*
 * Each frame, turns this object to face the assigned camera, if one is set.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	public Camera m_Camera;

	void Update()
	{
		if(m_Camera != null)
		transform.LookAt(m_Camera.transform);
	}
}
