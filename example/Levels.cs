// The host's part of the start: the levels built in code from the scripts (blank placeholder objects, no art), and
// the player's input for one frame.
using System;
using System.Linq;
using UnityEngine;

public static class Levels {
	public static void Load(int level) {
		// LoadLevel only queues the index; the Frame that follows sweeps the scene and runs
		// Levels[index] at its end, so the new level's Starts come on the next frame.
		Engine.Levels = new Action[] { Boot, Traffic, Ending };
		Application.LoadLevel(level);
		Engine.Frame();
	}
	public static void Click(float x, float z) {
		// Frame clears mouseDown when it ends, so the click lasts one frame; the stub camera's
		// ScreenPointToRay reads x and z as world x and z.
		Input.mouseDown = true;
		Input.mousePosition = new Vector3(x, z, 0);
		Engine.Frame();
	}
	public static void Space() {
		Input.keyDown = KeyCode.Space;
		Engine.Frame();
	}
	public static void Wait(int frames) {
		while (frames-- > 0) Engine.Frame();
	}

	/// <summary>
	/// An object made inactive stays in the scene but out of Engine.Active, so Find, tag searches
	/// and Frame skip it.
	/// </summary>
	static GameObject Thing(string name, float x, float y, float z, string tag = "Untagged", bool active = true) {
		var thing = new GameObject(name) { tag = tag };
		thing.transform.position = new Vector3(x, y, z);
		thing.SetActive(active);
		return thing;
	}
	/// <summary>
	/// AddComponent has already run Awake when enabled is set; a disabled behaviour gets no Start
	/// or Update from Frame.
	/// </summary>
	static T With<T>(GameObject on, bool enabled) where T : Behaviour {
		var behaviour = on.AddComponent<T>();
		behaviour.enabled = enabled;
		return behaviour;
	}
	static Collider Box(GameObject on, float width, float height, float depth) {
		var box = on.AddComponent<Collider>();
		box.size = new Vector3(width, height, depth);
		return box;
	}
	static AudioClip Clip(string name, float length = 1) => new AudioClip { name = name, length = length };
	static AudioSource Source(GameObject on, string clip) {
		var source = on.AddComponent<AudioSource>();
		source.clip = Clip(clip);
		return source;
	}
	static GameObject Car(string name, float x, float z, Transform[] targets) {
		// At y .5 with a box one high, the car's bottom is at y 0, which is the floor's top.
		var car = Thing(name, x, .5f, z);
		Box(car, 2, 1, 2);
		car.AddComponent<NavMeshAgent>();
		// Cars without targets stay on layer 0, inside the mask of 1 given to the spawner below;
		// route cars go to layer 9, which a raycast with that mask never hits.
		if (targets == null) return car;
		car.layer = 9;
		var drive = car.AddComponent<SetDestination>();
		drive.targets = targets;
		drive.length = targets.Length;
		return car;
	}
	/// <summary>
	/// Targets(0, 0, 40, 0) gives markers at (0, .5, 0) and (40, .5, 0); an odd last value is
	/// dropped by the halving.
	/// </summary>
	static Transform[] Targets(params float[] xz) => Enumerable.Range(0, xz.Length / 2).Select(i => Thing("target", xz[2 * i], .5f, xz[2 * i + 1]).transform).ToArray();

	static void Boot() {
		Thing("Init", 0, 0, 0).AddComponent<Initalize>();
		var ost = Thing("Ost", 0, 0, 0);
		ost.AddComponent<DoNotDestroyYouFucker>();
		var music = Source(ost, "Ost");
		// Its clip lasts 600 seconds, so isPlaying stays true that long in realtime.
		music.clip.length = 600;
		music.Play();
	}

