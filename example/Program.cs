// The start: loads level 0, then takes one command a line until the input ends:
// click X Z | space | wait N | look
using System;
using System.Globalization;
using UnityEngine;

Levels.Load(0);
for (string line; (line = Console.ReadLine()) != null;) {
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	// A blank line or an unknown command does nothing.
	switch (words.Length > 0 ? words[0] : "") {
		// Invariant culture, so the decimal mark is a dot in every locale.
		case "click": Levels.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
		case "space": Levels.Space(); break;
		case "wait": Levels.Wait(int.Parse(words[1])); break;
		case "look":
			foreach (var thing in Engine.Active) Console.WriteLine(thing.name + " " + thing.transform.position);
			Console.WriteLine("camera turn " + Camera.main?.transform.eulerAngles);
			break;
	}
}
