// Stand-in for the Unity engine's PlayerPrefs, physics, particle, audio, sprite, material and
// canvas types: written for this project from its callers, not Unity's code. Physics, rendering
// and audio output are not rebuilt: these keep the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	// Kept in playerprefs.txt in the working directory, written on each change, read at first use.
	public static class PlayerPrefs
	{
		static SortedDictionary<string, object> values;
		static string file = Path.Combine(Environment.CurrentDirectory, "playerprefs.txt");

		static SortedDictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new SortedDictionary<string, object>(StringComparer.Ordinal);
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						values[p[0]] = p[1] == "int" ? int.Parse(p[2]) : p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
					}
				return values;
			}
		}

		// Every key with its value, for the host's listing.
		public static IEnumerable<KeyValuePair<string, object>> All { get { return Values; } }

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			File.WriteAllLines(file, lines);
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
	}

	public static class Physics
	{
		// There is no physics scene: a ray hits nothing.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Quaternion rotation = Quaternion.identity;
		public RigidbodyConstraints constraints;
		public bool sleeping;
		public void MoveRotation(Quaternion rot) { rotation = rot; }
		public bool IsSleeping() { return sleeping; }
		public void WakeUp() { sleeping = false; }
	}

	public struct JointDrive
	{
		public float positionSpring, positionDamper;
	}

	public class ConfigurableJoint : Component
	{
		public Quaternion targetRotation = Quaternion.identity;
		public JointDrive angularXDrive;
	}

	public class Collider : Component { }

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	public class ParticleSystem : Component
	{
		public float startSpeed;
		public bool isPlaying;
		internal bool emissionEnabled = true;

		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
		}

		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		/// <summary>
		/// Emit does nothing in this stub, whereas Unity's emits the given count of particles at
		/// once.
		/// </summary>
		public void Emit(int count) { }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object { }

	// Prints one line for each clip it plays, and one when it stops.
	public class AudioSource : Component
	{
		public AudioClip clip;
		/// <summary>
		/// isPlaying stays true after Play until Stop is called; Unity's turns false by itself once
		/// a clip that does not loop has ended.
		/// </summary>
		public bool isPlaying;

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[sound] {0}: {1} {2:F2}", name, clip ? clip.name : "none", volumeScale));
		}

		public void Play()
		{
			isPlaying = true;
			PlayOneShot(clip);
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine("[sound] " + name + ": stop");
		}
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public int sortingOrder;
	}

	public class Material : Object
	{
		Dictionary<string, object> properties = new Dictionary<string, object>();
		public void SetFloat(string property, float value) { properties[property] = value; }
		public float GetFloat(string property) { return properties.TryGetValue(property, out object v) ? (float)v : 0f; }
		public void SetColor(string property, Color value) { properties[property] = value; }
		public Color GetColor(string property) { return properties.TryGetValue(property, out object v) ? (Color)v : new Color(0, 0, 0, 0); }
	}

	public static class RenderSettings
	{
		public static Material skybox = new Material { name = "Skybox" };
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}
