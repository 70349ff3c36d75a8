// Stand-in for the Unity engine: the running scene, the frame loop, messages, coroutines, cloning and level loads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static int pendingLevel = -1;
		static readonly Dictionary<(Type, string), List<MethodInfo>> methods = new Dictionary<(Type, string), List<MethodInfo>>();

		static List<MethodInfo> Methods(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out List<MethodInfo> found))
			{
				found = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name) found.Add(m);
				methods[(type, name)] = found;
			}
			return found;
		}

		/// <summary>Calls the method of that name whose parameter fits the argument; true when one was found.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo target = null;
			foreach (MethodInfo m in Methods(mb.GetType(), name))
			{
				ParameterInfo[] p = m.GetParameters();
				if (hasArg && p.Length == 1 && (arg == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(arg))) { target = m; break; }
				if (p.Length == 0 && target == null) target = m;
			}
			if (target == null) return false;
			try
			{
				target.Invoke(mb, target.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) received |= Send(mb, name, arg, hasArg);
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) live.Add(mb);
			return live;
		}

		/// <summary>A behaviour disabled or destroyed by an earlier one's message is skipped.</summary>
		static void Broadcast(string name, object arg = null, bool hasArg = false)
		{
			foreach (MonoBehaviour mb in Live())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, name, arg, hasArg);
		}

		internal static void Advance(MonoBehaviour owner, Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { c.done = true; owner.coroutines.Remove(c); return; }
			c.resumeFrame = Time.frameCount + 1;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.exactTime + w.seconds : 0;
		}

		/// <summary>One frame: Start, fixed steps, Update, coroutines, one OnGUI pass, destroys, then a pending level load.</summary>
		internal static void Frame(float dt)
		{
			foreach (MonoBehaviour mb in Live())
				if (!mb.started) { mb.started = true; Send(mb, "Start", null, false); }

			Time.deltaTime = dt * Time.timeScale;
			Time.exactTime += Time.deltaTime;
			Time.fixedAccumulator += Time.deltaTime;
			// The catch-up loop has no limit in this stub, whereas Unity caps the time one frame
			// may simulate at Time.maximumDeltaTime.
			while (Time.timeScale > 0 && Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
			{
				Time.fixedAccumulator -= Time.fixedDeltaTime;
				float frameDelta = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				foreach (GameObject go in objects.ToArray())
				{
					Rigidbody body = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
					if (body != null) body.Step(Time.fixedDeltaTime);
				}
				Time.deltaTime = frameDelta;
			}

			// This stub sends no LateUpdate after Update, unlike Unity, which sends it every
			// frame.
			Broadcast("Update");

			foreach (GameObject go in objects.ToArray())
				foreach (Component comp in go.components.ToArray())
					if (comp is MonoBehaviour mb && go.activeInHierarchy)
						foreach (Coroutine c in mb.coroutines.ToArray())
							if (!c.done && Time.frameCount >= c.resumeFrame && Time.exactTime + 1e-5 >= c.resumeAt && !mb.destroyed)
								Advance(mb, c);

			GUI.BeginFrame();
			// Unity calls OnGUI once per GUI event, with separate layout and repaint passes, so
			// this stub makes fewer calls per frame.
			Broadcast("OnGUI");
			GUI.click = null;

			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			Input.EndFrame();
			Time.frameCount++;

			if (pendingLevel >= 0) LoadLevel();
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent here, unlike Unity, which sends them to the
		/// destroyed object's behaviours.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				go.transform.parent = null;
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void LoadLevel()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevel = level;
			if (Host.SceneBuilder != null) Host.SceneBuilder(level);
			Broadcast("OnLevelWasLoaded", level, true);
		}

		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// References inside the cloned tree point at the clones, as the engine remaps them.
			foreach (Object o in map.Values)
				if (o is MonoBehaviour mb)
					for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (f.GetValue(mb) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(mb, mapped);
			foreach (Object o in map.Values)
				if (o is MonoBehaviour mb) Send(mb, "Awake", null, false);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.inScene = true;
			clone.tag = source.tag;
			clone.SetActive(source.activeSelf);
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.parent = parent;
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)c.Copy();
				copy.gameObject = clone;
				if (copy is MonoBehaviour mb) { mb.started = false; mb.coroutines = new List<Coroutine>(); }
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		internal static void Reset()
		{
			objects.Clear();
			toDestroy.Clear();
			pendingLevel = -1;
		}
	}
}
