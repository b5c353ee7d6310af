// The host: does the Unity player's part. It registers the scenes, loads scene 0 (or the index
// given as its one argument), runs frames, and turns typed lines into what a player does.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;

public static class Host
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
		Engine.Run(0.1f);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try { Command(line); }
			catch (Exception e) { Console.WriteLine((e.InnerException ?? e).Message); }
		}
	}

	// Runs one typed command, then one frame ("run S" runs S seconds of frames).
	public static void Command(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "run":
				Engine.Run(Number(w[1]));
				return;
			case "press":
			case "release":
				Engine.SetButton(w[1], w[0] == "press");
				break;
			case "click":
				Click(Find(w[1]), w.Length > 2 ? w[2] : null, w.Length > 3 ? w[3] : null);
				break;
			case "hit":
				GameObject limb = Find(w[1]), other = Find(w[2]);
				limb.GetComponent<Rigidbody2D>().velocity = new Vector2(Number(w[3]), Number(w[4]));
				limb.SendMessage("OnCollisionEnter2D", new Collision2D(other, Vector2.up, limb.transform.position));
				other.SendMessage("OnCollisionEnter2D", new Collision2D(limb, Vector2.up, limb.transform.position));
				break;
			case "enter":
				GameObject a = Find(w[1]), b = Find(w[2]);
				a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
				b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
				break;
			case "rest":
				foreach (Rigidbody2D body in Object.FindObjectsOfType(typeof(Rigidbody2D))) body.velocity = Vector2.zero;
				break;
			case "show":
				Engine.Frame();
				Console.WriteLine("scene " + Application.loadedLevel);
				foreach (Text text in Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Where(t => t.enabled))
				{
					Console.WriteLine(text.name + ": " + text.text);
				}
				return;
			case "where":
				GameObject go = Find(w[1]);
				Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
				Console.WriteLine(go.name + " at " + go.transform.position + (rb == null ? "" : " moving " + rb.velocity));
				break;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
		Engine.Frame();
	}

	// An active scene object by name, or by a path of names from a root ("Ragdoll(Clone)/Head").
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		GameObject go = GameObject.Find(names[0]);
		foreach (string name in names.Skip(1).Where(n => go != null))
		{
			go = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).FirstOrDefault(c => c.name == name && c.activeInHierarchy);
		}
		if (go == null) throw new ArgumentException("no active object " + path);
		return go;
	}

	// With a method, calls it on the object's components as a Button's OnClick or an animation
	// event does; without one, clicks the object's Button, or presses the mouse over it.
	static void Click(GameObject go, string method, string argument)
	{
		if (method != null)
		{
			foreach (MonoBehaviour script in go.GetComponentsInChildren<MonoBehaviour>().Where(s => s.gameObject == go))
			{
				MethodInfo m = script.GetType().GetMethods().FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == (argument == null ? 0 : 1));
				if (m == null) continue;
				object[] args = argument == null ? null : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
				m.Invoke(script, args);
			}
			return;
		}
		Button button = go.GetComponent<Button>();
		if (button != null)
		{
			if (button.interactable && button.enabled) button.onClick.Invoke();
			else Console.WriteLine(go.name + " is not interactable");
			return;
		}
		Engine.SetMouseButton(0, true);
		Engine.MouseOver = go;
		Engine.Frame();
		Engine.SetMouseButton(0, false);
		Engine.MouseOver = null;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
