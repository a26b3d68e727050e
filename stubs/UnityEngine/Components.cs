// Stand-in for the Unity engine: the components and services that the scripts use. It plays no
// sound and moves no bodies by itself: clips and sounds only keep time, forces are only summed,
// and contacts and animation events are sent by the host with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Texture2D : Object { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public struct LayerMask { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get { return GameObject.all.Where(obj => obj.tag == "MainCamera" && obj.activeInHierarchy).Select(obj => obj.GetComponent<Camera>()).FirstOrDefault(camera => camera != null && camera.enabled); }
		}
	}

	public class Collider : Behaviour { }
	public class Collider2D : Behaviour { }

	// The axis-aligned box of its center and size around its object, scaled by its scale.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// The nearest enabled box collider on an active object.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 ray = direction.normalized;
			// Only enabled box colliders count here, each treated as an axis-aligned box sized by
			// its own local scale, with its rotation and its parents' scale ignored. A box that
			// holds the origin is hit at distance 0. Unity instead tests every collider type at
			// its true orientation, and it skips colliders that the ray starts inside.
			foreach (BoxCollider box in GameObject.all.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<BoxCollider>()).Where(box => box.enabled))
			{
				Vector3 scale = box.transform.localScale;
				Vector3 center = box.transform.position + Vector3.Scale(box.center, scale);
				Vector3 half = Vector3.Scale(box.size, scale) / 2f;
				float near = 0f, far = hitInfo.collider == null ? maxDistance : hitInfo.distance;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float low = (center[axis] - Math.Abs(half[axis]) - origin[axis]) / ray[axis];
					float high = (center[axis] + Math.Abs(half[axis]) - origin[axis]) / ray[axis];
					if (float.IsNaN(low) || float.IsNaN(high))
						far = -1f;
					near = Math.Max(near, Math.Min(low, high));
					far = Math.Min(far, Math.Max(low, high));
				}
				if (near <= far)
					hitInfo = new RaycastHit { collider = box, distance = near };
			}
			return hitInfo.collider != null;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 totalForce, totalTorque;

		/// <summary>
		/// Forces are only summed into totalForce and never move the body, unlike Unity, where they
		/// change its velocity in the physics step.
		/// </summary>
		public void AddForce(Vector3 force) { totalForce += force; }
		public void AddRelativeForce(float x, float y, float z) { AddForce(transform.TransformDirection(new Vector3(x, y, z))); }
		public void AddRelativeTorque(float x, float y, float z) { totalTorque += transform.TransformDirection(new Vector3(x, y, z)); }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity, totalForce;

		/// <summary>
		/// As with Rigidbody, the force is only summed and velocity stays as it was set.
		/// </summary>
		public void AddForce(Vector2 force) { totalForce += force; }
	}

	// Moves its object as told, and stands on the ground plane y = 0.
	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get { return transform.position.y <= 0f; } }

		public void Move(Vector3 motion)
		{
			Vector3 start = transform.position, end = start + motion;
			end.y = Math.Max(end.y, 0f);
			velocity = Time.deltaTime > 0f ? (end - start) / Time.deltaTime : Vector3.zero;
			transform.position = end;
		}
	}

	public class ParticleSystem : Component
	{
		public int particleCount;

		public void Emit(int count) { particleCount += count; }
	}

	public enum AvatarIKGoal { RightHand }

	// Keeps its parameters; IK is solved by the renderer, which is not here.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, Mathf.Lerp(GetFloat(name), value, deltaTime / dampTime)); }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out float value) ? value : 0f; }
		public void SetBool(string name, bool value) { SetFloat(name, value ? 1f : 0f); }
		public bool GetBool(string name) { return GetFloat(name) != 0f; }
		public void SetTrigger(string name) { SetBool(name, true); }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
	}

	public class AnimationState
	{
		public float length, speed = 1f;
		internal bool on;
		float from;
		double at;

		// A clip that reaches its end stops and rewinds.
		public float time
		{
			get
			{
				float now = on ? from + (float)(Time.now - at) * speed : from;
				if (now < length)
					return now;
				on = false;
				return from = 0f;
			}
			set
			{
				from = value;
				at = Time.now;
			}
		}

		public float normalizedTime { get { return time / length; } }
		// Reads time first, which stops a clip that has reached its end.
		internal bool playing { get { return time >= 0f && on; } }

		internal void Stop()
		{
			on = false;
			time = 0f;
		}
	}

	// Legacy animation: clips by name, each keeping its own time.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState state) ? state : null; } }
		public bool isPlaying { get { return states.Values.Any(state => state.playing); } }

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }
		public bool IsPlaying(string name) { return this[name]?.playing == true; }
		/// <summary>
		/// This switches at once with no blend, unlike Unity's CrossFade, which fades the new clip
		/// in over a period.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }

		public void Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return;
			foreach (AnimationState other in states.Values.Where(other => other != state))
				other.Stop();
			state.time = state.time;
			state.on = true;
		}

		public void Stop()
		{
			foreach (AnimationState state in states.Values)
				state.Stop();
		}
	}

	// Plays for its clip's length, and no longer unless it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f, pitch = 1f;
		AudioClip playing;
		float from;
		double at;

		public float time
		{
			get { return playing ? from + (float)(Time.now - at) : from; }
			set
			{
				from = value;
				at = Time.now;
			}
		}

		public bool isPlaying { get { return playing && (loop || time < playing.length); } }

		public void Play()
		{
			time = from;
			playing = clip;
		}

		public void PlayOneShot(AudioClip clip)
		{
			// This replaces whatever was playing and restarts time at 0, unlike Unity, where a
			// one-shot plays over the current clip without stopping it.
			time = 0f;
			playing = clip;
		}

		public void Stop()
		{
			playing = null;
			from = 0f;
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1f;
	}

	public enum KeyCode { LeftControl }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	// What the host's caller sets: axes, held buttons and keys, and touches.
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly Dictionary<string, int> held = new Dictionary<string, int>();
		public static Touch[] touches = new Touch[0];

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetKey(KeyCode key, bool down) { SetButton(key.ToString(), down); }

		// A button pressed between frames goes down in the next one.
		public static void SetButton(string buttonName, bool down)
		{
			if (!down)
				held.Remove(buttonName);
			else if (!held.ContainsKey(buttonName))
				held[buttonName] = Time.frameCount + 1;
		}

		public static void ResetInputAxes()
		{
			axes.Clear();
			held.Clear();
			touches = new Touch[0];
		}

		/// <summary>
		/// An axis that was never set reads 0 here, unlike Unity, which throws for an axis that is
		/// not set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0f; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetButton(string buttonName) { return held.ContainsKey(buttonName); }
		public static bool GetButtonDown(string buttonName) { return held.TryGetValue(buttonName, out int frame) && frame == Time.frameCount; }
		public static bool GetKey(KeyCode key) { return GetButton(key.ToString()); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite overrideSprite;
	}
}
