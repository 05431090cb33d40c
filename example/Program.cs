// The host: does Unity's part for the scripts. It builds the two levels in code, as their scenes
// would hold them (missing art is an empty GameObject), runs the frames and feeds the controllers
// from commands, one a line, read from standard input or from the file given as its argument.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using tv.ouya.console.api;

public static class Program {
	/// <summary>
	/// Run also gives this writer to Debug.output, so script log lines land in the same stream as
	/// the echoed commands and labels.
	/// </summary>
	static TextWriter output;

	public static void Main(string[] args) {
		Run(args.Length > 0 ? new StreamReader(args[0]) : Console.In, Console.Out);
	}

	/// <summary>
	/// Sets the 1920×1080 screen that Camera.ScreenPointToRay divides by and installs Build as the
	/// builder. It opens MainMenu before reading any command, and reading stops at end of input or
	/// once a frame sets Application.quit.
	/// </summary>
	public static void Run(TextReader input, TextWriter writer) {
		output = Debug.output = writer;
		Screen.width = 1920;
		Screen.height = 1080;
		Application.builder = Build;
		Application.quit = false;
		Application.Open("MainMenu");
		string line;
		while (!Application.quit && (line = input.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) {
				continue;
			}
			output.WriteLine("> " + line);
			switch (w[0]) {
				case "press":
					// Finds the OuyaController constant by reflection, adding DPAD_ for UP and
					// DOWN: "press 0 DOWN" reads BUTTON_DPAD_DOWN (20). A word with no such
					// constant gives a null field, and the call throws.
					int button = (int)typeof(OuyaController).GetField("BUTTON_" + (w[2] == "UP" || w[2] == "DOWN" ? "DPAD_" : "") + w[2]).GetValue(null);
					// SetButton takes effect in the next frame, so the first Frame sees the button
					// go down and the second sees it come up. A press therefore costs two frames,
					// and GetButtonUp fires in the second.
					OuyaSDK.OuyaInput.SetButton(int.Parse(w[1]), button, true);
					Frame();
					OuyaSDK.OuyaInput.SetButton(int.Parse(w[1]), button, false);
					Frame();
					break;
				case "stick":
					// No frame runs here. The values persist, so the stick acts in later press or
					// wait frames.
					OuyaSDK.OuyaInput.SetAxis(int.Parse(w[1]), OuyaController.AXIS_LS_X, float.Parse(w[2]));
					OuyaSDK.OuyaInput.SetAxis(int.Parse(w[1]), OuyaController.AXIS_LS_Y, float.Parse(w[3]));
					break;
				case "wait":
					// Each second becomes 60 frames, rounded: "wait 2.5" runs 150 frames and "wait
					// 0.02" runs one, since 1.2 rounds to 1.
					for (int n = (int)Math.Round(float.Parse(w[1]) * 60); n > 0; n--) {
						Frame();
					}
					break;
				case "menu":
					OuyaSDK.menuAppearing();
					break;
				case "pause":
					OuyaSDK.pause();
					break;
				case "resume":
					OuyaSDK.resume();
					break;
				case "scene":
					foreach (GameObject g in GameObject.scene.Where(g => g.activeSelf)) {
						output.WriteLine(g.name + " " + g.transform.position);
					}
					break;
			}
			// GUI.labels is cleared only when a frame starts, so commands that run no frame
			// (stick, menu, scene) print the previous frame's labels again.
			foreach (string label in GUI.labels.Where(l => l.Trim() != "")) {
				output.WriteLine("| " + label.Replace("\n", " "));
			}
		}
		if (Application.quit) {
			output.WriteLine("quit");
		}
	}

	// one frame of 1/60 s, none once the game has quit
	static void Frame() {
		if (!Application.quit) {
			Application.Frame(1 / 60f);
		}
	}

	/// <summary>
	/// Application.Open calls this after emptying the old scene and sends Awake to what it builds
	/// afterwards.
	/// </summary>
	static void Build(string level) {
		output.WriteLine("level " + level);
		GameObject ouya = new GameObject("OuyaGameObject");
		if (level == "MainMenu") {
			GameObject menu = new GameObject("Menu");
			menu.AddComponent<MenuScript>();
			menu.AddComponent<IAPScript>();
			return;
		}
		HoldsPrefabs holder = new GameObject("PrefabHolder").AddComponent<HoldsPrefabs>();
		holder.plantedBanana = new GameObject[2];
		holder.bananaTree = new GameObject[2];
		// The marker is built as a prefab, outside GameObject.scene, so it gets no messages until
		// instantiated. The planted bananas and trees below are built the same way.
		GameObject marker = new GameObject("Too Close", true);
		marker.AddComponent<tooClose>();
		string[] names = {"Blaine", "Albert"};
		for (int i = 0; i < 2; i++) {
			GameObject planted = new GameObject("Planted Banana " + names[i], true);
			planted.AddComponent<plantedBananaPosition>();
			planted.AddComponent<growTree>().playerPlantNum = i;
			holder.plantedBanana[i] = planted;
			holder.bananaTree[i] = new GameObject("Banana Tree " + names[i], true);

			GameObject player = new GameObject(i == 0 ? "First Person Controller" : "Second First Person Controller");
			// Player 1 stands at z 0 and player 2 at z 5.
			player.transform.position = new Vector3(0, 1, 5 * i);
			GameObject view = new GameObject("Camera " + names[i]);
			view.transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
			Camera camera = view.AddComponent<Camera>();
			// i 0 gives the rect (0, 0.5, 1, 0.5), the upper half of the screen; i 1 gives (0, 0,
			// 1, 0.5), the lower half.
			camera.rect = new Rect(0, 0.5f - 0.5f * i, 1, 0.5f);
			view.AddComponent<followFirstPersonController>().firstCont = player;

			HoldBanana hold = player.AddComponent<HoldBanana>();
			// playerNum is 1-based, while i and the holder arrays are 0-based.
			hold.playerNum = i + 1;
			hold.mainCamera = camera;
			hold.bhhud1 = new GameObject("Hand 1 " + names[i]);
			hold.bhhud2 = new GameObject("Hand 2 " + names[i]);
			hold.eatParticles = new GameObject("Eat Particles " + names[i]);
			hold.tooClose = marker;
			hold.eatingsound = player.AddComponent<AudioSource>();
			hold.OuyaGameObject = ouya;
			hold.bananahand1 = true;
			player.AddComponent<CharacterMotor>();
			player.AddComponent<ControlLSmov>();
			player.AddComponent<FPSInputController>();
			player.AddComponent<StayInBounds>();
			if (i == 0) {
				holder.player1 = player;
			} else {
				holder.player2 = player;
			}

			// player 1's dropped bananas lie to the left, player 2's to the right
			for (int n = 0; n < 2; n++) {
				GameObject banana = new GameObject("Banana " + names[i]);
				// For player 1 (i 0), x = (8 + 6n)(2i − 1) gives −8 and −14; for player 2 it gives
				// 8 and 14. All of these bananas lie at z 2.5.
				banana.transform.position = new Vector3((8 + 6 * n) * (2 * i - 1), 0, 2.5f);
				banana.AddComponent<pickupBanana>().playerPlantNum = i;
				banana.AddComponent<rottingBanana>().playerPlantNum = i;
			}
		}
	}
}
