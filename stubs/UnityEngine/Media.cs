// Stand-in for the game engine (UnityEngine 4.x): camera, textures, GUITexture, renderer, light,
// particles, animation and audio. They draw and sound nothing; they hold the state a renderer or
// a mixer would show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox, Color }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public CameraClearFlags clearFlags;
		public Color backgroundColor;

		// The enabled camera on an active object tagged "MainCamera".
		public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		// Perspective projection from the camera's pose and field of view.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float half = (float)Math.Tan(fieldOfView * Math.PI / 360) * local.z;
			return new Vector3(0.5f + local.x / (half * Screen.width / Screen.height) / 2, 0.5f + local.y / half / 2, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class ParticleEmitter : Component
	{
		public int cleared;
		public void ClearParticles() => cleared++;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		public List<AnimationState> states = new List<AnimationState>();
		// The clip that plays, and the one queued after it.
		public string playing, queued;

		public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
		public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName, clip = clip });
		public AnimationClip GetClip(string name) => this[name]?.clip;

		public void CrossFade(string animation)
		{
			if (this[animation] == null) return;
			playing = animation;
			queued = null;
		}

		public void CrossFadeQueued(string animation) => queued = animation;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		// Every clip played once through PlayOneShot, in order.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
	}
}
