/*
 * Runs one hunting level and its menus. Start reads MadLevel.arguments ("R1" to "R10") to set the
 * kill targets, labels and a 350-second timer. It shows the start canvas with gameplay controls
 * off until ok() starts the clock. Each Update refreshes health and score labels, counts down, and
 * checks for failure. For the current argument it also turns public "dead" flags, set elsewhere,
 * into kills worth 50 points each. Meeting every target starts Success, which marks the level
 * completed and adds the level score to the "TotalScore" PlayerPrefs entry. Static playerH and
 * playerMH, and PlayerController.stopPlayer, connect this class with the player script.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using MadLevelManager;
using System.Linq;
public class LevelManager : MonoBehaviour {
	
	
	
	
	/// <summary>
	/// Start turns off entries 0 through 3 for the one-target levels (R1, R2, R5, R7, R10), so the
	/// array needs at least four elements; two-target levels leave them as the scene set them.
	/// </summary>
	public GameObject[] countingimg;
	public Text pauseslevelscore;
	public Text faillevelscore;
	
	/// <summary>
	/// Target counts shown in totallevelanimal1 and totallevelanimal2. The win checks in Update use
	/// literal numbers instead, so changing a target means editing both Start and the matching
	/// check.
	/// </summary>
	public int countinganimal1;
	public Text totallevelanimal1;
	public Text levelactive1;  
	public Text showscore;
	public int countinganimal2;
	public Text totallevelanimal2;
	public Text levelactive2;
	/// <summary>
	/// Start copies this into countinganimal1 before the level branch overwrites that. Update then
	/// adds one for each first-target kill and displays it, so it counts up from its Inspector
	/// value. Remaininglevelanima2 does the same for the second target.
	/// </summary>
	public int Remaininglevelanimal;
	public Text Remainingtotallevelanimal1;
	public int Remaininglevelanima2;
	public Text Remainingtotallevelanimal2;
	public float MyTimer;
	public Text TimeCount;
	private bool completed;
	
	
	private Enemy enemscript;
	
	public int PlayerStartHealth;
	public int PlayerMaxHealth;
	/// <summary>
	/// Static so PlayerController can zero or refill health without a reference. Statics outlive
	/// scene loads, which is why Start resets both from the Inspector values every time.
	/// </summary>
	public static int playerH;
	public static int playerMH;
	public Text count1;
	public Text count2;
	
	public Canvas countingcanvas;
	public Canvas startcanvas;
	public Text starttext;
	/// <summary>
	/// Grows by 50 per kill; at a win, levelscore becomes 1000 plus this.
	/// </summary>
	public int scoreondead;
	public int levelscore;
	public int TotalScore;
	public Canvas Successwind;
	public Text SuccessTotal;
	
	public Canvas Failedwind;
	public Text FailScore;
	
	
	public Canvas Pausedwind;
	public Text PauseScore;
	
	/// <summary>
	/// Each flag is set true by other code and consumed by Update only while the matching argument
	/// is active. One kill is counted per frame the flag is seen, then it is cleared. dragondead is
	/// read by both R5 and R9.
	/// </summary>
	public bool cowdead;
	public int cowcount;
	public bool aurochsdead;
	public int aurochscount;
	public bool foxdead;
	public int foxcount;
	
	public bool pigdead;
	public int pigcount;
	
	public bool sheepdead;
	public int sheepcount;
	
	public bool beardead;
	public int bearcount;
	
	public bool cheetahdead;
	public int cheetacount;
	
	public bool germandead;
	public int germancount;


	public bool tigerdead;
	public int tigercount;


	public bool pantherdead;
	public int panthercount;


	public bool wolfdead;
	public int wolfcount;

	public bool dragondead;
	public int dragoncount;



	public bool gorilladead;
	public int gorillacount; 
	/// <summary>
	/// Set by ok() and cleared by Success; the countdown runs only while it is true.
	/// </summary>
	public bool TimeStart;

	public GameObject control;

	public Text playerh;
	// Use this for initialization
	void Start () {
		// Time.timeScale persists across scene loads. Without this reset, a scene loaded from the
		// pause window through Home or Restart would start frozen.
		Time.timeScale=1f;
		countinganimal1=Remaininglevelanimal;
		countingcanvas=countingcanvas.GetComponent<Canvas>();
		countingcanvas.enabled=false;


		startcanvas=startcanvas.GetComponent<Canvas>();
		startcanvas.enabled=true;

		

		Successwind=Successwind.GetComponent<Canvas>();
		Successwind.enabled=false;

		Failedwind=Failedwind.GetComponent<Canvas>();
		Failedwind.enabled=false;
		

		Pausedwind=Pausedwind.GetComponent<Canvas>();
		Pausedwind.enabled=false;


		playerH=PlayerStartHealth;
		playerMH=PlayerMaxHealth;
		
		// The gameplay controls stay off until ok() dismisses the start canvas.
		control.SetActive(false);
		
		enemscript=FindObjectOfType(typeof(Enemy)) as Enemy;
		
		

		// Each argument string selects one level setup, and every branch sets MyTimer to 350. An
		// argument that matches none leaves MyTimer at its Inspector value and sets no labels or
		// targets.
		if(MadLevelManager.MadLevel.arguments=="R1"){
			MyTimer=350f;
			for(int i=0;i<=3;i++){
				countingimg[i].SetActive(false);
			}
			string cow ="Cow";
			levelactive1.text=cow;
			
			string cow2 ="Find and Kill 3 Cows";
			starttext.text=cow2;
			countinganimal1=3;
			totallevelanimal1.text=countinganimal1.ToString();
		}
		if(MadLevelManager.MadLevel.arguments=="R2"){
			MyTimer=350f;
			for(int i=0;i<=3;i++){
				countingimg[i].SetActive(false);
			}
			string aurochs1 ="Aurochs";
			levelactive1.text=aurochs1;
			
			string aurochs2 ="Find and Kill 4 Aurochs";
			starttext.text=aurochs2;
			countinganimal1=4;
			totallevelanimal1.text=countinganimal1.ToString();
		}
		// Two-target levels fill both label sets and leave countingimg untouched.
		if(MadLevelManager.MadLevel.arguments=="R3"){
			MyTimer=350f;

			string panther ="Panther";
			levelactive1.text=panther;
			
			string pig ="Pigs";
			levelactive2.text=pig;
			
			string pantherpig="Find and Kill 3 Panther and 4 Pigs";
			starttext.text=pantherpig;
			countinganimal1=3;
			totallevelanimal1.text=countinganimal1.ToString();
			countinganimal2=4;
			totallevelanimal2.text=countinganimal2.ToString();
		}
		if(MadLevelManager.MadLevel.arguments=="R4"){
			MyTimer=350f;
			string fox ="Fox";
			levelactive1.text=fox;
			
			string sheep ="Sheeps";
			levelactive2.text=sheep;
			
			string foxfeep="Find and Kill 4 Fox and 2 Sheeps";
			starttext.text=foxfeep;
			countinganimal1=4;
			totallevelanimal1.text=countinganimal1.ToString();
			countinganimal2=2;
			totallevelanimal2.text=countinganimal2.ToString();
		}
		if(MadLevelManager.MadLevel.arguments=="R5"){
			MyTimer=350f;
			for(int i=0;i<=3;i++){
				countingimg[i].SetActive(false);
			}

			string dragon ="Dragon";
			levelactive1.text=dragon;
			
			string dragon4="Find and Kill 4 Dragon";
			starttext.text=dragon4;
			countinganimal1=4;
			totallevelanimal1.text=countinganimal1.ToString();
		}
		if(MadLevelManager.MadLevel.arguments=="R6"){
			MyTimer=350f;

			string wolf ="Wolf";
			levelactive1.text=wolf;

			string cheetah ="Cheetah";
			levelactive2.text=cheetah;

			string wolfcheetah="Find and Kill 3 Wolf and 3 Cheetah";
			starttext.text=wolfcheetah;
			countinganimal1=3;
			totallevelanimal1.text=countinganimal1.ToString();
			countinganimal2=3;
			totallevelanimal2.text=countinganimal2.ToString();
		}
		if(MadLevelManager.MadLevel.arguments=="R7"){
			MyTimer=350f;
			for(int i=0;i<=3;i++){
				countingimg[i].SetActive(false);
			}
			string bear ="Bears";
			levelactive1.text=bear;
			
			string bear5="Find and Kill 5 Bears";
			starttext.text=bear5;
			countinganimal1=5;
			totallevelanimal1.text=countinganimal1.ToString();
		}
		if(MadLevelManager.MadLevel.arguments=="R8"){
			MyTimer=350f;
			
			string tiger ="Tiger";
			levelactive1.text=tiger;
			
			string dog ="Dogs";
			levelactive2.text=dog;
			
			string tigerdog="Find and Kill 3 Tiger and 3 Dogs";
			starttext.text=tigerdog;
			countinganimal1=3;
			totallevelanimal1.text=countinganimal1.ToString();
			countinganimal2=3;
			totallevelanimal2.text=countinganimal2.ToString();
		}
		if(MadLevelManager.MadLevel.arguments=="R9"){
			MyTimer=350f;
			
			string gorilla ="Gorillas";
			levelactive1.text=gorilla;
			
			string dragon ="Dragon";
			levelactive2.text=dragon;
			
			string gorilladragon="Find and Kill 3 Gorillas and 4 Dragon";
			starttext.text=gorilladragon;
			countinganimal1=3;
			totallevelanimal1.text=countinganimal1.ToString();
			countinganimal2=4;
			totallevelanimal2.text=countinganimal2.ToString();
		}
		if(MadLevelManager.MadLevel.arguments=="R10"){
			MyTimer=350f;
			string aurochs1 ="Aurochs";
			levelactive1.text=aurochs1;
			for(int i=0;i<=3;i++){
				countingimg[i].SetActive(false);
			}
			string aurochs2 ="Find and Kill 6 Aurochs";
			starttext.text=aurochs2;
			countinganimal1=6;
			totallevelanimal1.text=countinganimal1.ToString();
		}


	

	}

	/// <summary>
	/// Starts play: swaps the start canvas for the counting canvas, enables the controls and sets
	/// TimeStart so Update's countdown begins.
	/// </summary>
	public void ok(){
		startcanvas.enabled=false;
		allAds.leadboltAds();
		countingcanvas.enabled=true;
		control.SetActive(true);
		TimeStart=true;
	}

	// Update is called once per frame
	void Update () {
		// GetKey is true every frame the key is held, so the pause is re-applied each frame. With
		// timeScale at 0 the countdown stops, because it uses scaled deltaTime, but Update keeps
		// running and refreshing the labels below.
		if(Input.GetKey(KeyCode.Escape)){
			Pausedwind.enabled=true;
			control.SetActive(false);
			Time.timeScale = 0;
		}

		playerh.text =playerH.ToString();
		
		pauseslevelscore.text=levelscore.ToString();
		faillevelscore.text=levelscore.ToString();
		PauseScore.text=TotalScore.ToString();
		FailScore.text=TotalScore.ToString();
		
		
		// Counts down only after ok(), while above 1 second and while health is 2 or more. Success
		// clears TimeStart, which freezes the clock with MyTimer still above 1, so the else branch
		// below stays off on a win unless health is below 2.
		if(MyTimer > 1.0f && TimeStart && playerH>=2){
			MyTimer -=Time.deltaTime;
			int number = Mathf.FloorToInt(MyTimer);
			TimeCount.text=number.ToString();
		}
		else if(MyTimer<2.0f || playerH<2) {
			MyTimer = 0;
			playerH=0;
			control.SetActive(false);
			Failedwind.enabled=true;
			PlayerController.stopPlayer =true;
		}
		
		
		
		// Only the block whose argument matches does any work. Each kill updates the counter
		// label, the running score and the per-type count label.
		if(MadLevelManager.MadLevel.arguments=="R1"){
			if(cowdead){
				cowcount++;
				Remaininglevelanimal++;
				Remainingtotallevelanimal1.text=Remaininglevelanimal.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count1.text=cowcount.ToString();
				cowdead=false;
			}
			
			// The literal matches the target set in Start. Zeroing the count stops Success from
			// being started again on the next frame, since this check runs every Update.
			if(cowcount>=3) {
				// Example: three cows give scoreondead 150, so levelscore is 1150.
				levelscore=1000+scoreondead;
				cowcount=0;
				StartCoroutine(Success());
				
				
				
			}
			
			
		}
		if(MadLevelManager.MadLevel.arguments=="R2"){
			if(aurochsdead){
				aurochscount++;
				Remaininglevelanimal++;
				Remainingtotallevelanimal1.text=Remaininglevelanimal.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count1.text=aurochscount.ToString();
				aurochsdead=false;
			}
			
			if(aurochscount>=4) {
				levelscore=1000+scoreondead;
				aurochscount=0;
				StartCoroutine(Success());
				
				
				
				
				
				
			}
			
			
		}
		
		
		
		if(MadLevelManager.MadLevel.arguments=="R3"){
			if(pantherdead){
				panthercount++;
				Remaininglevelanimal++;
				Remainingtotallevelanimal1.text=Remaininglevelanimal.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count1.text=panthercount.ToString();
				pantherdead=false;
			}
			
			if(pigdead){
				pigcount++;
				Remaininglevelanima2++;
				Remainingtotallevelanimal2.text=Remaininglevelanima2.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count2.text=pigcount.ToString();
				pigdead=false;
			}
			
			// Both counts must reach their targets. Extra kills of one type past its target still
			// add 50 each to the score.
			if(panthercount>=3 && pigcount>=4) {
				levelscore=1000+scoreondead;
				panthercount=0;
				pigcount=0;
				StartCoroutine(Success());
				
				
				
			}
			
			
		}
		if(MadLevelManager.MadLevel.arguments=="R4"){
			if(foxdead){
				foxcount++;
				Remaininglevelanimal++;
				Remainingtotallevelanimal1.text=Remaininglevelanimal.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count1.text=foxcount.ToString();
				foxdead=false;
			}
			
			if(sheepdead){
				sheepcount++;
				Remaininglevelanima2++;
				Remainingtotallevelanimal2.text=Remaininglevelanima2.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count2.text=sheepcount.ToString();
			    sheepdead=false;
			}
			
			if(foxcount>=4 && sheepcount>=2) {
				levelscore=1000+scoreondead;
				foxcount=0;
				sheepcount=0;
				StartCoroutine(Success());
				
				
				
			}
			
			
		}
		if(MadLevelManager.MadLevel.arguments=="R5"){
			if(dragondead){
				dragoncount++;
				Remaininglevelanimal++;
				Remainingtotallevelanimal1.text=Remaininglevelanimal.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count1.text=dragoncount.ToString();
				dragondead=false;
			}
			
			if(dragoncount>=4) {
				levelscore=1000+scoreondead;
				dragoncount=0;
				StartCoroutine(Success());
				
				
				
				
				
				
			}
			
			
		}
		if(MadLevelManager.MadLevel.arguments=="R6"){
			if(wolfdead){
				wolfcount++;
				Remaininglevelanimal++;
				Remainingtotallevelanimal1.text=Remaininglevelanimal.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count1.text=wolfcount.ToString();
				wolfdead=false;
			}
			
			if(cheetahdead){
				cheetacount++;
				Remaininglevelanima2++;
				Remainingtotallevelanimal2.text=Remaininglevelanima2.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count2.text=cheetacount.ToString();
				cheetahdead=false;
			}
			
			if(wolfcount>=3 && cheetacount>=3) {
				levelscore=1000+scoreondead;
				cheetacount=0;
				wolfcount=0;
				StartCoroutine(Success());
				
				
				
			}
			
			
		}
		if(MadLevelManager.MadLevel.arguments=="R7"){
			if(beardead){
				bearcount++;
				Remaininglevelanimal++;
				Remainingtotallevelanimal1.text=Remaininglevelanimal.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count1.text=bearcount.ToString();
				beardead=false;
			}
			
			if(bearcount>=5) {
				levelscore=1000+scoreondead;
				bearcount=0;
				StartCoroutine(Success());
				
				
				
			}
			
			
		}
		
		
		if(MadLevelManager.MadLevel.arguments=="R8"){
			if(tigerdead){
				tigercount++;
				Remaininglevelanimal++;
				Remainingtotallevelanimal1.text=Remaininglevelanimal.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count1.text=tigercount.ToString();
				tigerdead=false;
			}
			
			if(germandead){
				germancount++;
				Remaininglevelanima2++;
				Remainingtotallevelanimal2.text=Remaininglevelanima2.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count2.text=germancount.ToString();
				germandead=false;
			}
			
			if(tigercount>=3 && germancount>=3) {
				levelscore=1000+scoreondead;
				tigercount=0;
				germancount=0;
				StartCoroutine(Success());
				
				
				
			}
			
			
		}
		
		if(MadLevelManager.MadLevel.arguments=="R9"){
			if(gorilladead){
				gorillacount++;
				Remaininglevelanimal++;
				Remainingtotallevelanimal1.text=Remaininglevelanimal.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count1.text=gorillacount.ToString();
				gorilladead=false;
			}
			
			// R9's second target reuses dragondead, the same flag R5 counts as its first target.
			if(dragondead){
				dragoncount++;
				Remaininglevelanima2++;
				Remainingtotallevelanimal2.text=Remaininglevelanima2.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count2.text=dragoncount.ToString();
				dragondead=false;
			}
			
			if(gorillacount>=3 && dragoncount>=4) {
				levelscore=1000+scoreondead;
				gorillacount=0;
				dragoncount=0;
				StartCoroutine(Success());
				
				
				
			}
			
			
		}
		if(MadLevelManager.MadLevel.arguments=="R10"){
			if(aurochsdead){
				aurochscount++;
				Remaininglevelanimal++;
				Remainingtotallevelanimal1.text=Remaininglevelanimal.ToString();
				scoreondead=scoreondead+50;
				showscore.text=scoreondead.ToString();
				count1.text=aurochscount.ToString();
				aurochsdead=false;
			}
			
			if(aurochscount>=6) {
				levelscore=1000+scoreondead;
				aurochscount=0;
				StartCoroutine(Success());
				
				
				
				
				
				
			}
			
			
		}
		
		
	}
	/// <summary>
	/// Marks the level completed first, so a later nextLevel finds completed true. Clearing
	/// TimeStart freezes the timer, and the player is stopped. The 3-second wait uses scaled time,
	/// so pausing delays the success window.
	/// </summary>
	IEnumerator Success(){
		MarkLevelCompleted();
		TimeStart=false;
		control.SetActive(false);
		PlayerController.stopPlayer =true;
		yield return new WaitForSeconds(3);
		// GetInt gives 0 when the key is missing, so the first win stores levelscore alone.
		// Example: a stored 2000 plus 1150 makes 3150. That value is shown here, and Update also
		// copies it into PauseScore and FailScore.
		TotalScore=PlayerPrefs.GetInt("TotalScore");
		PlayerPrefs.SetInt("TotalScore",TotalScore+levelscore);
		TotalScore=PlayerPrefs.GetInt("TotalScore");
		SuccessTotal.text=TotalScore.ToString();
		
		
		
		Successwind.enabled=true;
		
		
	}
	
	/// <summary>
	/// Same effect as the Escape branch in Update; ResumeButton undoes it.
	/// </summary>
	public void pausebutton(){
		Pausedwind.enabled=true;
		control.SetActive(false);
		Time.timeScale = 0;
	}
	
	public void HomeButton(){
		Application.LoadLevel("MainMenu");
	}
	public void RestartButton(){
		allAds.unityAds();
		// Reloading the current scene reruns Start, which resets timeScale, health, targets and
		// counts.
		Application.LoadLevel(Application.loadedLevel);	
	}
	public void RateButton(){
		Application.OpenURL("https://play.google.com/store/search?q=examplegamesstudio");
	}
	public void nextLevel(){
		allAds.appLovinAd();
		// Loading of the next scene waits 2 seconds in WaitForAnimation.
		StartCoroutine(WaitForAnimation());
	}
	public void ResumeButton(){
		Time.timeScale = 1;
		control.SetActive(true);
		Pausedwind.enabled=false;
	}
	private void MarkLevelCompleted() {
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName, true);
		completed = true;
	}
	/// <summary>
	/// completed becomes true only after Success in this scene, so calling nextLevel before a win
	/// goes to the level select screen.
	/// </summary>
	private IEnumerator WaitForAnimation() {
		yield return new WaitForSeconds(2);
		
		if (completed) {
			// A MadLevel extension continuation takes priority over the next level in the group.
			// The last level of a group falls back to level select.
			if (MadLevel.hasExtension && MadLevel.CanContinue()) {
				MadLevel.Continue();
			} else if (MadLevel.HasNextInGroup(MadLevel.Type.Level)) {
				// go to level
				MadLevel.LoadNextInGroup(MadLevel.Type.Level);
			} else {
				// no more levels... go back to level selection
				LoadLevelSelectScreen();
			}
		} else {
			LoadLevelSelectScreen();
		}
	}
	public void LoadLevelSelectScreen() {
		
		
		// Prefers a level named "MainLevel" in the active configuration. Otherwise it loads the
		// lowest-order level of type Other in the current group. If there is none, it logs an
		// error and stays in the current scene.
		if (MadLevel.activeConfiguration.FindLevelByName("MainLevel") != null) {
			// go to main menu
			MadLevel.LoadLevelByName("MainLevel");
		} else {
			// no level select... find something else
			string groupName = MadLevel.currentGroupName;
			var group = MadLevel.activeConfiguration.FindGroupByName(groupName);
			var levels = MadLevel.activeConfiguration.levels.Where(level => level.groupId == group.id && level.type == MadLevel.Type.Other).OrderBy(level => level.order);
			var level = levels.FirstOrDefault();
			if (level != null) {
				MadLevel.LoadLevelByName(level.name);
			} else {
				Debug.LogError("Cannot found level to get back to :-(");
			}
		}
	}
}
