// Engine stand-in (not Unity): the frame loop, scene loading, time, input, screen, application and log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static string pendingLoad;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Builds the named scene's objects; the program that plays Unity's part sets it.</summary>
		public static Action<string> sceneBuilder;
		public static string activeScene { get; private set; }
		public static bool quitRequested { get; internal set; }

		/// <summary>Every object not kept by DontDestroyOnLoad goes, then the named scene is built.</summary>
		public static void LoadScene(string name) {
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.kept) Remove(go);
			activeScene = name;
			sceneBuilder(name);
		}

		/// <summary>Marks an object tree as an asset (a prefab): out of the scene, never started or updated.</summary>
		public static GameObject MakeAsset(GameObject go) {
			go.asset = true;
			objects.Remove(go);
			foreach (Transform c in go.transform.children) MakeAsset(c.gameObject);
			return go;
		}

		/// <summary>The scene's objects that are not assets or destroyed, roots first, each followed by its children.</summary>
		public static List<GameObject> SceneObjects() {
			var list = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.transform.parent == null) Walk(go, list);
			return list;
		}
		static void Walk(GameObject go, List<GameObject> list) {
			if (go.destroyed || go.asset) return;
			list.Add(go);
			foreach (Transform c in go.transform.children) Walk(c.gameObject, list);
		}

		/// <summary>One frame: Start for behaviours not yet started, Update for the running ones, the host's events (a click), then the destroys and a scene load.</summary>
		public static void RunFrame(float step, Action events = null) {
			Time.deltaTime = step * Time.timeScale;
			MonoBehaviour[] snap = behaviours.ToArray();
			foreach (MonoBehaviour b in snap)
				if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in snap)
				if (b.started && Runs(b)) Call(b, "Update");
			events?.Invoke();
			foreach (Object o in toDestroy.ToArray()) {
				if (o is GameObject go) Remove(go);
				else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); behaviours.Remove(c as MonoBehaviour); }
				else o.destroyed = true;
			}
			toDestroy.Clear();
			if (pendingLoad != null) { string n = pendingLoad; pendingLoad = null; LoadScene(n); }
		}
		static bool Runs(MonoBehaviour b) {
			return !b.destroyed && b.enabled && !b.gameObject.asset && b.gameObject.activeInHierarchy;
		}
		static void Call(MonoBehaviour b, string method) {
			string key = b.GetType().FullName + "." + method;
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null) return;
			try {
				m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}
		static void Remove(GameObject go) {
			if (go.destroyed) return;
			foreach (Transform c in go.transform.children.ToArray()) Remove(c.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) { c.destroyed = true; behaviours.Remove(c as MonoBehaviour); }
			go.transform.SetParentLocal(null);
			objects.Remove(go);
		}
	}
}

namespace UnityEngine {
	public static class Application {
		public static void LoadLevel(string name) { SceneManager.pendingLoad = name; }
		public static void Quit() { SceneManager.quitRequested = true; }
		public static SystemLanguage systemLanguage {
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
		}
	}

	public enum SystemLanguage { English, Russian }

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Ended }
	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>Input of the current frame; the host sets it before a frame and clears it after.</summary>
	public static class Input {
		static bool held, down, up;
		static List<KeyCode> keys = new List<KeyCode>();
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static void Press(Vector2 point) {
			held = down = true; mousePosition = point;
			touches = new[] { new Touch { phase = TouchPhase.Began, position = point } };
		}
		public static void Release(Vector2 point) {
			held = false; up = true; mousePosition = point;
			touches = new[] { new Touch { phase = TouchPhase.Ended, position = point } };
		}
		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void EndFrame() {
			down = up = false; keys.Clear(); touches = new Touch[0];
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		/// <summary>One line: the exception and the first place in the scripts where it passed.</summary>
		public static void LogException(Exception e) {
			string at = "";
			foreach (System.Diagnostics.StackFrame f in new System.Diagnostics.StackTrace(e, true).GetFrames())
				if (f.GetFileName() != null) { at = " (at " + f.GetMethod().DeclaringType?.Name + "." + f.GetMethod().Name + ":" + f.GetFileLineNumber() + ")"; break; }
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message + at);
		}
	}
}
