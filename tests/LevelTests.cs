/*
 * Drives whole levels through Program.Main with scripted standard input and checks the text that
 * show commands print. Run swaps the console's reader and writer, so each run gets its own
 * commands and output. The level's objects still exist after Run returns, so a test can also query
 * them directly until the next Run rebuilds them. Shown picks a show line by object name, counting
 * back from the last, and each wait turns into frames of 0.0625 seconds.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One class: the stand-in engine's objects are static.
public class LevelTests {

	const string Pickup = "speed 4\nstay Truck StartStop 10\n";
	const string Animals = "enter Sheep Third\nenter Cow First\nenter Goat Second\n";
	const string Slots = Pickup + Animals;

	static string Run (string commands, int level = 1)
	{
		// The output also holds the "> command" echo lines and anything the scripts log.
		var output = new StringWriter ();
		Console.SetOut (output);
		Console.SetIn (new StringReader (commands));
		Program.Main (new[] { level.ToString () });
		return output.ToString ();
	}

	// The line of the last `show NAME`.
	static string Shown (string output, string name, int fromEnd = 0)
	{
		// fromEnd 0 is the last matching line, 1 the one before; fewer matches throw.
		return output.Split ('\n').Where (l => l.StartsWith (name + " active=")).Reverse ().ElementAt (fromEnd);
	}

	[Fact]
	public void PickupStopLoadsTheAnimals ()
	{
		var o = Run (Pickup + "show LoadingPanel\nshow Truck\nshow Gate1\nshow First\nshow Cow\nshow Goat\nshow Sheep\nshow TruckCurve\nshow StartStop");
		Assert.Contains ("active=True", Shown (o, "LoadingPanel"));
		Assert.Contains ("constraints=FreezeAll", Shown (o, "Truck"));
		Assert.Contains ("[IsDoorOpen, True]", Shown (o, "Gate1"));
		Assert.Contains ("BoxCollider enabled=True", Shown (o, "First"));
		foreach (var animal in new[] { "Cow", "Goat", "Sheep" })
			Assert.Contains ("[IsRunning, True]", Shown (o, animal));
		Assert.Contains ("active=True", Shown (o, "TruckCurve"));
		// show StartStop finds nothing even among inactive objects, so the pickup stop has been
		// destroyed by then.
		Assert.Contains ("StartStop is not in the level", o);
	}

	[Fact]
	public void PickupStopWaitsForASlowTruck ()
	{
		// Ten frames at speed 6 leave the truck free; one frame at speed 5 freezes it.
		var o = Run ("speed 6\nstay Truck StartStop 10\nshow Truck\nspeed 5\nstay Truck StartStop 1\nshow Truck");
		Assert.Contains ("constraints=None", Shown (o, "Truck", 1));
		Assert.Contains ("constraints=FreezeAll", Shown (o, "Truck"));
	}

	[Fact]
	public void SlotsTakeTheirOwnAnimalAndMovePlayToTheFinalStop ()
	{
		var o = Run (Pickup + "enter Goat First\nshow Goat\n" + Animals
			+ "show Truck\nshow FinalStop\nshow PlayPanel\nshow COWInTruck\nshow GOATInTruck\nshow SHEEPInTruck\nshow Gate1");
		Assert.Contains ("[IsRunning, True]", Shown (o, "Goat"));
		Assert.Contains ("constraints=None", Shown (o, "Truck"));
		Assert.Contains ("CapsuleCollider enabled=True", Shown (o, "FinalStop"));
		foreach (var name in new[] { "PlayPanel", "COWInTruck", "GOATInTruck", "SHEEPInTruck" })
			Assert.Contains ("active=True", Shown (o, name));
		Assert.Contains ("[IsDoorOpen, False]", Shown (o, "Gate1"));
	}

	[Fact]
	public void FinalStopCompletesTheLevelAfterFiveSeconds ()
	{
		// After the stay, 4.9 s is 78 frames and 0.1 s rounds to 2 more, so the panel must appear
		// between these two shows.
		var o = Run (Slots + "speed 3\nstay Truck FinalStop 10\nshow SHEEPInTruck\nwait 4.9\nshow LevelCompletePanel\nwait 0.1\nshow LevelCompletePanel");
		Assert.Contains ("[IsRunning, True]", Shown (o, "SHEEPInTruck"));
		Assert.Contains ("active=False", Shown (o, "LevelCompletePanel", 1));
		Assert.Contains ("active=True", Shown (o, "LevelCompletePanel"));
	}

	[Fact]
	public void UnloadingStopsOnlyTheRidingAnimals ()
	{
		var o = Run (Slots + "speed 3\nstay Truck FinalStop 10\nenter COWInTruck UnloadedDestination\nenter OnRoadCow UnloadedDestination\nshow COWInTruck\nshow OnRoadCow");
		Assert.Contains ("NavMeshAgent destination=(10.00, 0.00, 500.00) enabled=False | Animator bools=[IsRunning, False]", Shown (o, "COWInTruck"));
		Assert.Contains ("enabled=True | Animator", Shown (o, "OnRoadCow"));
	}

	[Fact]
	public void HittingAnAnimalEndsTheGameAfterThreeAndAHalfSeconds ()
	{
		// 3.4 s is 54 frames and 0.2 s is 3 more, so the game must end between these two shows.
		var o = Run ("enter Truck OnRoadCow\nwait 3.4\nshow GameOverPanel\nwait 0.2\nshow GameOverPanel\nshow GameOverReason\nshow OnRoadCow");
		Assert.Contains ("active=False", Shown (o, "GameOverPanel", 1));
		Assert.Contains ("active=True", Shown (o, "GameOverPanel"));
		Assert.Contains ("text=Watch Animals ....", Shown (o, "GameOverReason"));
		Assert.Contains ("[IsDead, True]", Shown (o, "OnRoadCow"));
		Assert.Contains ("isPlaying=True", Shown (o, "OnRoadCow"));
	}

	[Fact]
	public void LeavingTheRoadEndsTheGameAtOnce ()
	{
		var o = Run ("enter Truck OffRoad\nshow GameOverReason");
		Assert.Contains ("text=No Shortcut... Follow Road", Shown (o, "GameOverReason"));
	}

	[Fact]
	public void OnlyANamedAnimalIsAheadOfTheBus ()
	{
		// Objects outlive Run, so the test reads the component directly; the second Run rebuilds
		// the level, so Front is looked up again.
		Run ("enter Front OffRoad");
		Assert.Null (GameObject.Find ("Front").GetComponent<AnimalInfrontOfBus> ().Return ());
		Run ("enter Front OnRoadCow");
		var front = GameObject.Find ("Front").GetComponent<AnimalInfrontOfBus> ();
		Assert.True (front.animalintrigger);
		Assert.Equal ("OnRoadCow", front.Return ().name);
	}

	[Fact]
	public void ClockStandsWhileLoadingThenRunsOut ()
	{
		// 200 s while loading must not end the game; once the animals board, 121 s outlasts the
		// 120 s clock.
		var o = Run (Pickup + "wait 200\nshow GameOverPanel\n" + Animals + "wait 121\nshow GameOverReason");
		Assert.Contains ("active=False", Shown (o, "GameOverPanel"));
		Assert.Contains ("text=Time Up", Shown (o, "GameOverReason"));
	}

	[Fact]
	public void SnowFallsWhileLoadingFromLevelTen ()
	{
		// Level 10 is passed as the argument; the last check runs level 1.
		var o = Run (Pickup + "show Snow\n" + Animals + "show Snow", 10);
		Assert.Contains ("active=True", Shown (o, "Snow", 1));
		Assert.Contains ("active=False", Shown (o, "Snow"));
		Assert.Contains ("active=False", Shown (Run (Pickup + "show Snow"), "Snow"));
	}

	[Fact]
	public void AnimalWandersToRandomWalkPoints ()
	{
		// Each of twenty touches is followed by a show; every printed destination must be one of
		// the two walk points, and both must appear.
		var o = Run ("show OnRoadCow\n" + string.Concat (Enumerable.Repeat ("enter OnRoadCow WalkPoint1\nshow OnRoadCow\n", 20)));
		var destinations = Regex.Matches (o, @"destination=(\(.*?\))").Select (m => m.Groups [1].Value).ToList ();
		Assert.All (destinations, d => Assert.Contains (d, new[] { "(-20.00, 0.00, 100.00)", "(20.00, 0.00, 100.00)" }));
		Assert.Equal (2, destinations.Distinct ().Count ());
	}

	[Fact]
	public void AdIsShownOnce ()
	{
		// wait 3 runs 48 frames, in which the ad line must appear exactly once.
		Assert.Single (Regex.Matches (Run ("wait 3"), "Interstitial ad shown"));
	}

	[Fact]
	public void TextureScrollsWithTime ()
	{
		// After wait 2, which is 32 frames, the road's material offset must read (1.00, 1.00).
		Assert.Contains ("material=(1.00, 1.00)", Shown (Run ("wait 2\nshow Road"), "Road"));
	}
}
