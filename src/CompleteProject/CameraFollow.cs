using UnityEngine;

namespace CompleteProject
{
    public class CameraFollow : MonoBehaviour
    {
        /// <summary>
        /// If no target is set in Start, the camera eases toward its own starting position.
        /// </summary>
        public Transform target;        // The position that that camera will be following.
        private Vector3 offset;                           // The initial offset from the target.
		public float smoothing = 5f;    // The speed with which the camera will be following.

        void Start()
        {
            if (target != null)
            {
                // Calculate the initial offset.
                offset = transform.position - target.position;
            }
            else
            {
                // With no target, offset holds an absolute position instead of a relative one.
                offset = transform.position;
				SNLog.Log ("CameraFollow class Target is null");
            }
        }


        void FixedUpdate()
        {
            if (target != null)
            {
                // Create a postion the camera is aiming for based on the offset from the target.
                Vector3 targetCamPos = target.position + offset;

                // Smoothly interpolate between the camera's current position and it's target position.
                transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
            }
            else
            {
                // Treats offset as a world position, so the camera settles where it started.
                Vector3 targetCamPos = offset;

                // Smoothly interpolate between the camera's current position and it's target position.
                transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
            }
        }
    }
}
