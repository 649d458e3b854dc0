// Stand-in for the game engine (UnityEngine 4.x): objects, components and transforms. It holds
// only the members that the game's scripts, the tween replacement and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal virtual bool Dead => destroyed;

		public virtual string name { get; set; }

		public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var clone = CloneTree(source, null, map);
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, pair.Value, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.Awaken(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var clone = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.Attach(parent);
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (var c in source.components)
				if (!(c is Transform))
					map[c] = clone.Attach((Component)Create(c.GetType()));
			foreach (var child in source.transform.children)
				CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			// Only public instance fields that are not readonly are copied, walking base classes
			// up to Object, so a private field marked SerializeField keeps its constructor value
			// and a public field marked NonSerialized is still copied. Unity instead follows its
			// serialization rules.
			for (var t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly)
						f.SetValue(to, Copy(f.GetValue(from), map));
		}

		// References into the cloned hierarchy point at the clone; arrays, lists and serializable
		// classes are copied deep; everything else is kept.
		static object Copy(object value, Dictionary<object, object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out var mapped) ? mapped : o;
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Copy(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list)
					copy.Add(Copy(item, map));
				return copy;
			}
#pragma warning disable SYSLIB0050
			if (value != null && !(value is string) && value.GetType().IsClass && (value.GetType().Attributes & TypeAttributes.Serializable) != 0)
#pragma warning restore SYSLIB0050
			{
				var copy = Create(value.GetType());
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		internal static object Create(Type t) =>
			t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);

		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Dead;
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Host.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool before = activeInHierarchy;
			activeSelf = value;
			if (!before && activeInHierarchy)
				Host.Awaken(this);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Attach((Component)Create(typeof(T)));
			if (activeInHierarchy && !Host.loading)
				Host.Awaken(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		// Self included, active objects only.
		public T[] GetComponentsInChildren<T>() where T : Component =>
			Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));

		public void SendMessage(string methodName) => SendMessage(methodName, null);

		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.OfType<MonoBehaviour>().ToList())
				Host.Call(c, methodName, value);
		}

		public Animation animation => GetComponent<Animation>();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool Dead => destroyed || gameObject.destroyed;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
		public Animation animation => gameObject.animation;
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Host.Schedule(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Schedule(this, methodName, time, repeatRate);
		public void CancelInvoke() => Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);
		/// <summary>
		/// Nothing is returned here, unlike Unity, where StartCoroutine returns a Coroutine that
		/// can be yielded on or stopped.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get => parentTransform;
			// Only world position and rotation survive a reparent here and localScale is left as
			// it was, unlike Unity, which also adjusts the local scale to keep the world scale.
			set
			{
				var p = position;
				var r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		Vector3 Scale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.Scale, localScale);

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.Scale, localPosition);
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				var s = parentTransform.Scale;
				var l = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
				localPosition = new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}

namespace UnityScript.Lang
{
	// The scripting runtime's namespace, imported by DALSAREX_destroyThisTimed; none of it is used.
	public static class Extensions { }
}
