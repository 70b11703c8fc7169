using UnityEngine;

/// <summary>
/// The build list and what each scene holds, built in code as the engine would load it. Objects are
/// boxes placed so that the scripts' clicks and raycasts reach them; textures are blank placeholders
/// with a name.
/// </summary>
static class Scenes {
	public static void Register () {
		// Emptied first, so a second call starts the build list over.
		Engine.levels.Clear();
		Engine.AddLevel("Menu", MainMenu);
		// Fase1 to Fase45 share one builder; only the stage name tells them apart.
		for (int i = 1; i <= 45; i++) Engine.AddLevel("Fase" + i, Stage);
		Engine.AddLevel("Fases", Select1To30);
		Engine.AddLevel("Faseb", Select31To45);
		Engine.AddLevel("Selection", OlderSelect);
	}

	static GameObject Box (string name, Vector3 position, float width, float height, float depth) {
		GameObject g = new GameObject(name);
		g.transform.position = position;
		g.AddComponent<Collider>().size = new Vector3(width, height, depth);
		return g;
	}

	static Transform MainCamera (Vector3 position, Vector3 axis, float angle) {
		GameObject g = new GameObject("Main Camera");
		// Camera.main finds the camera by this tag.
		g.tag = "MainCamera";
		g.AddComponent<Camera>().orthographicSize = 3;
		g.transform.position = position;
		g.transform.Rotate(axis, angle);
		return g.transform;
	}

	// A box in front of the camera: right and up in screen axes, 8 units away.
	static GameObject Ahead (Transform camera, string name, float right, float up) {
		// With an unturned camera at the origin, right -1.2 and up 1.5 give the point (-1.2, 1.5,
		// 8).
		return Box(name, camera.position + camera.rotation * new Vector3(right, up, 8), 0.4f, 0.4f, 0.4f);
	}

	static GUISkin Skin () {
		GUISkin skin = new GUISkin();
		// Six empty styles, so customStyles[0] to [5] are never null.
		skin.customStyles = new GUIStyle[6];
		for (int i = 0; i < 6; i++) skin.customStyles[i] = new GUIStyle();
		return skin;
	}

	static void MainMenu () {
		MainCamera(Vector3.zero, Vector3.up, 0);
		MenuPrincipal menu = new GameObject("MenuPrincipal").AddComponent<MenuPrincipal>();
		menu.background = new Texture("background");
		menu.skin = Skin();
		menu.click = menu.gameObject.AddComponent<AudioSource>();
	}

	// The camera looks down on the table at 30 degrees; the ball starts in the lower 45% of the
	// screen, and Lata3 lies 45 degrees to the side of it.
	static void Stage () {
		MainCamera(new Vector3(0, 7, -27), new Vector3(1, 0, 0), 30);
		// Kept as a prefab; the ball in play is its copy, which the tests find as
		// Bola_Tennis(Clone).
		GameObject ball = Engine.Prefab(Box("Bola_Tennis", Vector3.zero, 0.3f, 0.3f, 0.3f));
		ball.tag = "Bola";
		// Frozen until thrown; the tests count a throw only from a frozen ball.
		ball.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		Bola bola = ball.AddComponent<Bola>();
		// The field points at its own object, so Instantiate points the copy's field at the copy.
		bola.bola = ball;
		bola.audiobola = ball.AddComponent<AudioSource>();

		GameObject floor = Box("Floor", new Vector3(0, -1, 0), 60, 1, 60);
		floor.tag = "Floor";
		// The floor, like the ledge below, holds the prefab object, not a ball in play.
		floor.AddComponent<Floor>().bolas = ball;
		GameObject mesa = Box("Mesa", new Vector3(0, 3.5f, -20), 3.6f, 0.4f, 4);
		mesa.tag = "Mesa";
		mesa.AddComponent<Mesafall>();

		float[] x = { -0.7f, -0.1f, 1.21f, 0.5f };
		GameObject pendulo = new GameObject("Pendulo");
		pendulo.transform.position = new Vector3(0.5f, 5.5f, -21);
		for (int i = 0; i < 4; i++) {
			GameObject lata = Box("Lata" + (i + 1), new Vector3(x[i], 4, -21), 0.3f, 0.6f, 0.3f);
			lata.tag = "Lata";
			lata.AddComponent<Rigidbody>();
			if (i < 3) lata.AddComponent<Hit>().audios = lata.AddComponent<AudioSource>();
			else {
				// Lata4 hangs straight below Pendulo, at the same x of 0.5.
				lata.transform.parent = pendulo.transform;
				lata.AddComponent<HitPendulo>().audios = lata.AddComponent<AudioSource>();
			}
		}

		Copo copo = Box("Copo", new Vector3(-1.4f, 3.9f, -20.5f), 0.2f, 0.4f, 0.2f).AddComponent<Copo>();
		copo.copo = copo.gameObject;
		copo.copoquebrado = new GameObject("CopoQuebrado");
		copo.copoquebrado.transform.position = copo.transform.position;
		for (int i = 1; i <= 3; i++) {
			GameObject caco = new GameObject("Caco" + i);
			// Shards one to three sit 0.1 below the glass, level with it and 0.1 above it.
			caco.transform.position = copo.transform.position + new Vector3(0, 0.1f * i - 0.2f, 0);
			caco.AddComponent<Rigidbody>();
			caco.transform.parent = copo.copoquebrado.transform;
		}
		// Hidden with its shards until the glass breaks.
		copo.copoquebrado.SetActive(false);
		Explosion barril = Box("Barril", new Vector3(1.6f, 4.1f, -19.5f), 0.5f, 0.8f, 0.5f).AddComponent<Explosion>();
		barril.boom = barril.gameObject.AddComponent<AudioSource>();
		barril.explosion = Engine.Prefab(new GameObject("Explosao"));
		// A trigger a little wider and lower than the table: 4 by 5 against 3.6 by 4.
		GameObject failSafe = Box("FailSafe", new Vector3(0, 3, -20), 4, 0.4f, 5);
		failSafe.GetComponent<Collider>().isTrigger = true;
		failSafe.AddComponent<TriggerFailSafe>();
		// Runs along the table's edge nearest the camera; the table spans z -22 to -18.
		Box("Borda", new Vector3(0, 3.6f, -22.2f), 3.6f, 0.2f, 0.3f).AddComponent<bolakill>().bola = ball;

		GameObject flags = Engine.Prefab(new GameObject("MenuEntreFases"));
		string[] flag = { "BandeirinhaMenu", "BandeirinhaRestart", "BandeirinhaNext" };
		// Only a copy's root gets (Clone) in its name, so in play the flags keep these names.
		for (int i = 0; i < 3; i++) Box(flag[i], new Vector3(0.8f * i - 0.8f, 4.6f, -22), 0.4f, 0.4f, 0.1f).transform.parent = flags.transform;
		GameObject musica = new GameObject("Musica");
		musica.AddComponent<AudioSource>();
		GUIText level = new GameObject("Level").AddComponent<GUIText>();
		// GUIText positions are fractions of the screen, so this is centred near the top.
		level.transform.position = new Vector3(0.5f, 0.95f, 0);
		GUISkin skin = Skin();

		GameObject gui = new GameObject("GUI");
		GUIcoisas coisas = gui.AddComponent<GUIcoisas>();
		coisas.Stats = skin;
		coisas.musicIconOn = new Texture("musicOn");
		coisas.musicIconOff = new Texture("musicOff");
		coisas.soundIconOn = new Texture("soundOn");
		coisas.soundIconOff = new Texture("soundOff");
		coisas.music = musica;
		Fases fases = gui.AddComponent<Fases>();
		fases.Stats = skin;
		fases.Level = level;
		fases.menuentrefases = flags;
		fases.estrelas = Engine.Prefab(new GameObject("Estrela"));
		Menu menu = gui.AddComponent<Menu>();
		menu.Stats = skin;
		menu.Level = level;
		menu.menuentrefases = flags;
	}

