// What a player does, played through the levels that example/ builds, then the rules it rests on.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	static GameObject Find(string name) => GameObject.Find(name);
	static Vector3 At(string name) => Find(name).transform.position;
	/// <summary>
	/// Counts exact log lines; Level clears the log after the build, so a count starts after the
	/// level's own load line.
	/// </summary>
	static int Said(string line) => Engine.Log.Count(said => said == line);
	/// <summary>
	/// Only active lights are counted, so the inactive template built in Levels is never among
	/// them.
	/// </summary>
	static GameObject[] Lights => GameObject.FindGameObjectsWithTag("TrafficLight");

	// A known start: nothing left of another test's levels.
	static void Level(int level) {
		// Only active objects are destroyed here, kept ones included; the load's sweep then
		// removes every remaining object not marked kept.
		foreach (var thing in Engine.Active.ToList()) Object.Destroy(thing);
		// PlayerPrefs and timeScale are static in the stub and outlive a test, so each is reset.
		PlayerPrefs.SetInt("restart", 0);
		Time.timeScale = 1;
		Levels.Load(level);
		Engine.Log.Clear();
	}
	// Level 1 with the start clicked and the camera turned.
	static void Started() {
		Level(1);
		// 110 frames of .02 s make 2.2 s, which is more than the start's delay of 1 plus time of 1
		// set in Levels.
		Levels.Click(0, 0);
		Levels.Wait(110);
	}

	[Fact]
	public void Boot_LoadsLevelOneAndKeepsTheMusic() {
		Level(0);
		Levels.Wait(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("restart"));
		Levels.Load(1);
		Assert.NotNull(Find("Ost"));
	}

	[Fact]
	public void Intro_WaitsForAClickThenTurnsTheCameraAndStarts() {
		Level(1);
		Levels.Wait(20);
		Assert.Equal(-40, At("Player").x);
		// Find sees only active objects, so null here means the traffic group is not active yet.
		Assert.Null(Find("Traffic"));
		Levels.Click(0, 0);
		Assert.Empty(Lights);
		Assert.Equal(1, Said("sound start"));
		Assert.True(Find("Player").GetComponent<PlayerScript>().enabled);
		Levels.Wait(85);
		Assert.InRange(Camera.main.transform.eulerAngles.x, 1, 89);
		Assert.Null(Find("PlayerArrow"));
		Levels.Wait(25);
		Assert.Equal(90, Camera.main.transform.eulerAngles.x);
		Assert.NotNull(Find("PlayerArrow"));
		Assert.True(Camera.main.GetComponent<SpawnTrafficLightsOnClick>().enabled);
		Assert.True(Find("LOGO").guiTexture.color.a < 1);
	}

	[Fact]
	public void Intro_AReloadStartsAtOnceWithTheLogoHidden() {
		Level(1);
		Levels.Load(1);
		Levels.Wait(2);
		Assert.Null(Find("LOGO"));
		Assert.NotNull(Find("Traffic"));
	}

	[Fact]
	public void PlaceLight_ReplacesTheLightAndHonks() {
		Started();
		Levels.Click(10, -15);
		Levels.Click(-20, 10);
		// The positions are compared as text, so only to one decimal: the click's x and z with the
		// floor's top at y 0.
		Assert.Equal(new Vector3(-20, 0, 10).ToString(), Assert.Single(Lights).transform.position.ToString());
		Assert.Equal(2, Said("sound place"));
		Levels.Wait(60);
		Assert.True(Engine.Log.Count(said => said.StartsWith("sound horn")) >= 2);
	}

	[Fact]
	public void RemoveLight_LetsTheHeldCarAndChaserDriveOn() {
		Started();
		Levels.Click(10, -15);
		Levels.Wait(100);
		var car = Find("WalkingCubeUp1").GetComponent<SetDestination>();
		Assert.True(car.inTheArray);
		Levels.Click(10, -15);
		Assert.Empty(Lights);
		Assert.Equal(1, Said("sound remove"));
		Assert.False(car.inTheArray);
		Levels.Wait(20);
		Assert.True(car.transform.position.z > -14);
	}

	[Fact]
	public void Light_IsRedAndHoldsCarsAndTheChaser() {
		Started();
		Levels.Click(-20, 0);
		var light = Assert.Single(Lights).GetComponent<TrafficLight>();
		Levels.Wait(1);
		Assert.True(light.stop);
		Assert.Equal(0, light.myLight.color.g);
		Levels.Wait(60);
		var follow = Find("Chaser").GetComponent<FollowPlayer>();
		Assert.False(follow.enabled);
		// Precision 1 compares to one decimal place, so the Chaser must be near the light's x of
		// -20.
		Assert.Equal(-20, At("Chaser").x, 1);
		light.Switch();
		Assert.True(follow.enabled);
		Levels.Click(-17, 0);
		Levels.Click(-17, 0);
		Assert.False(follow.enabled);
		Levels.Click(10, -15);
		Assert.True(follow.enabled);
		Levels.Wait(100);
		Assert.True(Find("WalkingCubeUp2").GetComponent<SetDestination>().inTheArray);
		Assert.True(Vector3.Distance(new Vector3(10, 0, -15), At("WalkingCubeUp2")) < 2);
	}

	[Fact]
	public void Traffic_DrivesItsRouteAgainAndStopsForGoodOnACrash() {
		Started();
		var car = Find("WalkingCubeUp1");
		// Steps one frame at a time while the car's z keeps growing; the loop ends on the frame z
		// stops growing or drops back.
		for (float last = -99; car.transform.position.z > last; Levels.Wait(1)) last = car.transform.position.z;
		Assert.Equal(-50, car.transform.position.z, 0);
		var other = Find("WalkingCubeUp2");
		// Both cars' solid 2 by 1 by 2 boxes now overlap, so the next physics step sends
		// OnCollisionEnter to each.
		other.transform.position = car.transform.position;
		Levels.Wait(5);
		Assert.False(car.GetComponent<SetDestination>().notCrashed);
		Assert.False(other.GetComponent<SetDestination>().notCrashed);
		var place = car.transform.position;
		Levels.Wait(20);
		Assert.Equal(place, car.transform.position);
	}

	[Fact]
	public void Chaser_DrivesToThePlayer() {
		Started();
		var player = Find("Player");
		// With its agent off, the player stays where it is put.
		player.GetComponent<NavMeshAgent>().enabled = false;
		player.transform.position = new Vector3(-30, .5f, 20);
		Levels.Wait(120);
		Assert.True(Vector3.Distance(At("Chaser"), player.transform.position) < 2);
	}

	[Fact]
	public void Win_FadesAndLoadsTheNextLevel() {
		Started();
		Levels.Click(10, -15);
		Levels.Wait(400);
		Assert.Equal(1, Said("sound win"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Crash_EndsTheGameUntilAClick() {
		Started();
		Levels.Wait(160);
		var player = Find("Player");
		Assert.False(player.GetComponent<PlayerScript>().enabled);
		Assert.NotNull(Find("Fire(Clone)"));
		Assert.Equal(.25f, Time.timeScale);
		Assert.Equal(1, Said("sound crash"));
		Assert.True(Camera.main.GetComponent<BlurEffect>().enabled);
		Assert.True(GameObject.FindGameObjectWithTag("Second Camera").camera.enabled);
		Assert.Single(Engine.Active, thing => thing.name.StartsWith("GameOverText"));
		Assert.False(Camera.main.GetComponent<SpawnTrafficLightsOnClick>().enabled);
		Assert.Null(Find("Denied"));
		// At timeScale .25, deltaTime is .005, so these 450 frames are 2.25 s of scaled time but 9
		// s of realtime.
		Levels.Wait(450);
		Assert.Equal(30, Camera.main.GetComponent<BlurEffect>().iterations);
		Assert.Equal(player.transform.position, Camera.main.transform.position);
		Assert.NotNull(Find("Denied"));
		Assert.Equal(1, Said("sound denied"));
		Levels.Click(0, 0);
		Assert.Equal(1, Said("level 1 loaded"));
	}

	[Fact]
	public void Skip_LoadsTheNextLevelOnceEvenWhileLoading() {
		Started();
		Levels.Space();
		Assert.Equal(1, Said("level 2 loaded"));
		Started();
		// The load is queued before the Space frame, so isLoadingLevel is true while that frame's
		// Updates run; exactly one level line shows the skip added no second load.
		Application.LoadLevel(1);
		Levels.Space();
		Assert.Equal(1, Engine.Log.Count(said => said.StartsWith("level")));
	}

	[Fact]
	public void Ending_BlowsUpTheCarAndDenies() {
		Level(0);
		Levels.Wait(1);
		Levels.Load(2);
		Levels.Wait(1);
		Assert.Null(Find("Ost"));
		Levels.Wait(45);
		Assert.False(Find("Car").GetComponent<NavMeshAgent>().enabled);
		Assert.Equal(1, Said("sound merdaccia"));
		Assert.NotNull(Find("Explosion(Clone)"));
		// The stub's AddExplosionForce lifts the car straight up, so its height rises above its
		// start of .5.
		Assert.True(At("Car").y > .5f);
		Levels.Wait(10);
		Assert.NotNull(Find("Denial"));
		Assert.Equal(1, Said("sound denial"));
	}

	[Fact]
	public void MovingParts_BobSlideAndPickAMaterial() {
		Started();
		// The minimums start at the values set in Levels: the arrow's y of 3 and the cube's x of
		// 40.
		float arrowLow = 3, cubeLow = 40;
		for (int frame = 0; frame < 150; frame++) {
			Levels.Wait(1);
			arrowLow = System.Math.Min(arrowLow, At("PlayerArrow").y);
			cubeLow = System.Math.Min(cubeLow, At("DestinationCube").x);
		}
		// 150 frames make 3 s; the expected lows are one below the arrow's start, and two (the
		// cube's amount) below the cube's start.
		Assert.Equal(2, arrowLow, 1);
		Assert.Equal(38, cubeLow, 1);
		Assert.Equal(3, At("PlayerArrow").y, 1);
		var pick = Find("Building").GetComponent<PickRandomMaterial>();
		Assert.Contains(pick.renderer.material, pick.materials.Take(pick.quantity));
	}

	[Fact]
	public void CrashedCar_IsNeitherReleasedNorHeld() {
		Started();
		Levels.Click(10, -15);
		Levels.Wait(150);
		var cars = new[] { Find("WalkingCubeUp1"), Find("WalkingCubeUp2") };
		Assert.All(cars, car => Assert.False(car.GetComponent<SetDestination>().notCrashed));
		var places = cars.Select(car => car.transform.position).ToArray();
		Levels.Click(10, -15);
		Levels.Click(10, -15);
		Levels.Wait(20);
		Assert.Equal(places, cars.Select(car => car.transform.position));
		Assert.All(cars, car => Assert.False(car.GetComponent<SetDestination>().inTheArray));
	}
}
