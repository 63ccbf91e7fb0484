// Engine stand-in (not Unity): the UI components as plain holders; the host clicks buttons through onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class RawImage : Behaviour {
		public Texture texture;
		public Rect uvRect = new Rect(0, 0, 1, 1);
	}

	public class Outline : Behaviour {
		/// <summary>
		/// Unity's Outline starts with half-transparent black; this stub starts with opaque black.
		/// </summary>
		public Color effectColor = Color.black;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();
			public void AddListener(Action call) { listeners.Add(call); }
			public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
		}
	}
}
