using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the program through the host, as a player plays it, with the state of a fresh process.
/// </summary>
public class Play : IDisposable {
	public readonly string Prefs;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly Host host = new Host();

	public Play(string prefs = null, string culture = "en-US") {
		Fresh();
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		Console.SetOut(output);
		host.Start();
	}

	/// <summary>A saved-progress file holding the given keys and values.</summary>
	public static string Saved(params object[] keysAndValues) {
		string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		var lines = new string[keysAndValues.Length / 2];
		for (int i = 0; i < lines.Length; i++) lines[i] = keysAndValues[2 * i] + "\t" + keysAndValues[2 * i + 1];
		File.WriteAllLines(file, lines);
		return file;
	}

	/// <summary>Runs host commands; returns what they printed.</summary>
	public string Do(params string[] commands) {
		int from = output.GetStringBuilder().Length;
		foreach (string c in commands) host.Execute(c);
		return output.ToString().Substring(from);
	}

	/// <summary>From the title to the campaign screen.</summary>
	public Play ToCampaigns() {
		Do("wait 2.5", "tap 640 360", "wait 0.5");
		return this;
	}

	public string Output { get { return output.ToString(); } }
	public bool Finished { get { return host.Finished; } }
	public void Frames(int n) { host.Frames(n); }
	public string Scene { get { return SceneManager.activeScene; } }

	/// <summary>The component on an active object found by name, or by a path that starts with one ("Card_Lab/Access/Text").</summary>
	public T Find<T>(string path) {
		string[] names = path.Split('/');
		Transform t = GameObject.Find(names[0]).transform;
		for (int i = 1; i < names.Length; i++) t = t.FindChild(names[i]);
		return t.GetComponent<T>();
	}
	public string TextOf(string path) { return Find<UnityEngine.UI.Text>(path)?.text ?? Find<TextMesh>(path).text; }

	/// <summary>Taps the point (x, y, z) where the game camera shows it: on the ground unless y is given.</summary>
	public void TapWorld(float x, float z, float y = 0) {
		Camera cam = Find<Manager_Game>("Manager_Game").cam;
		Vector3 d = Quaternion.Inverse(cam.transform.rotation) * (new Vector3(x, y, z) - cam.transform.position);
		float t = Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad / 2), aspect = Screen.width / (float)Screen.height;
		float sx = Screen.width / 2f * (1 + d.x / d.z / (t * aspect)), sy = Screen.height / 2f * (1 + d.y / d.z / t);
		Do(FormattableString.Invariant($"tap {sx} {sy}"));
	}

	/// <summary>Taps a lane of the start row, or beside the running clones.</summary>
	public void TapLane(int lane) {
		float z = Manager_Game.Start_Game ? Find<Manager_Game>("Manager_Game").PlaneClone.transform.position.z : (-Manager_Game.HeightLevel / 2 + 2) * 2;
		TapWorld((lane - 7) * 2, z);
	}

	/// <summary>Saves as the program does when it quits; no run may print an error line.</summary>
	public void Dispose() {
		host.Stop();
		Console.SetOut(console);
		Assert.DoesNotContain("error:", Output);
	}

	/// <summary>Static fields back to their first values, as in a new process: cleared, then set again by the type's initializer.</summary>
	static unsafe void Fresh() {
		foreach (Assembly a in new[] { typeof(StaticInfo).Assembly, typeof(GameObject).Assembly, typeof(Host).Assembly })
			foreach (Type t in a.GetTypes()) {
				if (t.ContainsGenericParameters) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer != null) ((delegate*<void>)t.TypeInitializer.MethodHandle.GetFunctionPointer())();
			}
	}
}