	// The player drives along x; the crossing cars drive up along z at x=10, one behind the other; the Chaser follows.
	static void Traffic() {
		var camera = Thing("Main Camera", 0, 40, 0, "MainCamera");
		camera.AddComponent<Camera>();
		var start = camera.AddComponent<RotateCameraAtTheStart>();
		var spawn = With<SpawnTrafficLightsOnClick>(camera, false);
		With<BlurEffect>(camera, false);
		Thing("LOGO", 0, 0, 0, "LOGO").AddComponent<GUITexture>().color = new Color(1, 1, 1);
		// The floor spans -60 to 60 on x and z with its top at y 0, so a click on open ground is
		// hit at height 0.
		Box(Thing("Plane", 0, -.5f, 0), 120, 1, 120);

		var player = Car("Player", -40, 0, null);
		var playerScript = With<PlayerScript>(player, false);
		playerScript.targets = Targets(0, 0, 40, 0);
		playerScript.length = 2;
		playerScript.firePrefab = Thing("Fire", 0, 0, 0, active: false);
		playerScript.carCrash = Source(player, "crash");
		playerScript.winClip = Clip("win");

		// The group is inactive and becomes the parent of the crossing cars and the Chaser, so
		// none of them updates, collides or is found until it is activated.
		var group = Thing("Traffic", 0, 0, 0, active: false);
		var chaser = Car("Chaser", -50, 0, null);
		chaser.AddComponent<FollowPlayer>().player = player;
		// The crossing cars start 16 apart on z (-50, -66, -82), each with its own marker at (10,
		// 30).
		foreach (var car in new[] { Car("WalkingCubeUp1", 10, -50, Targets(10, 30)), Car("WalkingCubeUp2", 10, -66, Targets(10, 30)),
			Car("WalkingCubeRight3", 10, -82, Targets(10, 30)), chaser })
			car.transform.parent = group.transform;

		var cube = Thing("DestinationCube", 40, .5f, 0).AddComponent<MoveDestinationCubeAround>();
		cube.axis = "x";
		cube.amount = 2;
		var building = Thing("Building", 0, .5f, 20);
		building.AddComponent<Renderer>();
		var pick = building.AddComponent<PickRandomMaterial>();
		pick.materials = new[] { new Material { name = "red" }, new Material { name = "green" }, new Material { name = "blue" } };
		pick.quantity = 3;

		var second = Thing("Second Camera", 0, 40, 0, "Second Camera");
		With<Camera>(second, false);
		var texts = second.AddComponent<GameOverTextList>();
		texts.Text3D = Enumerable.Range(0, 10).Select(i => Thing("GameOverText" + i, 0, 0, 9, active: false)).ToArray();
		texts.Clips = Enumerable.Range(0, 10).Select(i => Clip("gameover" + i)).ToArray();
		texts.denied = Thing("Denied", 0, 0, 9, active: false);
		texts.deniedClip = Clip("denied");
		Thing("Second Camera Audio", 0, 40, 0, "SecondCameraAudioSource").AddComponent<AudioSource>();

		// The light is an inactive template, so tag searches skip it, and its Instantiate copies
		// come out active with myLight pointed at the copy's own Light.
		var light = Thing("TrafficLight", 0, 0, 0, "TrafficLight", false);
		light.AddComponent<TrafficLight>().myLight = light.AddComponent<Light>();
		// As a trigger, it gives overlapping boxes OnTriggerEnter and OnTriggerExit instead of
		// OnCollisionEnter.
		Box(light, 8, 2, 8).isTrigger = true;
		spawn.trafficLightPrefab = light;
		spawn.placeS = Source(camera, "place");
		spawn.removeS = Source(camera, "remove");
		spawn.horns = new[] { Clip("horn0"), Clip("horn1") };
		spawn.hornsNumber = 2;
		spawn.hornAudioSource = camera.AddComponent<AudioSource>();
		spawn.mask = new LayerMask { value = 1 };

		start.groupToEnable = group;
		start.playerNavMeshAgent = player.GetComponent<NavMeshAgent>();
		start.playerNavMeshAgent.enabled = false;
		start.playerScript = playerScript;
		start.PlayerArrow = Thing("PlayerArrow", -40, 3, 0, active: false);
		start.PlayerArrow.AddComponent<MoveArrowUpDown>();
		start.startCar = Clip("start");
		start.spawnClick = spawn;
		start.delay = 1;
		start.time = 1;
	}

	static void Ending() {
		Thing("Main Camera", 0, 40, 0, "MainCamera").AddComponent<Camera>();
		var car = Car("Car", 0, -10, null);
		car.AddComponent<Rigidbody>();
		var ending = car.AddComponent<SetTargetEnding>();
		ending.target = Thing("Target", 0, .5f, 10);
		ending.denial = Thing("Denial", 0, 0, 9, active: false);
		ending.denialClip = Clip("denial");
		ending.merdaccia = Clip("merdaccia");
		ending.explosion = Thing("Explosion", 0, 0, 0, active: false);
	}
}
