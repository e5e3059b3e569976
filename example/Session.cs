// The player's side of a session: each command becomes the frames and input the engine would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// Turns one text command at a time into calls on Engine, and every command ends by running at
	/// least one frame, so the next command sees the state the frames left behind.
	/// </summary>
	public static class Session
	{
		/// <summary>
		/// The number of Moved frames that Drag and Pinch spread their motion over; with 10, each
		/// frame covers a tenth of the distance.
		/// </summary>
		const int DragFrames = 10;

		/// <summary>
		/// Begin- and end-drag handlers of the scroll views, wired by the scene builders.
		/// </summary>
		public static readonly Dictionary<GameObject, Action[]> ScrollHandlers = new Dictionary<GameObject, Action[]>();

		/// <summary>
		/// Reads until the reader runs dry or a quit is requested, skipping blank lines and lines
		/// starting with '#'. A failing command only prints its message, so the remaining lines
		/// still run.
		/// </summary>
		public static void Run(TextReader commands)
		{
			string line;
			// The line is read before the quit flag is checked, so after a quit the line just read
			// is dropped.
			while ((line = commands.ReadLine()) != null && !Engine.QuitRequested)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				try
				{
					Execute(line);
				}
				catch (Exception e)
				{
					Console.WriteLine("[session] " + e.Message);
				}
			}
		}

		public static void Execute(string line)
		{
			// The split is at the first space only, so the argument keeps its inner spaces: "drag
			// Panel/Item to Panel/Slot" gives "drag" and "Panel/Item to Panel/Slot".
			string[] parts = line.Split(new[] { ' ' }, 2);
			string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
			switch (parts[0])
			{
				case "wait": Engine.RunSeconds(Number(arg)); break;
				case "click": Click(arg); break;
				case "tap": Tap(arg); break;
				case "drag":
					// With " to ", the drag ends on the target's screen point. Without it, the
					// last word is a world-space x offset, so "drag Ball 2.5" ends 2.5 units to
					// the right of Ball's centre. In that form the argument needs a space before
					// the number.
					int to = arg.IndexOf(" to ", StringComparison.Ordinal);
					if (to >= 0) Drag(arg.Substring(0, to), ScreenPoint(Find(arg.Substring(to + 4))));
					else
					{
						int space = arg.LastIndexOf(' ');
						string path = arg.Substring(0, space);
						Vector3 world = WorldPoint(Find(path)) + new Vector3(Number(arg.Substring(space + 1)), 0, 0);
						Drag(path, Camera.main.WorldToScreenPoint(world));
					}
					break;
				case "pinch": Pinch(Number(arg)); break;
				case "slide":
					// As with scroll below, the number is the last word and everything before it
					// is the path, so paths may contain spaces.
					int s = arg.LastIndexOf(' ');
					Slide(arg.Substring(0, s), Number(arg.Substring(s + 1)));
					break;
				case "scroll":
					int sc = arg.LastIndexOf(' ');
					Scroll(arg.Substring(0, sc), Number(arg.Substring(sc + 1)));
					break;
				// The parse ignores case, so "escape" matches KeyCode.Escape, and a name that is
				// not in the enum throws.
				case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
				// A frame is run right away so that the pause state is in effect before the next
				// command.
				case "pause": Engine.Pause(true); Engine.RunFrame(); break;
				case "resume": Engine.Pause(false); Engine.RunFrame(); break;
				case "show": Console.WriteLine(Describe(Find(arg))); break;
				case "tree": Tree(arg); break;
				default: throw new ArgumentException("unknown command: " + parts[0]);
			}
		}

		/// <summary>
		/// The invariant culture makes "0.5" parse the same on every machine locale.
		/// </summary>
		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>
		/// Turns a missing object into an exception that names the path, and Run prints that
		/// message.
		/// </summary>
		public static GameObject Find(string path)
		{
			GameObject go = Engine.FindAny(path);
			if (go == null) throw new ArgumentException("no object at " + path);
			return go;
		}

		/// <summary>
		/// A UI click: the button's onClick runs if it is active and interactable.
		/// </summary>
		public static void Click(string path)
		{
			// A refused click still runs a frame, so a command takes the same number of frames
			// whether or not it succeeds.
			Button button = Find(path).GetComponent<Button>();
			if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
			{
				Console.WriteLine("[session] " + path + " cannot be clicked");
			}
			else
			{
				Engine.UIClick(button.onClick.Invoke);
			}
			Engine.RunFrame();
		}

		/// <summary>
		/// Picks the first of these that exists: the 2D collider's bounds centre, the 3D
		/// collider's, the renderer's, and finally the transform position.
		/// </summary>
		static Vector3 WorldPoint(GameObject go)
		{
			Collider2D c2 = go.GetComponent<Collider2D>();
			if (c2 != null) return c2.bounds.center;
			Collider c3 = go.GetComponent<Collider>();
			if (c3 != null) return c3.bounds.center;
			Renderer r = go.GetComponent<Renderer>();
			return r != null ? r.bounds.center : go.transform.position;
		}

		public static Vector3 ScreenPoint(GameObject go)
		{
			return Camera.main.WorldToScreenPoint(WorldPoint(go));
		}

		static Touch TouchAt(int finger, Vector2 p, Vector2 delta, TouchPhase phase)
		{
			return new Touch { fingerId = finger, position = p, deltaPosition = delta, phase = phase };
		}

		/// <summary>
		/// Pressed for one frame over the object, then released.
		/// </summary>
		public static void Tap(string path)
		{
			// Three frames: Began, Ended, then no touches at all, so the frame after the tap sees
			// touchCount 0.
			Vector2 p = ScreenPoint(Find(path));
			Engine.SetTouches(TouchAt(0, p, Vector2.zero, TouchPhase.Began));
			Engine.RunFrame();
			Engine.SetTouches(TouchAt(0, p, Vector2.zero, TouchPhase.Ended));
			Engine.RunFrame();
			Engine.SetTouches();
			Engine.RunFrame();
		}

		/// <summary>
		/// Sends Began at the start point, then DragFrames Moved frames along the straight line,
		/// then Ended at the end, then an empty frame. Each delta is measured from the previous
		/// point: from (0,0) to (100,0), frame i is at (10i,0) with delta (10,0).
		/// </summary>
		public static void Drag(string path, Vector2 end)
		{
			Vector2 start = ScreenPoint(Find(path));
			Vector2 last = start;
			Engine.SetTouches(TouchAt(0, start, Vector2.zero, TouchPhase.Began));
			Engine.RunFrame();
			for (int i = 1; i <= DragFrames; i++)
			{
				// The cast keeps i / DragFrames from being integer division, which would be 0 on
				// every frame but the last.
				Vector2 p = start + (end - start) * ((float)i / DragFrames);
				Engine.SetTouches(TouchAt(0, p, p - last, TouchPhase.Moved));
				Engine.RunFrame();
				last = p;
			}
			Engine.SetTouches(TouchAt(0, end, Vector2.zero, TouchPhase.Ended));
			Engine.RunFrame();
			Engine.SetTouches();
			Engine.RunFrame();
		}

		/// <summary>
		/// Two touches at the screen's centre moving apart by distance (together when negative).
		/// </summary>
		public static void Pinch(float distance)
		{
			Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
			// The starting gap is at least 100 and, for a negative distance, is large enough that
			// the final gap is at least 20. For -300 the fingers start 320 apart and end 20 apart;
			// for 200 they start 100 apart and end 300 apart.
			float gap = Math.Max(100f, -distance + 20f);
			float last = gap;
			Engine.SetTouches(TouchAt(0, centre - new Vector2(gap / 2, 0), Vector2.zero, TouchPhase.Began), TouchAt(1, centre + new Vector2(gap / 2, 0), Vector2.zero, TouchPhase.Began));
			Engine.RunFrame();
			for (int i = 1; i <= DragFrames; i++)
			{
				float g = gap + distance * i / DragFrames;
				// Each finger moves half of the change in the gap, in opposite directions, so
				// their deltas are mirror images.
				Vector2 step = new Vector2((g - last) / 2, 0);
				Engine.SetTouches(TouchAt(0, centre - new Vector2(g / 2, 0), -step, TouchPhase.Moved), TouchAt(1, centre + new Vector2(g / 2, 0), step, TouchPhase.Moved));
				Engine.RunFrame();
				last = g;
			}
			// No Ended frame is sent here; the touches are simply cleared.
			Engine.SetTouches();
			Engine.RunFrame();
		}

		public static void Slide(string path, float value)
		{
			Slider slider = Find(path).GetComponent<Slider>();
			// When the slider already holds the value, assigning it would not change anything, so
			// the listeners are invoked directly and still run.
			Engine.UIClick(() =>
			{
				if (slider.value == value) slider.onValueChanged.Invoke(value);
				else slider.value = value;
			});
			Engine.RunFrame();
		}

		/// <summary>
		/// Begins a drag on the scroll view, moves its content sideways over a few frames, ends it.
		/// </summary>
		public static void Scroll(string path, float dx)
		{
			// Uses the begin and end handlers registered in ScrollHandlers (index 0 and 1), if
			// there are any. In between, the content moves in five equal steps of one frame each,
			// so dx 200 moves it 40 per frame, seven frames in all.
			GameObject view = Find(path);
			ScrollRect rect = view.GetComponent<ScrollRect>();
			Action[] handlers;
			ScrollHandlers.TryGetValue(view, out handlers);
			if (handlers != null) Engine.UIClick(handlers[0]);
			Engine.RunFrame();
			for (int i = 0; i < 5; i++)
			{
				rect.content.anchoredPosition = rect.content.anchoredPosition + new Vector2(dx / 5, 0);
				Engine.RunFrame();
			}
			if (handlers != null) Engine.UIClick(handlers[1]);
			Engine.RunFrame();
		}

		public static void Key(KeyCode key)
		{
			Engine.PressKey(key);
			Engine.RunFrame();
		}

		/// <summary>
		/// Builds a single line, "name: active", followed by one part for each component that is
		/// present, then the position and, only when nonzero, the child count.
		/// </summary>
		public static string Describe(GameObject go)
		{
			List<string> parts = new List<string> { go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") };
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			if (sr != null) parts.Add("sprite=" + (sr.sprite == null ? "none" : sr.sprite.name) + " color=" + sr.color);
			Renderer rend = go.GetComponent<Renderer>();
			// The material is described only for an instanced renderer that has a shared material.
			if (rend != null && rend.instanced && rend.sharedMaterial != null)
			{
				Texture detail = rend.sharedMaterial.GetTexture("_DetailAlbedoMap");
				parts.Add("material{color=" + rend.sharedMaterial.color + " detail=" + (detail == null ? "none" : detail.name) + "}");
			}
			Image image = go.GetComponent<Image>();
			if (image != null) parts.Add("sprite=" + (image.sprite == null ? "none" : image.sprite.name) + " color=" + image.color);
			Text text = go.GetComponent<Text>();
			if (text != null) parts.Add("text=\"" + text.text + "\"");
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null) parts.Add("text=\"" + mesh.text + "\"");
			Button button = go.GetComponent<Button>();
			if (button != null) parts.Add("interactable=" + button.interactable);
			Slider slider = go.GetComponent<Slider>();
			if (slider != null) parts.Add("value=" + slider.value);
			Collider2D c2 = go.GetComponent<Collider2D>();
			if (c2 != null) parts.Add("collider=" + (c2.enabled ? "on" : "off"));
			Camera cam = go.GetComponent<Camera>();
			if (cam != null) parts.Add("rect=" + cam.rect + " size=" + cam.orthographicSize);
			Animator animator = go.GetComponent<Animator>();
			if (animator != null)
			{
				// Lists the animator's bool parameters first, then its int parameters, as
				// key=value pairs.
				parts.Add("animator{" + string.Join(", ", animator.bools.Select(p => p.Key + "=" + p.Value).Concat(animator.ints.Select(p => p.Key + "=" + p.Value))) + "}");
			}
			parts.Add("position=" + go.transform.position);
			if (go.transform.childCount > 0) parts.Add("children=" + go.transform.childCount);
			return string.Join(" ", parts);
		}

		static void Tree(string path)
		{
			// With an empty path, every root object is printed.
			if (path.Length > 0) Print(Find(path).transform, 0);
			else foreach (GameObject root in Engine.roots.ToArray()) Print(root.transform, 0);
		}

		static void Print(Transform t, int depth)
		{
			// activeSelf is checked, so an inactive object hides its whole subtree. Each level of
			// depth indents by two spaces.
			if (!t.gameObject.activeSelf) return;
			Console.WriteLine(new string(' ', depth * 2) + t.name);
			foreach (Transform c in t) Print(c, depth + 1);
		}
	}
}
