/* 
 This camera smoothes out rotation around the y-axis and height.
 Horizontal Distance to the target is always fixed.
 
 There are many different ways to smooth the rotation but doing it this way gives you a lot of control over how the camera behaves.
   
 For every of those smoothed values we calculate the wanted value and the current value.
 Then we smooth it using the Lerp function.
 Then we apply the smoothed values to the transform's position.
 */

using UnityEngine;

namespace UnityStandardAssets.Utility
{
	/// <summary>
	/// Follows the target at a fixed horizontal distance. Yaw and height are damped; the camera
	/// always looks at the target.
	/// </summary>
	public class SmoothFollow : MonoBehaviour { 
		[SerializeField]
		private Transform target;
		[SerializeField]
		private float rotationDamping;
		[SerializeField]
		private float heightDamping;
		[SerializeField]
		private float distance =10.0f;
		[SerializeField]
		private float height = 5.0f ;

		// Use this for initialization
		void Start()
		{}

		/// <summary>
		/// Runs in LateUpdate so the target has finished moving this frame before the camera
		/// follows.
		/// </summary>
		void LateUpdate()
		{
			if(!target)
				return;
			
			// Calculate the current rotation angles
			var wantedRotationAngle = target.eulerAngles.y;
			var wantedHeight = target.position.y + height;
			
			var currentRotationAngle = transform.eulerAngles.y;
			var currentHeight = transform.position.y;
			
			// Damp the rotation around the y-axis
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			
			// Damp the height
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			
			// Convert the angle into a rotation
			var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
			
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			transform.position = target.position;
			// Steps back distance units along the damped yaw, for example 10 units behind when the
			// yaw is 0.
			transform.position -= currentRotation * Vector3.forward * distance;
			
			// Set the height of the camera
			transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
			
			// Always look at the target
			transform.LookAt (target);
		}
	}
}
