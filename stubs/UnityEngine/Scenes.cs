// Stand-in for the engine's scene loading (UnityEngine.SceneManagement) and for the editor's
// prefab and scene files: Resources/<path>.json prefabs and Scenes/<name>.json scenes are built
// into objects, every serialized field bound, before any Awake runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		/// <summary>
		/// The build list: scene 0 starts the game.
		/// </summary>
		static readonly string[] build = { "Logo", "Start", "Scene/GameOverTrial" };

		/// <summary>
		/// Takes effect at the end of the frame: every root object not kept by DontDestroyOnLoad
		/// goes, then the scene's roots are created.
		/// </summary>
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }

		public static void LoadScene(int sceneBuildIndex) { LoadScene(build[sceneBuildIndex]); }
	}
}

namespace UnityEngine
{
	internal static class Prefab
	{
		internal static string Folder = AppContext.BaseDirectory;

		static Dictionary<string, Type> types;

		/// <summary>
		/// A prefab asset, kept out of the scene, or a fresh instance in the scene.
		/// </summary>
		internal static GameObject Load(string file, bool asset)
		{
			GameObject root = Build(ReadJson(file), asset)[0];
			if (asset)
				root.source = file;
			return root;
		}

		internal static void LoadScene(string name)
		{
			Build(ReadJson("Scenes/" + name + ".json"), false);
		}

		static JsonData ReadJson(string file)
		{
			return JsonMapper.ToObject(File.ReadAllText(Path.Combine(Folder, file)));
		}

		/// <summary>
		/// One object, or an array of root objects: all are built and bound, then the active ones
		/// wake, parents first.
		/// </summary>
		static List<GameObject> Build(JsonData data, bool asset)
		{
			List<GameObject> roots = new List<GameObject>();
			List<KeyValuePair<Component, JsonData>> fields = new List<KeyValuePair<Component, JsonData>>();
			if (data.IsArray)
				foreach (JsonData d in data)
					roots.Add(Create(d, null, asset, fields));
			else
				roots.Add(Create(data, null, asset, fields));
			foreach (KeyValuePair<Component, JsonData> f in fields)
				foreach (string key in f.Value.Keys)
					Set(f.Key, key, f.Value[key]);
			if (!asset)
				foreach (GameObject go in roots)
					Engine.Wake(go);
			return roots;
		}

		static GameObject Create(JsonData d, GameObject root, bool asset, List<KeyValuePair<Component, JsonData>> fields)
		{
			GameObject go = new GameObject((string)d["name"], asset);
			go.instanceRoot = root ?? go;
			if (d.Keys.Contains("active"))
				go.active = (bool)d["active"];
			if (d.Keys.Contains("components"))
				foreach (string key in d["components"].Keys)
				{
					Type t = FindType(key);
					Component c = typeof(Transform).IsAssignableFrom(t) ? go.transform : (Component)Activator.CreateInstance(t);
					if (c != go.transform)
						go.Attach(c);
					fields.Add(new KeyValuePair<Component, JsonData>(c, d["components"][key]));
				}
			if (d.Keys.Contains("children"))
				foreach (JsonData child in d["children"])
					Create(child, go.instanceRoot, asset, fields).transform.Reparent(go.transform);
			return go;
		}

		static Type FindType(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				foreach (Type t in typeof(Prefab).Assembly.GetTypes())
					if (typeof(Component).IsAssignableFrom(t))
						types[t.Name] = t;
			}
			Type found;
			if (!types.TryGetValue(name, out found))
				throw new InvalidDataException("No component type " + name);
			return found;
		}

		/// <summary>
		/// Sets a public field or settable property, inherited ones too, from its JSON value.
		/// </summary>
		internal static void Set(Component c, string member, JsonData value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy;
			FieldInfo f = c.GetType().GetField(member, flags);
			PropertyInfo p = f == null ? c.GetType().GetProperty(member, flags) : null;
			if (f == null && (p == null || !p.CanWrite))
				throw new InvalidDataException(c.GetType().Name + " has no field " + member);
			GameObject root = c.gameObject.instanceRoot;
			if (f != null)
				f.SetValue(c, Convert(value, f.FieldType, root));
			else
				p.SetValue(c, Convert(value, p.PropertyType, root));
		}

		/// <summary>
		/// A JSON value as the member's type: numbers, bools and strings as they are; vectors and
		/// colours from arrays; objects and components from a path in the file ("" its root) or
		/// "res:" and a prefab asset; textures, sprites, clips and text from a resource path;
		/// arrays and lists from JSON arrays.
		/// </summary>
		static object Convert(JsonData v, Type t, GameObject root)
		{
			if (v == null)
				return null;
			if (t == typeof(string))
				return v.IsString ? (string)v : v.ToString();
			if (t == typeof(bool))
				return (bool)v;
			if (t == typeof(int) || t == typeof(float) || t == typeof(double))
				return System.Convert.ChangeType(Number(v), t);
			if (t.IsEnum)
				return Enum.Parse(t, v.ToString());
			if (t == typeof(Vector2))
				return new Vector2(Number(v[0]), Number(v[1]));
			if (t == typeof(Vector3))
				return new Vector3(Number(v[0]), Number(v[1]), v.Count > 2 ? Number(v[2]) : 0f);
			if (t == typeof(Color))
				return new Color(Number(v[0]), Number(v[1]), Number(v[2]), v.Count > 3 ? Number(v[3]) : 1f);
			if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				IList list = t.IsArray ? (IList)Array.CreateInstance(e, v.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < v.Count; i++)
				{
					if (t.IsArray)
						list[i] = Convert(v[i], e, root);
					else
						list.Add(Convert(v[i], e, root));
				}
				return list;
			}
			string path = (string)v;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t.IsInterface)
			{
				GameObject go = path.StartsWith("res:") ? Resources.Load<GameObject>(path.Substring(4)) : path.Length == 0 ? root : root.transform.Find(path)?.gameObject;
				if (go == null)
					throw new InvalidDataException("No object " + path + " in " + root.name);
				if (t == typeof(GameObject))
					return go;
				object c = go.components.Find(x => t.IsInstanceOfType(x));
				if (c == null)
					throw new InvalidDataException("No " + t.Name + " on " + path + " in " + root.name);
				return c;
			}
			Object asset = Resources.Load(path, t);
			if (asset == null)
				throw new InvalidDataException("No resource " + path + " as " + t.Name);
			return asset;
		}

		static float Number(JsonData v)
		{
			return v.IsInt ? (int)v : v.IsLong ? (long)v : (float)(double)v;
		}
	}
}
