using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	public Camera m_Camera;

	void Update()
	{
		// Only checks whether m_Camera is set, but always faces Camera.main.
		if(m_Camera != null)
		transform.LookAt(Camera.main.transform);
	}
}
