// A plain stand-in for the Unity engine's UI, events and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() => calls.ForEach(call => call());
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public Events.UnityEvent onClick = new Events.UnityEvent();

		internal override Component Copy() {
			Button copy = (Button)base.Copy();
			copy.onClick = new Events.UnityEvent();
			return copy;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		// Each scene's builder, registered by the host under the scene's name.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// Takes effect at the frame's end: every live object goes and the scene is built.
		public static void LoadScene(string name) => Engine.sceneToLoad = name;
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
	}
}
