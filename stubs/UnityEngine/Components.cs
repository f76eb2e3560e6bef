// Stand-in for the Unity engine: renderers, the animator, audio and the camera. Nothing is drawn
// or heard; the components keep their state. Screen = world x 100 + half the screen size.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null) return camera;
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return new Vector3(position.x * 100f + Screen.width / 2f, position.y * 100f + Screen.height / 2f, position.z); }

		public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3((position.x - Screen.width / 2f) / 100f, (position.y - Screen.height / 2f) / 100f, position.z); }
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = cam.ScreenToWorldPoint(screenPoint);
			return true;
		}
	}
}
