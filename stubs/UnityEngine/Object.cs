// Stand-in for UnityEngine.Object: names, Instantiate (deep clone), Destroy and Unity's "destroyed equals null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Cloner.Clone(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineHost.QueueDestroy(obj, Time.time + t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (g != null) g.transform.root.gameObject.keepOnLoad = true;
		}
	}

	// Deep copy of a GameObject tree for Instantiate; references into the tree are re-pointed to the clone.
	static class Cloner
	{
		static readonly object Skip = new object();
		internal static readonly Assembly StubAssembly = typeof(Object).Assembly;

		internal static Object Clone(Object orig)
		{
			if (orig == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component oc = orig as Component;
			GameObject og = oc != null ? oc.gameObject : orig as GameObject;
			if (og == null)
			{
				Object copy = (Object)CopyPlain(orig, orig.GetType(), null, 0);
				copy.name = orig.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			GameObject root;
			EngineHost.building++;
			try
			{
				root = CopyTree(og, map, made);
				root.name = og.name + "(Clone)";
				foreach (var kv in map)
					if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map, 0);
			}
			finally { EngineHost.building--; }
			foreach (GameObject g in made) g.asset = false;
			if (root.activeInHierarchy) EngineHost.Activate(root);
			return oc != null ? map[oc] : root;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
		{
			var g = new GameObject(src.name);
			made.Add(g);
			map[src] = g;
			g.tag = src.tag; g.layer = src.layer; g.selfActive = src.selfActive;
			Transform st = src.transform, dt = g.transform;
			dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
			map[st] = dt;
			foreach (Component c in src.comps)
				if (!(c is Transform) && !c.destroyed) map[c] = g.AddComponent(c.GetType());
			foreach (Transform child in st.kids)
				if (!child.gameObject.destroyed) CopyTree(child.gameObject, map, made).transform.SetParent(dt, false);
			return g;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			// Every field declared in this assembly counts as serialized here, private ones
			// included, unlike Unity, which copies only public fields and fields marked
			// SerializeField.
			return f.DeclaringType.Assembly == StubAssembly || f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					object v = CopyValue(f.GetValue(src), f.FieldType, map, depth);
					if (v != Skip) f.SetValue(dst, v);
				}
		}

		static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Type t = v.GetType();
			if (v is Object)
			{
				Object m;
				return map != null && map.TryGetValue((Object)v, out m) ? m : v;
			}
			if (t.IsValueType || v is string) return v;
			if (v is Delegate || depth > 7) return Skip;
			// Arrays of rank above one are shallow-cloned here, unlike Unity, which does not
			// serialize them, so its clone keeps what its own constructor set.
			if (t.IsArray && t.GetArrayRank() > 1) return ((Array)v).Clone();
			if (t.IsArray)
			{
				var a = (Array)v;
				var r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1); r.SetValue(e == Skip ? null : e, i); }
				return r;
			}
			if (v is IList && t.IsGenericType)
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object c = CopyValue(e, null, map, depth + 1); r.Add(c == Skip ? null : c); }
				return r;
			}
			// Dictionaries are copied entry by entry here, unlike Unity, which does not serialize
			// them, so there the clone keeps the dictionary its own constructor made.
			if (v is IDictionary && t.IsGenericType)
			{
				var r = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in (IDictionary)v) { object c = CopyValue(e.Value, null, map, depth + 1); r[e.Key] = c == Skip ? null : c; }
				return r;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == StubAssembly) return CopyPlain(v, t, map, depth + 1);
			return Skip;
		}

		static object CopyPlain(object v, Type t, Dictionary<Object, Object> map, int depth)
		{
			object r;
			try { r = Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { r = RuntimeHelpers.GetUninitializedObject(t); }
			for (Type b = t; b != null && b != typeof(Object) && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Plain objects get every instance field copied, private and readonly ones
					// included, unlike Unity, which copies only fields it serializes.
					if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral) continue;
					object c = CopyValue(f.GetValue(v), f.FieldType, map, depth);
					if (c != Skip) f.SetValue(r, c);
				}
			return r;
		}
	}
}
