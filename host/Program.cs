using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: builds the first scene, runs frames of 1/60 s and turns typed commands into input.
/// </summary>
public class Host {
	public const float Step = 1 / 60f;

	public static void Main() {
		var host = new Host();
		host.Start();
		string line;
		while (!host.Finished && (line = Console.ReadLine()) != null) host.Execute(line);
		host.Stop();
	}

	public bool Finished { get; private set; }

	public void Start() {
		SceneManager.sceneBuilder = Scenes.Build;
		SceneManager.LoadScene("Title");
	}

	/// <summary>Writes the saved preferences back, as Unity does when the program quits.</summary>
	public void Stop() { PlayerPrefs.Save(); }

	/// <summary>Runs frames; the events run in the first, after its updates, as Unity's event system does.</summary>
	public void Frames(int count, Action events = null) {
		for (int i = 0; i < count && !Finished; i++, events = null) {
			SceneManager.RunFrame(Step, events);
			Input.EndFrame();
			Finished = SceneManager.quitRequested;
		}
	}

	public void Execute(string line) {
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try {
			Command(w);
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("unknown command: " + line);
		}
	}

	void Command(string[] w) {
		switch (w[0]) {
			case "wait": Frames((int)Math.Round(Number(w[1]) * 60)); break;
			case "tap": Input.Press(Point(w, 1)); Frames(1); Input.Release(Point(w, 1)); Frames(1); break;
			case "swipe": Input.Press(Point(w, 1)); Frames(1); Input.Release(Point(w, 3)); Frames(1); break;
			case "key": Input.PressKey(KeyCode.Escape); Frames(1); break;
			case "click": string name = w[1]; Frames(1, () => Click(name)); break;
			case "show": Show(); break;
			case "quit": Finished = true; break;
			default: throw new FormatException();
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static Vector2 Point(string[] w, int i) { return new Vector2(Number(w[i]), Number(w[i + 1])); }

	/// <summary>Clicks the first active, interactable button whose name (or the end of whose path) is NAME.</summary>
	void Click(string name) {
		foreach (GameObject go in SceneManager.SceneObjects()) {
			Button b = go.GetComponent<Button>();
			if (b == null || !b.interactable || !go.activeInHierarchy || !(go.name == name || Path(go).EndsWith("/" + name))) continue;
			try {
				b.onClick.Invoke();
			} catch (Exception e) {
				Debug.LogException(e);
			}
			return;
		}
		Console.WriteLine("no button: " + name);
	}

	void Show() {
		Console.WriteLine("scene: " + SceneManager.activeScene);
		foreach (GameObject go in SceneManager.SceneObjects()) {
			if (!go.activeInHierarchy) continue;
			string text = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
			if (text != null) Console.WriteLine(Path(go) + ": " + text.Replace("\n", "\\n"));
			if (go.GetComponent<Button>() != null) Console.WriteLine(Path(go) + ": [button]");
		}
	}

	static string Path(GameObject go) {
		var sb = new StringBuilder(go.name);
		for (Transform t = go.transform.parent; t != null; t = t.parent) sb.Insert(0, t.gameObject.name + "/");
		return sb.ToString();
	}
}
