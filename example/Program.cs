// Starts the menu or level scene and runs host events from standard input, one a line (README).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// One argument, menu or level, builds that scene; anything else prints the usage and exits.
	/// After that, each line of standard input is one command, until the input ends.
	/// </summary>
	static void Main(string[] _args)
	{
		if (_args.Length == 1 && _args[0] == "menu")
		{
			Scenes.Menu();
		}
		else if (_args.Length == 1 && _args[0] == "level")
		{
			Scenes.Level();
		}
		else
		{
			Console.WriteLine("usage: dotnet run --project example -- menu|level");
			return;
		}
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Repeated spaces give no empty words, so a blank line has zero words and is skipped
			// without a message.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0 && !Run(words))
			{
				Console.WriteLine("unknown command or name: " + line);
			}
		}
	}

	/// <summary>
	/// Returns false for an unknown verb or a name that matches nothing, and Main reports it; too
	/// few words, or a number that does not parse, throws instead.
	/// </summary>
	static bool Run(string[] _words)
	{
		var obj = _words.Length > 1 ? Scenes.Find(_words[1]) : null;
		switch (_words[0])
		{
			case "frames":
				Scenes.Frames(int.Parse(_words[1]));
				return true;
			case "send":
				// A fourth word goes through Arg: send menu Foo 3 passes the int 3, and with no
				// fourth word Foo gets null.
				obj?.SendMessage(_words[2], _words.Length > 3 ? Arg(_words[3]) : null);
				return obj != null;
			case "click":
				Input.mousePosition = new Vector3(float.Parse(_words[1]), float.Parse(_words[2]), 0);
				Input.mouseButtonUp = true;
				return true;
			case "touch":
				var touch = new Touch { fingerId = int.Parse(_words[1]), phase = Enum.Parse<TouchPhase>(_words[2]), position = new Vector2(float.Parse(_words[3]), float.Parse(_words[4])) };
				// Touches pile up until the next frame clears them, so several commands can give
				// one frame several fingers.
				Input.touches = Input.touches.Append(touch).ToArray();
				return true;
			case "trigger":
				var collider = Scenes.Find(_words[2])?.GetComponent<Collider>();
				if (obj != null && collider != null)
				{
					obj.SendMessage("OnTriggerEnter", collider);
				}
				return obj != null && collider != null;
			case "enable":
				obj?.SetActive(_words[2] == "1");
				return obj != null;
			case "set":
				// In set GameManager.mf_levelTime 30 the type name is the text before the last
				// dot; dot < 1 rejects a name with no dot or with a leading dot.
				var dot = _words[1].LastIndexOf('.');
				var field = dot < 1 ? null : TypeOf(_words[1].Substring(0, dot))?.GetField(_words[1].Substring(dot + 1), BindingFlags.Public | BindingFlags.Static);
				field?.SetValue(null, Convert.ChangeType(_words[2], field.FieldType));
				return field != null;
			case "pref":
				Console.WriteLine(PlayerPrefs.GetInt(_words[1]));
				return true;
			case "show":
				return Show(_words[1]);
		}
		return false;
	}

	static object Arg(string _word)
	{
		int number;
		// A whole number goes as an int so that int parameters receive it; any other word stays a
		// string.
		return int.TryParse(_word, out number) ? number : (object)_word;
	}

	static Type TypeOf(string _name)
	{
		// MenuHandler's assembly is searched first, then Engine's under the UnityEngine namespace,
		// so Time finds UnityEngine.Time.
		return typeof(MenuHandler).Assembly.GetType(_name) ?? typeof(Engine).Assembly.GetType("UnityEngine." + _name);
	}

	/// <summary>An object's place and its components' public and static fields, or a type's static fields.</summary>
	static bool Show(string _name)
	{
		var obj = Scenes.Find(_name);
		if (obj != null)
		{
			Console.WriteLine(obj.name + ": active " + obj.activeInHierarchy + ", position " + obj.transform.position + ", rotation " + obj.transform.rotation);
			foreach (var component in obj.GetComponents<Component>())
			{
				Console.WriteLine("  " + component.GetType().Name + (component is Behaviour ? " enabled " + ((Behaviour)component).enabled : ""));
				ShowFields(component.GetType(), component, BindingFlags.Instance | BindingFlags.Static);
			}
			return true;
		}
		var type = TypeOf(_name);
		ShowFields(type, null, BindingFlags.Static);
		return type != null;
	}

	static void ShowFields(Type _type, object _obj, BindingFlags _flags)
	{
		foreach (var field in _type?.GetFields(_flags | BindingFlags.Public) ?? new FieldInfo[0])
		{
			Console.WriteLine("    " + field.Name + " = " + field.GetValue(field.IsStatic ? null : _obj));
		}
	}
}
