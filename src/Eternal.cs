/*
 * Runs the level flow: Awake deletes the level's destroyOnWake objects, then either plays the
 * Briefing or starts play, with play marked by the static gameStarted flag that other scripts
 * read. During play UpdateGameState counts Grunt, Man and ManTerminal objects each second and ends
 * the level when no Grunt or Man remains. GameEnd fades out, shows endLine, advances currentLevel
 * and reloads scene 1, or after the last level runs ChapterEnd, which quits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class EternalLevel{
	public Texture2D portrait;
	public string levelTitle = "NEW LEVEL";
	public List<string> lines = new List<string>();
	public string flavorLine = "Bind the Chain! Allow no Links to escape, acolyte.";
	public string endLine = "We must remain vigilant. They depend on us.";
	public List<GameObject> destroyOnWake = new List<GameObject>();
}
public class Eternal : MonoBehaviour {
	public static Eternal instance = null;
	/// <summary>
	/// Static fields keep their value across the reload in GameEnd, so the next load reads the next
	/// level.
	/// </summary>
	public static int currentLevel = 0;
	public List<EternalLevel> levels = new List<EternalLevel>();
	public EternalLevel lvl {get { return levels[currentLevel]; }}
	const string levelStatus = "{0} Links roam; {1} terminals need Links.";
	public static bool gameStarted = false;
	public GUITexture fadeBG;
	public GUITexture port;
	public GUIText txt;
	public bool skipIntro = true;
	void Awake(){
		instance = this;
		// Reset here because the static flag carries over from the last load.
		gameStarted = false;
		// All Awake calls run before any Start, so later scene searches no longer see these
		// objects.
		foreach(var go in lvl.destroyOnWake)
			DestroyImmediate(go);
		if(!skipIntro) StartCoroutine(Briefing());
		else{
			gameStarted = true;
			port.enabled = true;
			StartCoroutine(UpdateGameState());
		}
	}
	IEnumerator Briefing(){
		fadeBG.enabled = true;
		yield return new WaitForSeconds(1f);
		// Level 0 shows "CHAPTER 7-1:".
		txt.text = "CHAPTER 7-" + (currentLevel + 1) + ":\n" + lvl.levelTitle;
		yield return new WaitForSeconds(4f);
		txt.text = string.Empty;
		yield return new WaitForSeconds(1f);
		fadeBG.color = new Color(0f,0f,0f,0.25f);
		port.enabled = true;
		port.texture = lvl.portrait;
		foreach(var line in lvl.lines){
			txt.text = line;
			// A 50-character line stays 1 + 2 = 3 s.
			yield return new WaitForSeconds(1f + line.Length * 0.04f);
		}
		gameStarted = true;
		fadeBG.enabled = false;
		fadeBG.color = Color.black;
		StartCoroutine(UpdateGameState());
	}
	public void Escaped(){
		txt.text = "SEGFAULT 0x038551... &##_-*COLLAPSE\nREASON: 'a Link escaped'";
		// Started by name, because only then can GameEnd's StopCoroutine("LinkEscaped") end it.
		StartCoroutine("LinkEscaped");
		StartCoroutine(GameEnd());
	}
	IEnumerator LinkEscaped(){
		txt.audio.Play();
		while(true){
			txt.text += "\nSEGFAULT 0x038551... &##_-*COLLAPSE\nREASON: 'a Link escaped'";
			yield return new WaitForSeconds(0.5f);
		}
	}
	IEnumerator UpdateGameState(){
		while(gameStarted){
			Grunt[] grunts = FindObjectsOfType(typeof(Grunt)) as Grunt[];
			Man[] men = FindObjectsOfType(typeof(Man)) as Man[];
			ManTerminal[] terminals = FindObjectsOfType(typeof(ManTerminal)) as ManTerminal[];
			// The final report uses the counts taken before this extra second.
			if(grunts.Length == 0 || men.Length == 0){
			yield return new WaitForSeconds(1f);
			gameStarted = false;
				txt.text = "END OF GENERATION #" + (71544f + 22513f * currentLevel) + "... REPORT:\n" + grunts.Length + " Nodes left, " + men.Length + " Links left. " + terminals.Length + " terminals remained unlinked.";
				StartCoroutine(GameEnd());
				break;
			}else{
				// {0} is the Man count and {1} the terminal count, so 3 and 2 give "3 Links roam;
				// 2 terminals need Links."
				txt.text = lvl.flavorLine + "\n" + string.Format(levelStatus,men.Length,terminals.Length);
			}
			yield return new WaitForSeconds(1f);
		}
	}
	IEnumerator GameEnd(){
		float t = 0f;
		
		fadeBG.enabled = true;
		while(t < 1f){
			t += Time.deltaTime;
			fadeBG.color = new Color(0f,0f,0f,t);
			yield return 0;
		}
		yield return new WaitForSeconds(5f);
		
		StopCoroutine("LinkEscaped");
		txt.audio.Stop();
		txt.text = lvl.endLine;
		yield return new WaitForSeconds(4f);
		// Reloading scene 1 only while currentLevel is still a valid index keeps lvl from being
		// read out of range.
		currentLevel++;
		if(currentLevel >= levels.Count)
			StartCoroutine(ChapterEnd());
		else
			Application.LoadLevel(1);
	}
	IEnumerator ChapterEnd(){
		fadeBG.enabled = true;
		yield return new WaitForSeconds(1f);
		port.enabled = false;
		txt.text = "END OF CHAPTER 7";
		yield return new WaitForSeconds(4f);
		txt.text = string.Empty;
		yield return new WaitForSeconds(1f);
		Application.Quit();
	}
	void Start(){
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
	}
}
