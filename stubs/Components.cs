// Stand-in for the Unity engine (plain, not Unity): the animator with the clips that the player hands
// over, audio, renderers, text and 2D bodies.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A state's clip: when it ends (length divided by the animator's speed), its events are sent to
	/// the animator's GameObject in order, then onEnd runs.
	/// </summary>
	public class AnimationClip
	{
		public readonly float length;
		public readonly string[] events;
		public Action<Animator> onEnd;

		public AnimationClip(float length, params string[] events)
		{
			this.length = length;
			this.events = events;
		}
	}

	public struct AnimatorStateInfo
	{
		private readonly string state;
		public readonly float normalizedTime;

		internal AnimatorStateInfo(string state, float normalizedTime)
		{
			this.state = state;
			this.normalizedTime = normalizedTime;
		}

		public bool IsName(string name)
		{
			return name == state;
		}
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		public string currentState { get; private set; }
		private float elapsed;
		private bool bEnded;

		public void Play(string stateName)
		{
			if (stateName == currentState) return;
			currentState = stateName;
			elapsed = 0;
			bEnded = false;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Engine.clips.TryGetValue(currentState ?? "", out AnimationClip clip);
			return new AnimatorStateInfo(currentState, clip == null ? 1f : elapsed / clip.length);
		}

		internal void Advance(float deltaTime)
		{
			if (bEnded || currentState == null || !Engine.clips.TryGetValue(currentState, out AnimationClip clip)) return;
			elapsed += deltaTime * speed;
			if (elapsed < clip.length - 0.0001f) return;
			bEnded = true;
			foreach (string methodName in clip.events) gameObject.SendMessage(methodName);
			clip.onEnd?.Invoke(this);
		}
	}

	public class AudioClip : Object
	{
		public readonly float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float pitch { get; set; } = 1f;
		private AudioClip playing;
		private int startFrame;

		public bool isPlaying => playing != null && playing == clip && (loop || Engine.frame < startFrame + playing.length * Engine.framesPerSecond);

		public void Play()
		{
			playing = clip;
			startFrame = Engine.frame;
		}
	}

	public class Texture : Object
	{
		public Texture(string name)
		{
			this.name = name;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		private readonly System.Collections.Generic.Dictionary<string, float> floats = new System.Collections.Generic.Dictionary<string, float>();

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			return floats.TryGetValue(propertyName, out float value) ? value : 0f;
		}
	}

	public class Renderer : Behaviour
	{
		private Material ownMaterial;
		public Material material => ownMaterial ??= new Material();
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
	}

	public enum ForceMode2D
	{
		Impulse
	}

	public class Rigidbody2D : Component
	{
		public float mass { get; set; } = 1f;
		public float gravityScale { get; set; } = 1f;
		private Vector2 velocity;

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity = new Vector2(velocity.x + force.x / mass, velocity.y + force.y / mass);
		}

		internal void Fall(float deltaTime)
		{
			if (gravityScale <= 0) return;
			velocity = new Vector2(velocity.x, velocity.y - 9.81f * gravityScale * deltaTime);
			transform.position = transform.position + new Vector3(velocity.x * deltaTime, velocity.y * deltaTime, 0);
		}
	}

	public class CircleCollider2D : Behaviour
	{
	}

	public class Collision2D
	{
		public GameObject gameObject { get; }

		public Collision2D(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
	}
}
