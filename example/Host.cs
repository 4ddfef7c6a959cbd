/*
 * Drives the engine from text commands. Start registers the scenes, loads the first one and runs a
 * second of frames. Run splits each "verb:arg" command, hands it to its handler and then runs one
 * second of frames so the effects settle before the next command. Show prints an object tree by
 * reading public members through reflection. Set and Call walk a "NAME.Script.member" path with
 * Target and turn the text value into the member's type with Convert, which can look up objects by
 * name or board cells by coordinates.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the host's part of the engine: registers the scenes, runs frames and feeds the input given
/// as commands (load:, swipe:, tap:, wait:, answer:, show:, set:, call:).
/// </summary>
public static class Host
{
	/// <summary>
	/// Simulated time each frame advances, used by both RunFor and the single frames a swipe runs.
	/// </summary>
	public const float FrameLength = 0.1f;

	public static void Start(string firstScene = "Landing")
	{
		EngineHost.Reset();
		Scenes.Register();
		EngineHost.LoadScene(firstScene);
		// Running frames after the load lets the first scene's scripts start up before any command
		// arrives.
		Frames(1f);
	}

	public static void Frames(float seconds)
	{
		EngineHost.RunFor(seconds, FrameLength);
	}

	public static void Run(string command)
	{
		Console.WriteLine("> " + command);
		// Only the first colon splits the command: "swipe:left:SHORT" gives verb "swipe" and arg
		// "left:SHORT", and "load" with no colon gives an empty arg.
		int colon = command.IndexOf(':');
		string verb = colon < 0 ? command : command.Substring(0, colon);
		string arg = colon < 0 ? string.Empty : command.Substring(colon + 1);
		switch (verb)
		{
			case "load": Application.LoadLevel(arg); break;
			case "swipe": Swipe(arg); break;
			case "tap": Tap(arg); break;
			// wait runs its own frames and show only prints, so both return before the extra
			// second that other commands get.
			case "wait": Frames(float.Parse(arg, CultureInfo.InvariantCulture)); return;
			case "answer": Answer(arg); break;
			case "show": Show(arg); return;
			case "set": Set(arg); break;
			case "call": Call(arg); break;
			default: throw new ArgumentException("Unknown command: " + command);
		}
		Frames(1f);
	}

	/// <summary>A touch that begins at the screen's centre, moves and ends; ":SHORT" drags too little to count.</summary>
	static void Swipe(string arg)
	{
		string[] parts = arg.Split(':');
		// SHORT drags 10 pixels; otherwise 40% of the screen width, for example 320 pixels on an
		// 800-wide screen, for vertical swipes too.
		float length = parts.Length > 1 && parts[1] == "SHORT" ? 10f : Screen.width * 0.4f;
		Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 step;
		switch (parts[0])
		{
			case "left": step = new Vector2(-length, 0f); break;
			case "right": step = new Vector2(length, 0f); break;
			case "up": step = new Vector2(0f, length); break;
			case "down": step = new Vector2(0f, -length); break;
			default: throw new ArgumentException("Unknown swipe: " + arg);
		}
		Vector2 end = new Vector2(start.x + step.x, start.y + step.y);
		// Each phase is fed in its own frame, so the swipe code sees began, moved and ended in
		// that order.
		Touch(TouchPhase.Began, start);
		Touch(TouchPhase.Moved, end);
		Touch(TouchPhase.Ended, end);
		Input.SetTouches();
	}

	static void Touch(TouchPhase phase, Vector2 position)
	{
		Input.SetTouches(new Touch { phase = phase, position = position });
		EngineHost.RunFrame(FrameLength);
	}

	/// <summary>What a touch on an active object sends: NGUI's press and click, a uGUI click and the mouse messages.</summary>
	static void Tap(string name)
	{
		// GameObject.Find sees only active objects, so tapping an inactive one prints a message
		// instead of throwing.
		GameObject target = GameObject.Find(name);
		if (target == null)
		{
			Console.WriteLine("No active object named " + name);
			return;
		}
		// DontRequireReceiver lets an object that handles only some of these messages ignore the
		// others; the uGUI button fires only while interactable.
		target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		UnityEngine.UI.Button button = target.GetComponent<UnityEngine.UI.Button>();
		if (button != null && button.interactable)
			button.onClick.Invoke();
		target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
	}

	static void Answer(string arg)
	{
		if (AndroidRateUsPopUp.Current == null)
		{
			Console.WriteLine("No rate dialog is open");
			return;
		}
		AndroidRateUsPopUp.Current.Answer((AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), arg, true));
	}

	/// <summary>Finds an object by name or path, inactive ones too.</summary>
	public static GameObject Find(string name)
	{
		// The fallback searches every loaded object, inactive ones included, matching the name
		// exactly; the first match wins, and no match throws.
		GameObject found = GameObject.Find(name);
		if (found != null)
			return found;
		foreach (GameObject go in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
			if (go.name == name)
				return go;
		throw new ArgumentException("No object named " + name);
	}

	public static void Show(string name)
	{
		StringBuilder text = new StringBuilder();
		Describe(Find(name).transform, string.Empty, text);
		Console.Write(text);
	}

	/// <summary>
	/// Each name is read as a public field or parameterless property; members a component lacks, or
	/// whose value is null, are left out, and Unity objects print by name.
	/// </summary>
	static readonly string[] shownMembers = { "text", "color", "alpha", "enabled", "isEnabled", "interactable", "value", "sprite2D", "sprite", "IsPlaying", "from", "to", "customValueOfNextNode" };
	static readonly string[] anchorNames = { "leftAnchor", "rightAnchor", "bottomAnchor", "topAnchor" };

	static void Describe(Transform t, string indent, StringBuilder text)
	{
		text.Append(indent).Append(t.gameObject.name).Append(t.gameObject.activeSelf ? " (active)" : " (inactive)");
		// z is ignored, so an object at (0,0,z) prints no position.
		if (t.localPosition.x != 0f || t.localPosition.y != 0f)
			text.Append(" at ").Append(t.localPosition);
		text.AppendLine();
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			if (c is Transform)
				continue;
			text.Append(indent).Append("  ").Append(c.GetType().Name);
			foreach (string member in shownMembers)
			{
				object value = Read(c, member);
				if (value != null)
					text.Append(' ').Append(member).Append('=').Append(value is UnityEngine.Object o ? o.name : value);
			}
			foreach (string anchor in anchorNames)
			{
				object point = Read(c, anchor);
				if (point != null)
					text.Append(' ').Append(anchor).Append('=').Append(Read(point, "relative"));
			}
			text.AppendLine();
		}
		// Children follow their parent, indented two more spaces per level.
		for (int i = 0; i < t.childCount; i++)
			Describe(t.GetChild(i), indent + "  ", text);
	}

	static object Read(object target, string member)
	{
		Type type = target.GetType();
		// Fields win over properties; indexed properties count as absent, so Read returns null.
		FieldInfo field = type.GetField(member, BindingFlags.Public | BindingFlags.Instance);
		if (field != null)
			return field.GetValue(target);
		PropertyInfo property = type.GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
		return property != null && property.GetIndexParameters().Length == 0 ? property.GetValue(target) : null;
	}

	/// <summary>
	/// NAME.Script.member=VALUE: sets an inspector value, or a value the game itself would set; the
	/// member may be a path through fields and list indices (list.0.field).
	/// </summary>
	static void Set(string arg)
	{
		int equals = arg.IndexOf('=');
		object target = Target(arg.Substring(0, equals), out string member);
		string value = arg.Substring(equals + 1);
		// When the path ends in a list, the last part is an index: "items.0=5" sets element 0,
		// converted to the array's element type or the list's first generic argument.
		if (target is System.Collections.IList list)
		{
			list[int.Parse(member)] = Convert(value, list.GetType().IsArray ? list.GetType().GetElementType() : list.GetType().GetGenericArguments()[0]);
			return;
		}
		// Unlike Read, Set also reaches non-public fields and properties.
		FieldInfo field = target.GetType().GetField(member, AnyInstance);
		if (field != null)
			field.SetValue(target, Convert(value, field.FieldType));
		else
		{
			PropertyInfo property = target.GetType().GetProperty(member, AnyInstance);
			property.SetValue(target, Convert(value, property.PropertyType));
		}
	}

	/// <summary>NAME.Script.Method[=arg]: calls a public method (static ones too), as a button wired to it would.</summary>
	static void Call(string arg)
	{
		int equals = arg.IndexOf('=');
		object target = Target(equals < 0 ? arg : arg.Substring(0, equals), out string methodName);
		// An "=" means one argument; the first public method with that name and parameter count is
		// invoked, with no instance when it is static.
		int arity = equals < 0 ? 0 : 1;
		foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
		{
			if (method.Name != methodName || method.GetParameters().Length != arity)
				continue;
			object[] parameters = arity == 0 ? null : new[] { Convert(arg.Substring(equals + 1), method.GetParameters()[0].ParameterType) };
			method.Invoke(method.IsStatic ? null : target, parameters);
			return;
		}
		throw new ArgumentException("No method " + arg);
	}

	const BindingFlags AnyInstance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

	/// <summary>NAME.Script[.member...].last: the object that holds the last member.</summary>
	static object Target(string path, out string last)
	{
		string[] parts = path.Split('.');
		object target = null;
		// The second part is the component's short type name; if several components match, the
		// last one wins.
		foreach (Component c in Find(parts[0]).GetComponents<Component>())
			if (c.GetType().Name == parts[1])
				target = c;
		if (target == null)
			throw new ArgumentException("No script " + parts[0] + "." + parts[1]);
		// Middle parts step through the objects: a number indexes a list, and any other name reads
		// a field, or a property when there is no field.
		for (int i = 2; i < parts.Length - 1; i++)
		{
			if (target is System.Collections.IList list)
				target = list[int.Parse(parts[i])];
			else
			{
				FieldInfo field = target.GetType().GetField(parts[i], AnyInstance);
				target = field != null ? field.GetValue(target) : target.GetType().GetProperty(parts[i], AnyInstance).GetValue(target);
			}
		}
		last = parts[parts.Length - 1];
		return target;
	}

	static object Convert(string value, Type type)
	{
		// Enum names match case-insensitively, and GameObjects are found by name, inactive ones
		// too.
		if (type.IsEnum)
			return Enum.Parse(type, value, true);
		if (type == typeof(GameObject))
			return Find(value);
		if (type == typeof(Board) || type == typeof(BoardPanel))
		{
			// "2,3" selects Utils.gameManager.board[2,3], so a game scene must be loaded.
			string[] cell = value.Split(',');
			Board board = Utils.gameManager.board[int.Parse(cell[0]), int.Parse(cell[1])];
			return type == typeof(Board) ? board : board.panel;
		}
		// Other Unity types resolve to that component on the named object.
		if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			return Find(value).GetComponent(type);
		// Everything else is parsed with the invariant culture, so "0.5" gives 0.5 whatever the
		// system locale.
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}
}