	// Three blocks of ten stages, one for each turn of the camera (-50, 0, +50 degrees about y).
	static void Select1To30 () {
		Transform camera = MainCamera(Vector3.zero, Vector3.up, -50);
		Quaternion start = camera.rotation;
		string[][] turns = { new[] { null, "Next11" }, new[] { "Previus10", "Next21" }, new[] { "Previus20", "Next31" } };
		for (int k = 0; k < 3; k++) {
			// j / 5 is integer division, giving two rows of five at up 1.2 and 0.3, spaced 0.6
			// across.
			for (int j = 0; j < 10; j++) Ahead(camera, (10 * k + j + 1).ToString(), (j % 5 - 2) * 0.6f, 1.2f - j / 5 * 0.9f);
			if (turns[k][0] != null) Ahead(camera, turns[k][0], -1.2f, -1.5f);
			Ahead(camera, turns[k][1], 1.2f, -1.5f);
			camera.Rotate(Vector3.up, 50);
		}
		// Turned back to the first block, so the selection ball is placed below its stages.
		camera.rotation = start;
		GameObject bola = new GameObject("Bola");
		bola.transform.position = camera.rotation * new Vector3(0, -2.4f, 8);
		new GameObject("Stars").AddComponent<Stars>().stare = Engine.Prefab(new GameObject("Estrela"));
		new GameObject("SelectLevel").AddComponent<SelectLevel>().bola = bola;
	}

	static void Select31To45 () {
		Transform camera = MainCamera(Vector3.zero, Vector3.up, 0);
		// Three rows, at up 1.5, 0.5 and -0.5.
		for (int j = 0; j < 15; j++) Ahead(camera, (31 + j).ToString(), (j % 5 - 2) * 0.6f, 1.5f - j / 5);
		Ahead(camera, "Voltar", 0, -2);
		new GameObject("Mundo2").AddComponent<Mundo2>().stare = Engine.Prefab(new GameObject("Estrela"));
	}

	static void OlderSelect () {
		Transform camera = MainCamera(Vector3.zero, Vector3.up, 0);
		// Three rows of six, running right from -1.5 to 1.5, at up 1.5, 0 and -1.5.
		for (int j = 0; j < 18; j++) Ahead(camera, "Fase" + (j + 1), (j % 6 - 2.5f) * 0.6f, 1.5f - j / 6 * 1.5f);
		Selection selection = new GameObject("Selection").AddComponent<Selection>();
		selection.stars = new Texture("stars");
		selection.starfail = new Texture("starfail");
		selection.bola = new GameObject("Bola");
	}
}
