/*
 * Drives the intro walker with fake axis input until it reaches its terminal, then checks that the
 * level scene loads only one step after the walker has stood still for 1.48 seconds.
 */
using UnityEngine;
using Xunit;

public class WalkerTests {
	[Fact]
	public void WalkerWalksIntoItsTerminalAndTheLevelLoads(){
		bool loaded = false;
		Engine.scenes = new System.Action[]{ Scenes.Intro, () => loaded = true };
		Engine.Begin(0);
		Walker walker = Play.All<Walker>()[0];
		ManTerminal terminal = Play.All<ManTerminal>()[0];
		Transform cam = walker.GetComponentInChildren<Camera>().transform;
		Engine.SetAxis("Vertical", 0.1f);
		Play.Run(0.5f);
		// An axis of 0.1 neither moves the walker nor bobs its camera.
		Assert.Equal(Vector3.zero, walker.transform.position);
		Assert.Equal(new Vector3(0f, 0.8f, 0f), cam.localPosition);
		Engine.SetAxis("Horizontal", 1f);
		Play.Run(0.5f);
		// Half a second of full turn gives a forward x near 0.71, about 45 degrees.
		Assert.InRange(walker.transform.forward.x, 0.7f, 0.72f);
		Engine.SetAxis("Horizontal", -1f);
		Play.Run(0.5f);
		Engine.SetAxis("Horizontal", 0f);
		Engine.SetAxis("Vertical", 1f);
		Play.Run(0.3f);
		Assert.InRange(walker.transform.position.z, 0.5f, 2f);
		Assert.NotEqual(0.8f, cam.localPosition.y);
		for(int i = 0; i < 100 && !terminal.screen.enabled; i++) Engine.Step(1);
		Assert.True(terminal.screen.enabled && terminal.audio.isPlaying && !terminal.collider.enabled);
		Vector3 reached = walker.transform.position;
		Play.Run(1.48f);
		Assert.Equal(reached, walker.transform.position);
		Assert.False(loaded);
		Engine.Step(1);
		Assert.True(loaded);
	}
}
