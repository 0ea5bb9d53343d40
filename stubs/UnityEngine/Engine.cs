// The engine stand-in's own machinery (not a Unity type): the registry of objects, the frame loop,
// messages by name, activation, destruction, scene loading and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Renderer> renderers = new List<Renderer>();
		internal static readonly List<Animation> animations = new List<Animation>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		internal static List<Action> posted = new List<Action>();

		internal static bool building;
		internal static int frame;
		internal static double time;
		internal static int pendingLevel = -1;

		internal static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			else if (c is Collider) colliders.Add((Collider)c);
			else if (c is Renderer) renderers.Add((Renderer)c);
			else if (c is Animation) animations.Add((Animation)c);
			else if (c is Camera) cameras.Add((Camera)c);
		}

		// In the scene (not under a prefab), not destroyed, and active with all its parents.
		internal static bool Live(GameObject go)
		{
			if (ReferenceEquals(go, null) || go.destroyed) return false;
			for (Transform t = go.m_Transform; ; t = t.m_Parent) {
				if (!t.m_GameObject.m_Active) return false;
				if (ReferenceEquals(t.m_Parent, null)) return !t.m_GameObject.prefabRoot;
			}
		}

		internal static bool InScene(GameObject go)
		{
			return !go.destroyed && !go.m_Transform.root.m_GameObject.prefabRoot;
		}

		// ---- messages ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// The method with this name on the class or a base, public or not.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methodCache.TryGetValue(type, out byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			byName[name] = found;
			return found;
		}

		// Calls the script's method by name, if it has one; an exception is logged, not thrown.
		internal static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), message);
			if (m == null) return;
			object result;
			try {
				result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { arg }, null);
			} catch (Exception ex) {
				LogError(mb.GetType().Name + "." + message, ex);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && !mb.destroyed && Live(mb.m_GameObject)) mb.StartCoroutine(routine, message);
		}

		// The message to every awoken script on a live object (enabled or not, as Unity sends
		// trigger and visibility messages).
		internal static void SendToObject(GameObject go, string message, object arg, bool evenInactive = false)
		{
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.destroyed && (evenInactive || Live(go))) Send(mb, message, arg);
			}
		}

		static readonly HashSet<string> reported = new HashSet<string>();

		// Unity logs an exception thrown by a script and goes on; so does the stand-in.
		internal static void LogError(string where, Exception ex)
		{
			EngineHost.Errors.Add(where + ": " + ex.Message);
			Console.Error.WriteLine("error in " + where + ": " + ex.GetType().Name + ": " + ex.Message);
			// The stack trace is printed only the first time a given site and message occur
			// together, while Unity logs the trace with every exception.
			if (reported.Add(where + ex.Message)) Console.Error.WriteLine(ex.StackTrace);
		}

		internal static void LogError(string where, string message)
		{
			EngineHost.Errors.Add(where + ": " + message);
			Console.Error.WriteLine("error in " + where + ": " + message);
		}

		// ---- activity ----

		// Awake (once) and OnEnable for a script whose object is live.
		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) {
				mb.awoken = true;
				Send(mb, "Awake");
			}
			SyncEnabled(mb);
		}

		// OnEnable or OnDisable when the script's enabled-and-live state differs from what it was told.
		internal static void SyncEnabled(MonoBehaviour mb)
		{
			bool want = mb.m_Enabled && !mb.destroyed && Live(mb.m_GameObject);
			if (want == mb.onEnableSent) return;
			mb.onEnableSent = want;
			Send(mb, want ? "OnEnable" : "OnDisable");
		}

		// After SetActive or a new parent: tell the scripts below the object if it went live or stopped being live.
		internal static void LivenessChanged(GameObject go, bool was)
		{
			if (building) return;
			bool now = Live(go);
			if (was == now) return;
			List<GameObject> affected = new List<GameObject>();
			CollectActive(go, affected);
			foreach (GameObject g in affected) {
				if (now) {
					WakeParts(g);
					continue;
				}
				foreach (Component c in g.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) {
						StopAll(mb);
						SyncEnabled(mb);
					} else if (c is AudioSource) ((AudioSource)c).playing = false;
				}
			}
		}

		// An object that went live: Awake/OnEnable to its scripts, play-on-awake to its sources.
		static void WakeParts(GameObject g)
		{
			foreach (Component c in g.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && Live(g)) Wake(mb);
				else if (c is AudioSource) ((AudioSource)c).Awoken();
			}
		}

		static void CollectActive(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
				if (child.m_GameObject.m_Active) CollectActive(child.m_GameObject, into);
		}

		static void CollectAll(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.m_Transform.m_Children) CollectAll(child.m_GameObject, into);
		}

		// ---- coroutines ----

		internal static void Resume(Coroutine co)
		{
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception ex) {
				LogError(co.owner.GetType().Name + "." + co.methodName, ex);
				more = false;
			}
			if (co.finished) return;
			if (!more) {
				Finish(co);
				return;
			}
			object yielded = co.routine.Current;
			co.resumeFrame = frame + 1;
			co.resumeTime = -1;
			co.waitingOn = null;
			WaitForSeconds wait = yielded as WaitForSeconds;
			Coroutine inner = yielded as Coroutine;
			if (wait != null) co.resumeTime = time + wait.seconds;
			else if (inner != null && !inner.finished) {
				co.waitingOn = inner;
				inner.waiter = co;
			}
		}

		static void Finish(Coroutine co)
		{
			co.finished = true;
			co.owner.routines.Remove(co);
			Coroutine waiter = co.waiter;
			if (waiter != null && !waiter.finished && ReferenceEquals(waiter.waitingOn, co)) {
				waiter.waitingOn = null;
				Resume(waiter);
			}
		}

		internal static void Stop(Coroutine co)
		{
			if (co.finished) return;
			co.finished = true;
			co.owner.routines.Remove(co);
		}

		static void StopAll(MonoBehaviour mb)
		{
			foreach (Coroutine co in mb.routines.ToArray()) Stop(co);
		}

		static void RunCoroutines()
		{
			int n = coroutines.Count;
			for (int i = 0; i < n; i++) {
				Coroutine co = coroutines[i];
				if (co.finished || co.waitingOn != null || frame < co.resumeFrame) continue;
				if (co.resumeTime >= 0 && time < co.resumeTime - 1e-6) continue;
				Resume(co);
			}
			coroutines.RemoveAll(c => c.finished);
		}

		// ---- destruction ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (!ReferenceEquals(go, null)) {
				List<GameObject> all = new List<GameObject>();
				CollectAll(go, all);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour) Retire((MonoBehaviour)c);
				foreach (GameObject g in all) {
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
				Transform parent = go.m_Transform.m_Parent;
				if (!ReferenceEquals(parent, null)) parent.m_Children.Remove(go.m_Transform);
			} else if (comp is Transform) {
				LogError("Object.Destroy", "Destroying the transform component is not allowed.");
			} else if (!ReferenceEquals(comp, null)) {
				if (comp is MonoBehaviour) Retire((MonoBehaviour)comp);
				comp.destroyed = true;
				comp.m_GameObject.components.Remove(comp);
			} else obj.destroyed = true;
		}

		// A script going away: its coroutines stop, then OnDisable (if it was enabled) and OnDestroy.
		static void Retire(MonoBehaviour mb)
		{
			StopAll(mb);
			if (mb.onEnableSent) {
				mb.onEnableSent = false;
				Send(mb, "OnDisable");
			}
			if (mb.awoken) Send(mb, "OnDestroy");
		}

		static void RunDestroys()
		{
			if (pendingDestroys.Count == 0) return;
			KeyValuePair<Object, double>[] due = pendingDestroys.ToArray();
			pendingDestroys.Clear();
			foreach (KeyValuePair<Object, double> d in due) {
				if (d.Value <= time + 1e-6) DestroyNow(d.Key);
				else if (!d.Key.destroyed) pendingDestroys.Add(d);
			}
		}

		// Drops destroyed objects from the registry.
		static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			scripts.RemoveAll(o => o.destroyed);
			colliders.RemoveAll(o => o.destroyed);
			renderers.RemoveAll(o => o.destroyed);
			animations.RemoveAll(o => o.destroyed);
			cameras.RemoveAll(o => o.destroyed);
		}

		// ---- scenes ----

		internal static void LoadScene(int index)
		{
			pendingLevel = -1;
			Action build;
			if (!builders.TryGetValue(index, out build)) throw new ArgumentException("Level " + index + " has no scene builder (EngineHost.RegisterScene)");
			List<GameObject> survivors = new List<GameObject>();
			List<GameObject> prefabs = new List<GameObject>();
			foreach (GameObject go in objects.ToArray()) {
				if (go.destroyed || !ReferenceEquals(go.m_Transform.m_Parent, null)) continue;
				if (go.prefabRoot) prefabs.Add(go);
				else if (go.keepOnLoad) survivors.Add(go);
				else DestroyNow(go);
			}
			// Prefabs stay usable through the references that scripts hold, but leave the registry.
			foreach (GameObject p in prefabs) {
				List<GameObject> all = new List<GameObject>();
				CollectAll(p, all);
				foreach (GameObject g in all) {
					objects.Remove(g);
					foreach (Component c in g.components) Unregister(c);
				}
			}
			Compact();
			int firstNew = objects.Count;
			building = true;
			try {
				build();
			} catch (Exception ex) {
				LogError("EngineHost.LoadScene(" + index + ")", ex);
			} finally {
				building = false;
			}
			for (int i = firstNew, n = objects.Count; i < n; i++)
				if (Live(objects[i])) WakeParts(objects[i]);
			foreach (GameObject s in survivors) {
				if (!Live(s)) continue;
				List<GameObject> live = new List<GameObject>();
				CollectActive(s, live);
				foreach (GameObject g in live) SendToObject(g, "OnLevelWasLoaded", index);
			}
		}

		static void Unregister(Component c)
		{
			if (c is MonoBehaviour) scripts.Remove((MonoBehaviour)c);
			else if (c is Collider) colliders.Remove((Collider)c);
			else if (c is Renderer) renderers.Remove((Renderer)c);
			else if (c is Animation) animations.Remove((Animation)c);
			else if (c is Camera) cameras.Remove((Camera)c);
		}

		// ---- the frame ----

		internal static void Step()
		{
			frame++;
			time += EngineHost.FrameTime;

			List<Action> actions = posted;
			posted = new List<Action>();
			foreach (Action a in actions) {
				try {
					a();
				} catch (Exception ex) {
					MethodBase site = ex.TargetSite;
					LogError(site != null ? site.DeclaringType.Name + "." + site.Name : "EngineHost.Post", ex);
				}
			}

			RunScripts(null, true);
			// FixedUpdate and the trigger pass run exactly once per frame here, while Unity runs
			// FixedUpdate zero or more times per frame on its own fixed timestep.
			RunScripts("FixedUpdate", false);
			Physics.RunTriggers();
			RunScripts("Update", true);
			RunCoroutines();
			float dt = EngineHost.FrameTime;
			for (int i = 0; i < animations.Count; i++) animations[i].Advance(dt);
			RunScripts("LateUpdate", false);
			Renderer.RunVisibility();
			RunDestroys();
			Compact();
			if (pendingLevel < 0) return;
			if (builders.ContainsKey(pendingLevel)) LoadScene(pendingLevel);
			else {
				LogError("Application.LoadLevel", "Level " + pendingLevel + " couldn't be loaded because it has no scene builder");
				pendingLevel = -1;
			}
		}

		// Update-like messages to enabled scripts on live objects; lazyStart gives Start first to a
		// script that has not had it yet (with no message, only that).
		static void RunScripts(string message, bool lazyStart)
		{
			int n = scripts.Count;
			for (int i = 0; i < n; i++) {
				MonoBehaviour mb = scripts[i];
				if (!mb.awoken || !mb.m_Enabled || mb.destroyed || !Live(mb.m_GameObject)) continue;
				if (!mb.started) {
					if (!lazyStart) continue;
					mb.started = true;
					Send(mb, "Start");
					if (message == null || !mb.m_Enabled || mb.destroyed || !Live(mb.m_GameObject)) continue;
				}
				if (message != null) Send(mb, message);
			}
		}

		internal static void SendToAll(string message)
		{
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (mb.awoken && !mb.destroyed && Live(mb.m_GameObject)) Send(mb, message);
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool placed)
		{
			if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (ReferenceEquals(source, null) && original is Component) source = ((Component)original).m_GameObject;
			if (ReferenceEquals(source, null)) {
				Object copy = CloneAsset(original);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<MonoBehaviour> scriptSources = new List<MonoBehaviour>();
			GameObject root = CloneTree(source, null, map, scriptSources);
			root.name = source.name + "(Clone)";
			root.m_Transform.m_LocalPosition = placed ? position : source.m_Transform.position;
			root.m_Transform.m_LocalRotation = placed ? rotation : source.m_Transform.rotation;
			foreach (MonoBehaviour src in scriptSources) CopyFields(src, map[src], src.GetType(), map, 0);
			if (!building && Live(root)) LivenessChanged(root, false);
			return map[original];
		}

		static Object CloneAsset(Object original)
		{
			if (original is Material) return new Material((Material)original);
			if (original is Mesh) return ((Mesh)original).Copy();
			// Only materials and meshes can be cloned as assets, and any other asset type throws,
			// while Unity can instantiate any Object, such as a ScriptableObject.
			throw new ArgumentException("Instantiate cannot clone a " + original.GetType().Name);
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<MonoBehaviour> scriptSources)
		{
			GameObject copy = new GameObject(source.name);
			copy.m_Active = source.m_Active;
			copy.tag = source.tag;
			copy.layer = source.layer;
			Transform st = source.m_Transform, ct = copy.m_Transform;
			ct.m_LocalPosition = st.m_LocalPosition;
			ct.m_LocalRotation = st.m_LocalRotation;
			ct.m_LocalScale = st.m_LocalScale;
			if (!ReferenceEquals(parent, null)) {
				ct.m_Parent = parent;
				parent.m_Children.Add(ct);
			}
			map[source] = copy;
			map[st] = ct;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component cc;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) {
					MonoBehaviour fresh = (MonoBehaviour)Activator.CreateInstance(c.GetType(), true);
					fresh.m_Enabled = mb.m_Enabled;
					scriptSources.Add(mb);
					cc = fresh;
				} else cc = c.CloneComponent();
				Attach(copy, cc);
				map[c] = cc;
			}
			foreach (Transform child in st.m_Children.ToArray()) CloneTree(child.m_GameObject, ct, map, scriptSources);
			return copy;
		}

		static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();

		// The fields Unity would serialize: public or [SerializeField], not [NonSerialized], of a
		// serializable type; a script's own fields stop at MonoBehaviour.
		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (serializedFields.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (Serializable(f.FieldType, true)) list.Add(f);
				}
			serializedFields[type] = fields = list.ToArray();
			return fields;
		}

		static bool Serializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowCollection && Serializable(t.GetGenericArguments()[0], false);
			if (t.IsValueType) return t.Namespace == "UnityEngine" || (Marked(t) && !t.IsGenericType && !(t.Namespace ?? "").StartsWith("System"));
			return Marked(t) && !t.IsAbstract && !t.IsGenericType && !typeof(IEnumerable).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}

		static bool Marked(Type t) { return t.IsDefined(typeof(SerializableAttribute), false); }

		static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(type)) f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map, depth));
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (value == null) return null;
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (type.IsArray) {
				Array a = (Array)value;
				Type et = type.GetElementType();
				Array copy = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), et, map, depth), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				Type et = type.GetGenericArguments()[0];
				IList list = (IList)value, copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(CopyValue(item, et, map, depth));
				return copy;
			}
			if (type.IsValueType || value is string) return value;
			if (depth >= 7) return null;
			object inner = Activator.CreateInstance(value.GetType(), true);
			CopyFields(value, inner, value.GetType(), map, depth + 1);
			return inner;
		}
	}
}
