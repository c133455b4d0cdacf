// Stand-in of Unity's Standard Assets (MouseLook): Mouse X turns the character about the vertical
// axis, Mouse Y tilts the camera, the tilt held within 90 degrees up or down.
using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
	[Serializable]
	public class MouseLook
	{
		const float sensitivity = 2;
		float turn, tilt;

		public void Init(Transform character, Transform camera)
		{
			turn = character.localRotation.eulerAngles.y;
			tilt = camera.localRotation.eulerAngles.x;
			if (tilt > 180) tilt -= 360;
		}

		public void LookRotation(Transform character, Transform camera)
		{
			turn += Input.GetAxis("Mouse X") * sensitivity;
			tilt = Mathf.Clamp(tilt - Input.GetAxis("Mouse Y") * sensitivity, -90, 90);
			character.localRotation = Quaternion.Euler(0, turn, 0);
			camera.localRotation = Quaternion.Euler(tilt, 0, 0);
		}
	}
}
