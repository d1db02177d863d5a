/*
 * Plays a level with a rig, two guards and a far-off figure while holding the Vertical axis. It
 * checks that only the selected guard moves, and that the camera's field of view widens when
 * selection switches and then returns to 60. It also checks that destroying the selected guard
 * passes selection to the other.
 */
using UnityEngine;
using Xunit;

public class CamScrollTests {
	[Fact]
	public void SelectedGuardIsSteeredAndControlPassesOn(){
		Grunt first = null, second = null;
		Play.Level(() => {
			Scenes.Eternal();
			Scenes.Rig(Vector3.zero);
			first = Scenes.Guard(Vector3.zero);
			second = Scenes.Guard(new Vector3(0f, 0f, 20f));
			Scenes.Figure(new Vector3(200f, 0f, 0f));
		});
		Camera cam = Camera.main;
		Engine.SetAxis("Vertical", 1f);
		Play.Run(1f);
		Assert.True(second.selected.enabled && !first.selected.enabled);
		Assert.Equal(150f, cam.fov);
		Assert.Equal(new Vector3(0f, 0f, 20f), second.transform.position);
		// The briefing ends at 11.12 s.
		Play.Run(11.2f);
		Assert.Equal(60f, cam.fov);
		Assert.True(second.transform.position.x < -5f && second.transform.forward.x < -0.9f);
		Assert.Equal(Vector3.zero, first.transform.position);
		Engine.SetAxis("Vertical", 0f);
		Play.Run(5f);
		Assert.True(first.selected.enabled && !second.selected.enabled);
		Assert.True(cam.fov > 60f);
		// A second switch within the zoom pulse still ends at the base view.
		Object.Destroy(first.gameObject);
		// Two frames are enough for selection to reach the remaining guard.
		Engine.Step(2);
		Assert.True(second.selected.enabled);
		Play.Run(1.6f);
		Assert.Equal(60f, cam.fov);
	}
}
