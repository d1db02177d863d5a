/*
 * Places a figure near a guard and follows it over time: it remembers the guard, flashes red,
 * sends a shrinking wave, drops a breadcrumb node, flees toward the exit and later forgets both.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ManTests {
	[Fact]
	public void FigureFleesGuardsHeadsForTheExitAndLeavesTraces(){
		Man man = null;
		Grunt guard = null;
		Play.Level(() => {
			Scenes.Eternal().skipIntro = true;
			man = Scenes.Figure(Vector3.zero);
			guard = Scenes.Guard(new Vector3(4f, 0f, 10f));
		});
		Node node = guard.GetComponent<Node>();
		// A single frame is enough to notice the guard.
		Engine.Step(1);
		Assert.Contains(node, man.memory);
		Assert.Equal(Color.red, man.nervousness.renderer.material.color);
		Play.Run(0.4f);
		InfluenceWave wave = Play.All<InfluenceWave>()[0];
		Play.Run(0.2f);
		Assert.True(wave.transform.localScale.x < 1.5f);
		Assert.Equal(Color.white, man.nervousness.renderer.material.color);
		Play.Run(0.5f);
		Assert.True(wave == null);
		Node crumb = Play.All<Node>().Single(n => n.name == "breadcrumb");
		Assert.NotEqual(2.5f, man.nervousness.localPosition.y);
		Play.Run(1f);
		Assert.True(man.transform.position.x < -2f);
		Play.Run(3f);
		Assert.True(crumb == null);
		Assert.DoesNotContain(node, man.memory);
		Assert.True(Vector3.Distance(man.transform.position, Scenes.exit) < 60f);
		// tickDelay grows from 0.35 to 0.4 over the next 25 seconds.
		Assert.Equal(0.35f, man.tickDelay, 3);
		Play.Run(25f);
		Assert.Equal(0.4f, man.tickDelay, 3);
	}
}
