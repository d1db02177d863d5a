using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static and shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the level scene from a test's builder, as the example's host does.
static class Play {
	public static StringWriter shown;
	public static void Level(Action build){
		Eternal.currentLevel = 0;
		Scenes.Prefabs();
		shown = new StringWriter();
		Console.SetOut(shown);
		Engine.scenes = new Action[]{ null, build };
		Engine.Begin(1);
	}
	public static void Run(float seconds){ Engine.Step((int)Math.Round(seconds / Time.deltaTime)); }
	public static T[] All<T>() where T : UnityEngine.Object {
		return (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));
	}
}
