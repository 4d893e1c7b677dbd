// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform. Nothing is drawn; the host (Host.cs) calls the scripts' messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead (Object o) => ReferenceEquals(o, null) || o.destroyed;
		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator == (Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator != (Object a, Object b) => !(a == b);

		/// <summary>Copies the GameObject's tree; references inside it point at the copies. The copy is active.</summary>
		public static Object Instantiate (Object original)
		{
			var map = new Dictionary<object, object>();
			// Only a GameObject can be passed, since the cast throws for anything else; Unity also
			// accepts a component and returns the matching component of the copy.
			GameObject copy = ((GameObject)original).CopyTree(map, null);
			foreach (var component in map.Values.OfType<Component>())
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(component, RePoint(field.GetValue(component), map));
			copy.name += "(Clone)";
			// An inactive original still gives an active copy here, whereas Unity's clone keeps
			// the original's active state.
			copy.self = true;
			Host.Switch(copy, true);
			return copy;
		}

		static object RePoint (object value, Dictionary<object, object> map)
		{
			if (value is Object && map.TryGetValue(value, out object copy)) return copy;
			if (!(value is Object[] array)) return value;
			var result = (Object[])array.Clone();
			for (int i = 0; i < result.Length; i++) result[i] = (Object)RePoint(result[i], map);
			return result;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj) => Host.doomed.Add(obj);

		/// <summary>
		/// Unity honours this only for a root object or a component on one, and warns otherwise;
		/// this stub marks the root of any object instead.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).transform.root.gameObject.keep = true;

		internal object Copy () => MemberwiseClone();
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, keep;

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		/// <summary>Calls OnDisable or Awake and OnEnable on the part of the tree whose state changes.</summary>
		public void SetActive (bool value)
		{
			if (value == self) return;
			if (!value) Host.Switch(this, false);
			self = value;
			if (value) Host.Switch(this, true);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy) Host.Wake(component);
			return component;
		}

		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();

		public void SendMessage (string methodName, object value = null)
		{
			foreach (var component in components.ToArray()) Host.Call(component, methodName, value);
		}

		/// <summary>
		/// This matches the whole name only; Unity also reads a name with slashes as a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find (string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public static GameObject[] FindGameObjectsWithTag (string tag) => Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

		internal GameObject CopyTree (Dictionary<object, object> map, Transform parent)
		{
			var copy = new GameObject(name) { tag = tag, self = self };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (var component in components.Where(c => !(c is Transform)))
			{
				var clone = (Component)component.Copy();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (var child in transform.children) child.gameObject.CopyTree(map, copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so changing it calls neither OnEnable nor OnDisable, whereas
		/// Unity's enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs to the first yield now; the host resumes it after each frame's Update.</summary>
		public void StartCoroutine (IEnumerator routine) => Host.StartCoroutine(this, routine);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			// Only world position and rotation are kept; Unity's parent setter also keeps the
			// world scale where it can.
			set
			{
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

		public Vector3 TransformPoint (Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		internal Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(localRotation) * ((parentTransform == null ? point : parentTransform.InverseTransformPoint(point)) - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		public void LookAt (Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		public void Rotate (Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
	}
}
