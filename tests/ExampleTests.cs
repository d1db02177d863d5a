/*
 * Runs Program.Main on the sample input and checks the log from the first chapter heading to the
 * chapter's end.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests {
	[Fact]
	public void SampleInputPlaysTheIntroAndTheChapterToItsEnd(){
		Eternal.currentLevel = 0;
		StringWriter shown = new StringWriter();
		Console.SetOut(shown);
		// Climbs four folders up from the test binaries to the example folder.
		Console.SetIn(new StreamReader(Path.Combine(AppContext.BaseDirectory, "../../../../example/sample.txt")));
		Program.Main();
		string log = shown.ToString();
		Assert.StartsWith("[3.68] CHAPTER 7-1:", log);
		Assert.Contains("1 Links roam", log);
		Assert.Contains("CHAPTER 7-2:", log);
		Assert.EndsWith("END OF CHAPTER 7\n[68.80] \n", log);
	}
}
