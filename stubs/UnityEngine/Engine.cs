// The stand-in's player loop, in place of the engine's: frames of 0.02 s that send Start,
// FixedUpdate and Update to the scene's behaviours, run coroutines and tweens, then destroy what
// was destroyed and load a pending scene. Messages are found by name, private ones included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const double FrameTime = 0.02;

		internal static long frame;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<KeyValuePair<float, GameObject>> doomed = new List<KeyValuePair<float, GameObject>>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		internal static string pendingScene;

		/// <summary>
		/// Exceptions thrown by messages, callbacks and button calls; each is logged and play goes on.
		/// </summary>
		public static int ExceptionCount;

		/// <summary>
		/// Set by Application.Quit; the host ends when it sees it.
		/// </summary>
		public static bool QuitRequested;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wake;
		}

		/// <summary>
		/// An empty scene at time 0, with no tweens, no resources cached and no input.
		/// </summary>
		public static void Reset()
		{
			frame = 0;
			objects.Clear();
			behaviours.Clear();
			doomed.Clear();
			routines.Clear();
			pendingScene = null;
			ExceptionCount = 0;
			QuitRequested = false;
			Resources.cache.Clear();
			Input.Clear();
			LeanTween.reset();
		}

		public static void Frame()
		{
			frame++;
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && Live(mb))
				{
					mb.started = true;
					Send(mb, "Start");
				}
			foreach (string msg in new string[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.started && Live(mb))
						Send(mb, msg);
			foreach (Routine r in routines.ToArray())
			{
				if (!Live(r.owner))
					routines.Remove(r);
				else if (Time.time >= r.wake)
					Step(r);
			}
			LeanTween.update();
			EndOfFrame();
			Input.Clear();
		}

		/// <summary>
		/// The scene's root objects, in the order they were made.
		/// </summary>
		public static GameObject[] Roots()
		{
			return objects.FindAll(go => go.transform.parent == null).ToArray();
		}

		static bool Live(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// The frame's deferred work: what was destroyed goes, then a pending scene loads.
		/// </summary>
		public static void EndOfFrame()
		{
			DestroyDue();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				foreach (GameObject go in Roots())
					if (!go.keep)
						DestroyNow(go);
				Prefab.LoadScene(name);
				DestroyDue();
			}
		}

		internal static void Destroy(GameObject go, float due)
		{
			doomed.Add(new KeyValuePair<float, GameObject>(due, go));
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<float, GameObject> d in doomed.ToArray())
				if (d.Key <= Time.time)
				{
					doomed.Remove(d);
					DestroyNow(d.Value);
				}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in go.components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken)
					Send(mb, "OnDestroy");
				c.destroyed = true;
				behaviours.Remove(mb);
			}
			go.transform.Reparent(null);
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>
		/// Awake for the behaviours of an active object and its active children, parents first.
		/// </summary>
		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				Awake(c);
			foreach (Transform child in go.transform.children.ToArray())
				Wake(child.gameObject);
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.awoken && !mb.destroyed)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
		}

		/// <summary>
		/// Sends a message to every behaviour that is awake, as the engine does before it quits.
		/// </summary>
		internal static void Broadcast(string msg)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.awoken && !mb.destroyed)
					Send(mb, msg);
		}

		static void Send(MonoBehaviour mb, string msg)
		{
			string key = mb.GetType().FullName + "." + msg;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
			{
				for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(msg, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			if (m != null)
				Invoke(() => m.Invoke(mb, null));
		}

		/// <summary>
		/// Runs game code; an exception is written to standard error with its stack and counted.
		/// </summary>
		public static void Invoke(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				ExceptionCount++;
				Console.Error.WriteLine("Exception: " + e);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more = false;
			Invoke(() => more = r.body.MoveNext());
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			// A plain yield waits for the next frame.
			r.wake = Time.time + (w == null ? (float)FrameTime / 2 : w.seconds);
		}
	}
}
