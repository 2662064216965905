// Stand-in for Unity's Camera, written for this project from its callers; plain, does the work the scripts rely on.
// A perspective camera looking down its transform's forward axis; WorldToScreenPoint and ScreenPointToRay are each
// other's inverse. Nothing is rendered.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float far = 1000f;
		public float orthographicSize = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// The enabled Camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		private float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0); } }

		// Screen pixels (origin bottom left); z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (Math.Abs(p.z) < 1e-6f) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, p.z);
			float nx = p.x / (p.z * TanHalf * aspect);
			float ny = p.y / (p.z * TanHalf);
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, p.z);
		}

		// From the camera's position through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			Vector3 local = new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}
