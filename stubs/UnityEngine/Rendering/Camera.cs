// Part of the stand-in for the Unity engine (stubs/UnityEngine): not the engine, but own code written from
// the project's callers. Cameras, the render callbacks and the hooks the loop calls; it draws nothing.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UnityEngine
{
	// A camera only as data: its projection maps screen pixels to the world and back.
	public class Camera : Behaviour
	{
		public delegate void CameraCallback(Camera cam);

		// Raised for every enabled camera each frame, before and after it "renders" (the built-in pipeline).
		public static CameraCallback onPreRender;
		public static CameraCallback onPostRender;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (var cam in FindObjectsOfType<Camera>())
					if (cam.gameObject.CompareTag("MainCamera")) return cam;
				return null;
			}
		}

		// A new camera is a perspective one, as in the engine.
		public bool orthographic { get; set; }
		/// <summary>
		/// These three are fixed at the engine's defaults for a new camera. Unity lets all three be
		/// set, so callers here can only read them.
		/// </summary>
		public float orthographicSize { get; } = 5f;
		public float fieldOfView { get; } = 60f;
		public float nearClipPlane { get; } = 0.3f;
		public RenderTexture targetTexture { get; set; }

		public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

		// Width over height of what the camera renders to.
		public float aspect
		{
			get => pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight;
		}

		// Half the view's height at a depth in front of the camera.
		float HalfHeight(float depth) => orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		// position: x, y in pixels, z the distance in front of the camera in world units.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfH = HalfHeight(position.z);
			float halfW = halfH * aspect;
			var local = new Vector3(
				(position.x / pixelWidth * 2f - 1f) * halfW,
				(position.y / pixelHeight * 2f - 1f) * halfH,
				position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfH = HalfHeight(local.z);
			float halfW = halfH * aspect;
			return new Vector3(
				(local.x / halfW + 1f) * 0.5f * pixelWidth,
				(local.y / halfH + 1f) * 0.5f * pixelHeight,
				local.z);
		}

		// A ray from the near plane through the screen point: along forward when orthographic, from the
		// camera's position when perspective.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.forward : (origin - transform.position).normalized;
			return new Ray(origin, direction);
		}
	}

	// Called by the core's loop (Engine.Step, Engine.Reset).
	internal static class RenderHooks
	{
		// The render step of a frame: each enabled camera on an active object gets its callbacks.
		internal static void Render()
		{
			foreach (var cam in Object.FindObjectsOfType<Camera>())
			{
				if (cam == null) continue;
				Camera.onPreRender?.Invoke(cam);
				Camera.onPostRender?.Invoke(cam);
			}
		}

		// Every static state of the rendering, UI, physics and audio stand-ins, as at a new start.
		internal static void Reset()
		{
			Camera.onPreRender = null;
			Camera.onPostRender = null;
			Shader.ResetStatics();
			SpriteRenderer.ResetStatics();
			Gizmos.color = Color.white;
			EventSystem.ResetStatics();
			Physics2D.ResetStatics();
		}
	}
}

namespace UnityEngine.Rendering
{
	public struct ScriptableRenderContext { }

	// No scriptable render pipeline is set, so these are never raised and keep no subscriber.
	public static class RenderPipelineManager
	{
		public static event Action<ScriptableRenderContext, Camera> beginCameraRendering { add { } remove { } }
		public static event Action<ScriptableRenderContext, Camera> endCameraRendering { add { } remove { } }
	}
}
