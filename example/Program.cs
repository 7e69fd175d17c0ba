// The start: does the engine's part for one level. Builds the level's scene, then reads typed
// commands, one a line, standing for touches, keys and contacts, and runs 30 frames a second.
using System;
using System.Linq;
using UnityEngine;

public static class Level
{
	public const float FrameTime = 1f / 30;

	public static void Main(string[] args)
	{
		// args[0] must hold the level number: with no argument this throws
		// IndexOutOfRangeException, and a non-number throws FormatException.
		Build(int.Parse(args[0]));
		string line;
		// Reads commands until input ends, when ReadLine returns null; game time moves only
		// through wait and key commands, never between lines.
		while ((line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// Sets the level as the level menu would, on a fresh game state, and builds its scene.
	/// </summary>
	public static void Build(int level)
	{
		// Empties the scene and sets game time back to 0, so objects from a previous Build can no
		// longer be found.
		Engine.Clear();
		StaticVariables.currentLevel = level;
		StaticVariables.gameMode = 2;
		// The shared statics outlive a Build, so the counters and flags are zeroed here; isSound,
		// iseffects, xpos, targets, timeFloat and the per-species caps are left as they were, so a
		// "sound off" carries into the next level.
		StaticVariables.score = StaticVariables.kills = StaticVariables.killhen = StaticVariables.killsheep = 0;
		StaticVariables.killrabbit = StaticVariables.killhorse = 0;
		StaticVariables.game_Pause = StaticVariables.isGameOver = StaticVariables.isHorseMoving = StaticVariables.isBullJumping = false;

		// Bare objects holding only the component that is read from them, named so that lookups by
		// name, such as Find and the press and show commands, reach them.
		foreach (string name in new[] { "loading", "dText", "lvno", "Time", "Score", "Target" }) {
			new GameObject(name).AddComponent<TextMesh>();
		}
		foreach (string name in new[] { "btnClickSound", "GameplaySound", "LevelCompleteSound", "LevelFailSound", "WolfSound", "AttackSound" }) {
			new GameObject(name).AddComponent<AudioSource>();
		}
		new GameObject("RabbitPath");
		GameObject popup = new GameObject("ScorePopup");
		popup.AddComponent<TextMesh>();

		GameObject wolf = new GameObject("WolfLP-update");
		wolf.tag = "Player";
		wolf.AddComponent<Collider>();
		// The stub creates animation states with length 0, so the Jump state gets an explicit
		// length of 1 s.
		wolf.AddComponent<Animation>()["Jump"].length = 1f;
		ClickListeners game = wolf.AddComponent<ClickListeners>();
		game.player = wolf.transform;
		game.JumpButton = Button("JumpButton");
		game.pauseButton = Button("pauseButton");
		game.ObjectiveObj = Button("ObjectiveObj");
		game.PauseObject = new GameObject("PauseObject");
		game.GameOverObject = new GameObject("GameOverObject");
		game.GameWinOBJ = new GameObject("GameWinOBJ");
		game.Controls = new GameObject("Controls");
		game.KillScore = new GameObject("KillScore");
		game.targetimg = new GameObject("targetimg");
		game.MainCamera = new GameObject("MainCamera");
		// Only PauseObject starts hidden, and Find skips inactive objects, so a press command
		// cannot reach it until it is shown.
		game.PauseObject.SetActive(false);

		// Prey rows from x 500 on, all more than 400 from the wolf's start.
		string[] prey = { "Rabbit", "Hen", "Zebra", "Sheep", "Deer" };
		// counts and points match prey by index. For example, row 2 gives 5 Zebras at x 500, 550,
		// … 700 and z 200, each worth 20.
		int[] counts = { 8, 4, 5, 4, 2 };
		int[] points = { 10, 5, 20, 15, 30 };
		for (int row = 0; row < prey.Length; row++) {
			for (int i = 0; i < counts[row]; i++) {
				// Movers start disabled, so prey stand still until something enables hoMove.
				Thing(prey[row], points[row], popup, new Vector3(500 + 50 * i, 0, 100 * row)).AddComponent<hoMove>().enabled = false;
			}
		}
		// The explosives sit at negative x, away from the prey: FuelTank at -500, Car at -550 and
		// AeroPlane at -600, each worth 50.
		string[] crash = { "FuelTank", "Car", "AeroPlane" };
		for (int i = 0; i < crash.Length; i++) {
			GameObject thing = Thing(crash[i], 50, popup, new Vector3(-500 - 50 * i, 0, 0));
			thing.AddComponent<MyDetonator>();
			thing.GetComponent<Collisionwithobjects>().hitClip = new AudioClip();
		}
	}

	/// <summary>
	/// DialogButton turns the OnMouseDown and OnMouseUp sent by the press and release commands into
	/// its touch events.
	/// </summary>
	static GameObject Button(string name)
	{
		GameObject button = new GameObject(name);
		button.AddComponent<DialogButton>();
		return button;
	}

	static GameObject Thing(string tag, int score, GameObject popup, Vector3 position)
	{
		// The name and the tag are the same, so the press and show commands (by name) and the
		// trigger and collide commands (by tag) all find it.
		GameObject thing = new GameObject(tag);
		thing.tag = tag;
		thing.transform.position = position;
		thing.AddComponent<Collider>();
		thing.AddComponent<Animation>();
		Collisionwithobjects contact = thing.AddComponent<Collisionwithobjects>();
		contact.score = score;
		contact.textdisplay = popup;
		return thing;
	}

	public static void Frames(float seconds)
	{
		// Rounds the time to whole frames, with the bound worked out again on each pass. For
		// example, 1.1 s is 33 frames and 0.1 s is 3, while anything under half a frame runs none.
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
			Engine.Frame(FrameTime);
		}
	}

	/// <summary>
	/// Runs one typed command.
	/// </summary>
	public static void Command(string line)
	{
		// Blank entries are dropped, so repeated spaces don't count as words and an empty line
		// does nothing.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) {
			return;
		}
		// Find sees only active objects that are not destroyed; if the wolf is gone, the move,
		// trigger and collide commands throw NullReferenceException.
		GameObject wolf = GameObject.Find("WolfLP-update");
		string arg = word.Length > 1 ? word[1] : "";
		// The key is the verb plus its argument count, so "pref a 3" gives "pref/2" (set) and
		// "pref a" gives "pref/1" (print). A wrong count falls through to "unknown command".
		switch (word[0] + "/" + (word.Length - 1)) {
		case "pref/2":
			PlayerPrefs.SetInt(arg, int.Parse(word[2]));
			return;
		case "pref/1":
			Console.WriteLine(arg + " = " + PlayerPrefs.GetInt(arg));
			return;
		case "wait/1":
			Frames(float.Parse(arg));
			return;
		case "press/1":
		case "release/1":
			GameObject button = GameObject.Find(arg);
			if (button) {
				button.SendMessage(word[0] == "press" ? "OnMouseDown" : "OnMouseUp", null);
			} else {
				Console.WriteLine("no active object " + arg);
			}
			return;
		case "key/1":
			// The key is down for one frame and up on the next, so each key command advances two
			// frames (2/30 s).
			Engine.keyDown = arg;
			Engine.Frame(FrameTime);
			Engine.keyDown = null;
			Engine.keyUp = arg;
			Engine.Frame(FrameTime);
			Engine.keyUp = null;
			return;
		case "move/2":
			// Keeps the wolf's height. isHorseMoving then stays true until the next Build clears
			// it.
			wolf.transform.position = new Vector3(float.Parse(arg), wolf.transform.position.y, float.Parse(word[2]));
			StaticVariables.isHorseMoving = true;
			return;
		case "trigger/1":
		case "collide/1":
			// Only the first active object carrying the tag receives the message, with the wolf's
			// collider as the other party.
			GameObject target = GameObject.FindGameObjectsWithTag(arg).FirstOrDefault();
			if (!target) {
				Console.WriteLine("no object tagged " + arg);
			} else if (word[0] == "trigger") {
				target.SendMessage("OnTriggerEnter", wolf.collider);
			} else {
				target.SendMessage("OnCollisionEnter", new Collision { collider = wolf.collider });
			}
			return;
		case "sound/1":
			// Any word other than "on" turns it off.
			StaticVariables.isSound = arg == "on";
			return;
		case "effects/1":
			StaticVariables.iseffects = arg == "on";
			return;
		case "show/0":
			Show();
			return;
		}
		Console.WriteLine("unknown command: " + line);
	}

	static void Show()
	{
		// Lists every live object, active or not, in the order created, on one line each: name,
		// tag, state, position, then text, sound, clip and mover when present.
		foreach (GameObject g in Engine.Live) {
			string line = g.name + " [" + g.tag + "] " + (g.activeInHierarchy ? "active " : "inactive ") + g.transform.position;
			TextMesh text = g.GetComponent<TextMesh>();
			if (text) {
				// Newlines are escaped so that a multi-line text still prints on one line.
				line += " text \"" + text.text.Replace("\n", "\\n") + "\"";
			}
			AudioSource sound = g.GetComponent<AudioSource>();
			if (sound && sound.isPlaying) {
				line += " sound playing";
			}
			Animation animation = g.GetComponent<Animation>();
			if (animation && animation.playing != null) {
				line += " clip " + animation.playing;
			}
			hoMove mover = g.GetComponent<hoMove>();
			if (mover && mover.enabled) {
				line += " hoMove on";
			}
			Console.WriteLine(line);
		}
	}
}
