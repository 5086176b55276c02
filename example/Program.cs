// Does Unity's part for the scripts of src/: registers the clips, prefabs and scenes, runs the frame
// loop, takes keys and clicks typed on standard input and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What Unity's inspector wires: the button's onClick calls a script of the objects above it.
/// </summary>
public class onClickCall : MonoBehaviour {

	/// <summary>
	/// Set by the Button helper before the first frame; the listener reads it only when clicked and
	/// passes the button's own GameObject.
	/// </summary>
	public 	Action<GameObject> 	call;

	void Start() {
		// The listener exists only after this component's Start has run, so a new scene's buttons
		// work only after its first frame.
		gameObject.GetComponent<Button>().onClick.AddListener(() => call(gameObject));
	}
}

public static class Program {

	public static void Main(string[] args) {
		Start(args);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
		// Application.Quit also saves PlayerPrefs, so settings changed during the session are
		// written to the file.
		Application.Quit();
	}

	public static void Start(params string[] args) {
		// Invariant culture keeps the "." in printed numbers and in parsed input, so the sound
		// lines read "0.8" and not "0,8".
		CultureInfo.CurrentCulture 	= 	CultureInfo.InvariantCulture;
		Screen.width 				= 	Arg(args, "-screen-width", 1920);
		Screen.height 				= 	Arg(args, "-screen-height", 1080);
		// Start can run again, as the tests do; clearing the live objects drops the previous scene
		// before the prefabs are built again.
		Engine.objects.Clear();
		Engine.quit 				= 	false;
		PlayerPrefs.Load();
		foreach (string clip in "jump invert death hover select error music".Split())
			Resources.Add("Audio/" + clip, new AudioClip { name = clip });
		// Each prefab joins the live objects when it is built, and Resources.Add takes it out
		// again, so it gets no frames until it is instantiated.
		Resources.Add("Prefabs/0", Platform(false));
		Resources.Add("Prefabs/1", Platform(true));
		Resources.Add("Prefabs/gameOver", GameOver());
		SceneManager.scenes["Scenes/Menu"] 		= 	Menu;
		SceneManager.scenes["Scenes/Settings"] 	= 	Settings;
		SceneManager.scenes["Scenes/Reset"] 	= 	Reset;
		SceneManager.scenes["Scenes/Game"] 		= 	Game;
		// LoadScene only records the name; the frame in Step builds Menu at its end.
		SceneManager.LoadScene("Scenes/Menu");
		Step();
	}

	static int Arg(string[] args, string name, int value) {
		int i = Array.IndexOf(args, name);
		// Returns the number after the flag, or the default when the flag is missing or last; for
		// example "-screen-width 2560" gives 2560, and a value that is not a number makes
		// int.Parse throw.
		return i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : value;
	}

	// A frame, and the first frame of the scene that it loaded, as the screen shows it.
	static void Step() {
		// When a frame builds a scene, a second frame runs Awake and Start for the new objects, so
		// their listeners exist and Show prints the new scene.
		if (Engine.Frame()) Engine.Frame();
	}

	public static void Command(string line) {
		// With no second word, arg is "" and frames stays 1.
		string[] 	words 	= 	line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string 		arg 	= 	words.Length > 1 ? words[1] : "";
		GameObject 	named 	= 	GameObject.Find(arg);
		Button 		button 	= 	named?.GetComponent<Button>();
		int 		frames 	= 	1;
		switch (words.FirstOrDefault()) {
			// "run" alone runs one frame; "run 5" runs five; "run x" fails TryParse and falls
			// through to the unknown case.
			case "run" when words.Length == 1 || int.TryParse(arg, out frames):
				for (; frames > 0; frames--) Engine.Frame();
			break;
			// The key is down for exactly one frame, so GetKeyDown is true in that frame only.
			case "press" when Enum.TryParse(arg, out KeyCode key):
				Input.down.Add(key);
				Engine.Frame();
				Input.down.Remove(key);
			break;
			case "click" when button != null:
				// Listeners run at once, outside a frame; Step then runs the frame, plus a
				// start-up frame when the click loaded a scene.
				button.onClick.Invoke();
				Step();
			break;
			case "hover" when button != null:
				// Runs no frame; it uses the nearest UIController at or above the button.
				named.GetComponentInParent<UIController>().UIhover();
			break;
			case "show":
				Show();
			break;
			default:
				Console.WriteLine("unknown: " + line);
			break;
		}
	}

