/*
 * Plays three small levels through Play and checks their live components and the text captured in
 * Play.shown. First, a guard whose killer trigger touches a figure is removed along with the
 * figure, leaving an explosion and a one-shot sound at its spot and a camera offset that returns
 * within a second. Second, when two figures stand at a terminal, the terminal is linked only once.
 * Third, a figure reaching the exit brings up the repeating collapse text, fades out and moves the
 * game to level 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EncounterTests {
	/// <summary>
	/// The status line written at 1.00 s; each test expects its count text to follow it directly.
	/// </summary>
	const string status = "[1.00] Bind the Chain! Allow no Links to escape, acolyte.\n";

	[Fact]
	public void GuardCatchesAFigureThatTouchesItsKiller(){
		Grunt guard = null, bystander = null;
		Man man = null;
		Play.Level(() => {
			Scenes.Eternal().skipIntro = true;
			Scenes.Rig(Vector3.zero);
			man = Scenes.Figure(Vector3.zero);
			Scenes.Figure(new Vector3(200f, 0f, 0f));
			// Killer radius 1.5 plus body radius 0.5 gives 2, which is more than the 1.5 units
			// between them, so this guard's killer touches the figure's body on the first frame.
			guard = Scenes.Guard(new Vector3(0f, 0f, 1.5f));
			// Its killer meets the figure's sensing trigger only, not its body.
			bystander = Scenes.Guard(new Vector3(6f, 0f, 0f));
		});
		Vector3 camAt = Camera.main.transform.localPosition;
		Engine.Step(1);
		ParticleSystem boom = Play.All<ParticleSystem>().Single();
		AudioSource shot = Play.All<AudioSource>().Single(a => a.name == "One shot audio");
		Assert.True(shot.isPlaying && shot.clip == guard.audio.clip);
		Assert.Equal(guard.transform.position, shot.transform.position);
		Assert.Equal(guard.transform.position, boom.transform.position);
		Play.Run(0.1f);
		Assert.True(man == null && guard == null && bystander != null);
		Assert.NotEqual(camAt, Camera.main.transform.localPosition);
		Play.Run(1f);
		Assert.Equal(camAt, Camera.main.transform.localPosition);
		Assert.Contains(status + "1 Links roam", Play.shown.ToString());
		Play.Run(1f);
		Assert.True(boom == null);
	}

	[Fact]
	public void FigureLinksATerminalOnlyOnce(){
		ManTerminal terminal = null;
		Man man = null;
		Play.Level(() => {
			Scenes.Eternal().skipIntro = true;
			Scenes.Guard(new Vector3(30f, 0f, 0f));
			terminal = Scenes.Terminal(Vector3.zero, false);
			man = Scenes.Figure(new Vector3(0f, 0f, 1f));
			Scenes.Figure(new Vector3(0f, 0f, -1f));
		});
		GameObject go = terminal.gameObject;
		Play.Run(1.1f);
		Assert.True(go.GetComponent<AudioSource>().isPlaying && terminal.screen.enabled && !go.collider.enabled);
		Assert.Equal(50f, go.GetComponent<ParticleSystem>().startSpeed);
		Assert.True(terminal == null && go.GetComponent<Node>() == null && man.terminal == null);
		Assert.Contains(status + "2 Links roam; 0 terminals need Links.", Play.shown.ToString());
	}

	[Fact]
	public void EscapedFigureCollapsesTheLevel(){
		const string segfault = "\nSEGFAULT 0x038551... &##_-*COLLAPSE\nREASON: 'a Link escaped'";
		GameObject body = null;
		Play.Level(() => {
			Scenes.Eternal().skipIntro = true;
			Scenes.Guard(new Vector3(30f, 0f, 0f));
			body = Scenes.Figure(new Vector3(-8f, 0f, 70f)).GetComponentInChildren<Animation>().gameObject;
			Scenes.Exit();
		});
		Eternal eternal = Eternal.instance;
		Play.Run(1f);
		Assert.True(body == null && !Eternal.gameStarted && eternal.txt.audio.isPlaying);
		// The text begins with the message without its leading newline, followed by one full
		// repeat; half a second later, one more repeat is appended.
		Assert.StartsWith(segfault.Substring(1) + segfault, eternal.txt.text);
		string shown = eternal.txt.text;
		Play.Run(0.5f);
		Assert.Equal(shown + segfault, eternal.txt.text);
		Play.Run(5.5f);
		Assert.Equal(1f, eternal.fadeBG.color.a, 1);
		Assert.False(eternal.txt.audio.isPlaying);
		Play.Run(1f);
		Assert.Equal(eternal.lvl.endLine, eternal.txt.text);
		Play.Run(3f);
		Assert.True(eternal == null && Eternal.currentLevel == 1 && Eternal.instance != null);
	}
}
