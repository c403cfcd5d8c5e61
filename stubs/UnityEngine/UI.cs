// Stand-in for the engine's UI and event system (UnityEngine.UI, CanvasGroup,
// UnityEngine.EventSystems): components that hold what a screen shows and what a click calls.
// Nothing is drawn; the host's show command prints them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class RawImage : Graphic
	{
		public Texture texture;

		/// <summary>
		/// Sizes the rectangle to the texture.
		/// </summary>
		public void SetNativeSize()
		{
			if (texture != null)
				rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;
	}

	public class Dropdown : Behaviour
	{
		public List<OptionData> options = new List<OptionData>();
		public int value;

		public void ClearOptions()
		{
			options.Clear();
		}

		public class OptionData
		{
			public string text;

			public OptionData(string text) { this.text = text; }
		}
	}

	/// <summary>
	/// onClick holds "Type.Method" or "Type.Method(arg)", called when the button is clicked.
	/// </summary>
	public class Button : Behaviour
	{
		public string onClick;
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public GameObject selectedObject;
	}

	/// <summary>
	/// Each entry holds "Type.Method" or "Type.Method(arg)", called on that pointer event.
	/// </summary>
	public class EventTrigger : Behaviour
	{
		public string PointerDown;
		public string PointerUp;
		public string PointerClick;

		/// <summary>
		/// Calls "Type.Method(arg)" on the component of that type nearest to the object: itself,
		/// then its parents, then the rest of its instance. The argument is converted to the
		/// parameter's type.
		/// </summary>
		public static void Call(GameObject go, string call)
		{
			if (string.IsNullOrEmpty(call))
				return;
			Engine.Invoke(() =>
			{
				int dot = call.IndexOf('.');
				int open = call.IndexOf('(');
				string type = call.Substring(0, dot);
				string method = open < 0 ? call.Substring(dot + 1) : call.Substring(dot + 1, open - dot - 1);
				Component target = null;
				for (Transform t = go.transform; target == null && t != null; t = t.parent)
					target = t.gameObject.components.Find(c => c.GetType().Name == type);
				if (target == null)
					target = Array.Find(go.instanceRoot.GetComponentsInChildren<Component>(), c => c.GetType().Name == type);
				if (target == null)
					throw new InvalidOperationException(call + ": no " + type + " near " + go.name);
				MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
				if (m == null)
					throw new MissingMethodException(type, method);
				object[] args = null;
				if (open >= 0)
				{
					string arg = call.Substring(open + 1, call.Length - open - 2);
					args = new object[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
				}
				m.Invoke(target, args);
			});
		}
	}
}