	static void Show() {
		Console.WriteLine(SceneManager.GetActiveScene().name);
		foreach (GameObject g in Engine.objects) {
			Vector3 p 		= 	g.transform.position;
			string 	line 	= 	$"{g.name} {p.x:F2} {p.y:F2}";
			// Each line holds the name and world x and y with two decimals, then the text, camera
			// rect, flip and each audio source's clip and volume in component order, for example
			// "Sound 0.00 0.00 hover 0.8 music 0.9".
			if (g.GetComponent<Text>() is Text t) line += $" \"{t.text}\"";
			if (g.GetComponent<Camera>() is Camera c) line += $" {c.rect.x} {c.rect.y} {c.rect.width} {c.rect.height}";
			if (g.GetComponent<SpriteRenderer>()?.flipX == true) line += " flipped";
			foreach (AudioSource a in g.components.OfType<AudioSource>()) line += $" {a.clip?.name} {a.volume}";
			Console.WriteLine(line);
		}
	}

	static GameObject Make(string name, GameObject parent, float x, float y, params Type[] types) {
		GameObject g = new GameObject(name, types);
		g.transform.SetParent(parent?.transform);
		// x and y are local, an offset from the parent's world position.
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static void Box(GameObject g, float width, float height, float y, bool trigger) {
		// g must already have a BoxCollider2D; without one, box is null and the next line throws.
		BoxCollider2D box 	= 	g.GetComponent<BoxCollider2D>();
		box.size 			= 	new Vector2(width, height);
		box.offset 			= 	new Vector2(0, y);
		box.isTrigger 		= 	trigger;
	}

	static GameObject Canvas(string name, params Type[] types) {
		// The two Prepend calls put Canvas first, then UIController, then the given types, for
		// example Canvas, UIController, changeKeybinding.
		return Make(name, null, 0, 0, types.Prepend(typeof(UIController)).Prepend(typeof(Canvas)).ToArray());
	}

	static GameObject Button(GameObject parent, string name, Action<GameObject> call, params Type[] types) {
		// Extra types come first, and Button and onClickCall are added after them.
		GameObject g = Make(name, parent, 0, 0, types.Append(typeof(Button)).Append(typeof(onClickCall)).ToArray());
		g.GetComponent<onClickCall>().call = call;
		return g;
	}

	static Action<GameObject> Load(string scene) {
		return g => g.GetComponentInParent<UIController>().loadScene(scene);
	}

	static void Label<T>(GameObject parent, string name, string pref) where T : MonoBehaviour {
		// T must have a field named stringVar; otherwise GetField returns null and the call
		// throws.
		typeof(T).GetField("stringVar").SetValue(Make(name, parent, 0, 0, typeof(Text), typeof(T)).GetComponent<T>(), pref);
	}

	static void Volume(GameObject parent, string name, string pref, string mode, int modif, int req) {
		// For example, musicUp has pref musicVol, mode moreThan, modif 1 and req 10, and its click
		// goes through the canvas's UIclick.
		modButtonInt m = Button(parent, name, g => g.GetComponentInParent<UIController>().UIclick(), typeof(modButtonInt)).GetComponent<modButtonInt>();
		m.pref 		= 	pref;
		m.mode 		= 	mode;
		m.modif 	= 	modif;
		m.req 		= 	req;
	}

	static GameObject Camera() {
		return Make("Main Camera", null, 0, 0, typeof(Camera), typeof(CameraAspectRatio));
	}

	static void Sound() {
		soundManager s 			= 	Make("Sound", null, 0, 0, typeof(soundManager)).GetComponent<soundManager>();
		// The effects source is added first, so GetComponent<AudioSource> and Show both reach it
		// before the music source.
		s.SFXSource 			= 	s.gameObject.AddComponent<AudioSource>();
		s.musicSource 			= 	s.gameObject.AddComponent<AudioSource>();
		// The clip comes from the registry filled in Start.
		s.musicSource.clip 		= 	Resources.Load<AudioClip>("Audio/music");
	}

	static void Menu() {
		Camera();
		Make("firstTime", null, 0, 0, typeof(firstTime));
		Sound();
		GameObject c = Canvas("Canvas");
		Button(c, "Play", Load("Game"));
		Button(c, "Settings", Load("Settings"));
		Button(c, "Quit", g => g.GetComponentInParent<UIController>().exitGame());
	}

	static void Settings() {
		Camera();
		Sound();
		GameObject c = Canvas("Canvas", typeof(changeKeybinding));
		Volume(c, "musicUp", "musicVol", "moreThan", 1, 10);
		Volume(c, "musicDown", "musicVol", "lessThan", -1, 0);
		Volume(c, "sfxUp", "SFXVol", "moreThan", 1, 10);
		Volume(c, "sfxDown", "SFXVol", "lessThan", -1, 0);
		Label<showPrefInt>(c, "musicVol", "musicVol");
		Label<showPrefInt>(c, "SFXVol", "SFXVol");
		Button(c, "jumpKey", g => g.GetComponentInParent<changeKeybinding>().changeKey("jumpKeybind"));
		Button(c, "invertKey", g => g.GetComponentInParent<changeKeybinding>().changeKey("invertKeybind"));
		Label<showPrefString>(c, "jumpKeybind", "jumpKeybind");
		Label<showPrefString>(c, "invertKeybind", "invertKeybind");
		Button(c, "Reset", Load("Reset"));
		Button(c, "Back", Load("Menu"));
	}

	static void Reset() {
		Camera();
		Sound();
		Make("prefreset", null, 0, 0, typeof(prefreset));
		Button(Canvas("Canvas"), "Back", Load("Menu"));
	}

	// The player lands on the start platform, runs right off its end at x 35 and falls unless it
	// jumps onto the spawned platforms.
	static void Game() {
		GameObject cam = Camera();
		cam.AddComponent<cameraPos>();
		// As a child of the camera, the spawner moves with it.
		Make("Spawner", cam, 0, 0, typeof(platformSpawner));
		// The player's box keeps the default size of 1 by 1.
		GameObject p = Make("Player", null, 0, 0, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(player));
		p.tag = "Player";
		// Each frame, gravity lowers the vertical speed by 9.81 * 5 * 0.02 = 0.981.
		p.GetComponent<Rigidbody2D>().gravityScale = 5;
		Make("GameController", null, 0, 0, typeof(gameController));
		Make("Score", Canvas("UI"), 0, 0, typeof(Text), typeof(score));
		Sound();
		// Centred at x 10 and 50 wide, the box spans -15 to 35, and its top is at -2 + 0.5 = -1.5.
		Box(Make("Start", null, 10, -2, typeof(BoxCollider2D)), 50, 1, 0, false);
	}

	// The dark and the light half side by side, 6 above the spawn height; the trigger covers both.
	static GameObject Platform(bool spikes) {
		GameObject g = Make("Platform", null, 0, 0, typeof(BoxCollider2D), typeof(playerDetect));
		Box(g, 11.2f, 1, 6, true);
		Box(Make("Dark", g, -2.8f, 6, typeof(D_platform), typeof(BoxCollider2D)), 5.6f, 1, 0, false);
		Box(Make("Light", g, 2.8f, 6, typeof(L_platform), typeof(BoxCollider2D)), 5.6f, 1, 0, false);
		Make("Sprite", g, 2.8f, 6, typeof(SpriteRenderer), typeof(xRandom));
		if (spikes) {
			// One unit above the light half, tagged Death and a trigger, so it does not push the
			// player out.
			GameObject s = Make("Spikes", g, 2.8f, 7, typeof(BoxCollider2D));
			s.tag = "Death";
			Box(s, 1, 1, 0, true);
		}
		return g;
	}

	static GameObject GameOver() {
		GameObject g 		= 	Canvas("GameOver");
		// It starts 1000 to the right of the canvas centre.
		GameObject panel 	= 	Make("Panel", g, 1000, 0, typeof(RectTransform), typeof(moveToCentre), typeof(updateHighscore));
		Make("highscore", panel, 0, 0, typeof(Text)).GetComponent<Text>().text = "New highscore";
		Label<showPrefInt>(panel, "score", "score");
		Label<showPrefInt>(panel, "best", "highscore");
		Button(panel, "Retry", Load("Game"));
		Button(panel, "Menu", Load("Menu"));
		return g;
	}
}
