/*
 * Plays a chapter through the level scene built by the test and reads the timestamped console log:
 * briefing lines, a status repeated each second, each level's report, the chapter's end and the
 * quit, then checks that Escape quits a level begun afresh.
 */
using UnityEngine;
using Xunit;

public class EternalTests {
	const string status = "Bind the Chain! Allow no Links to escape, acolyte.\n1 Links roam; 0 terminals need Links.";

	[Fact]
	public void LevelFlowBriefsPollsEndsEachLevelAndTheChapter(){
		Man man = null;
		GameObject gone = null;
		Play.Level(() => {
			Eternal eternal = Scenes.Eternal();
			gone = new GameObject("gone");
			eternal.levels[0].destroyOnWake.Add(gone);
			Scenes.Guard(new Vector3(30f, 0f, 0f));
			man = Scenes.Figure(Vector3.zero);
		});
		// Objects listed in destroyOnWake are already gone once Begin returns.
		Assert.True(gone == null);
		Play.Run(12.5f);
		string log = Play.shown.ToString();
		Assert.Contains("[1.00] CHAPTER 7-1:\nTHE FIRST BREACH\n", log);
		// 1 s plus 0.04 s a character: 37 and 41 characters.
		Assert.Contains("[6.00] Links are waking in the lower stacks.\n", log);
		Assert.Contains("[8.48] Steer the Nodes; let none reach the exit.\n", log);
		Assert.Contains("[11.12] " + status, log);
		Assert.Contains("[12.12] " + status, log);
		Assert.True(Eternal.gameStarted);

		// Removing the figure ends the level; the closing line must fall between its report and
		// the next chapter heading.
		Object.Destroy(man.gameObject);
		Play.Run(13f);
		log = Play.shown.ToString();
		int report = log.IndexOf("END OF GENERATION #71544... REPORT:\n1 Nodes left, 0 Links left. 0 terminals remained unlinked.");
		Assert.InRange(log.IndexOf("We must remain vigilant. They depend on us."), report + 1, log.IndexOf("CHAPTER 7-2:\nTHE SECOND BREACH"));
		Assert.True(report > 0);
		Assert.Equal(1, Eternal.currentLevel);

		Play.Run(11f);
		// The builder ran again for the second level, so man now holds that level's figure.
		Object.Destroy(man.gameObject);
		Play.Run(20f);
		log = Play.shown.ToString();
		report = log.IndexOf("END OF GENERATION #94057");
		Assert.True(report > 0);
		Assert.InRange(log.IndexOf("] END OF CHAPTER 7\n"), report, log.Length);
		Assert.True(Engine.quit);

		Eternal.currentLevel = 0;
		Engine.Begin(1);
		Play.Run(1f);
		Assert.False(Engine.quit);
		Engine.Press(KeyCode.Escape);
		Engine.Step(1);
		Assert.True(Engine.quit);
	}
}
