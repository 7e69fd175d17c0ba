/*
 * Runs one level of a chase game. Start picks the level's target score and time limit: ordinary
 * levels read them from PlayerPrefs, and the kill-count levels 2, 5, 10, 15 and 20 use fixed
 * values and quotas. Start also places this object at the saved StaticVariables position, wires
 * the DialogButton events, and starts a four-second coroutine that shows the objective dialog.
 * Once that dialog is tapped away, Update counts StaticVariables.timeFloat down and checks for a
 * win or a time-out each frame. It also keeps animals upright and sets nearby ones running.
 * Collisionwithobjects raises StaticVariables.score and kills, which this class reads to decide a
 * win.
 */
using UnityEngine;
using System.Collections;
using ChartboostSDK;

public class ClickListeners : MonoBehaviour
{
	public Transform player;
	/// <summary>
	/// These four sound objects are found by scene name in Start, so they are null until Start has
	/// run.
	/// </summary>
	GameObject btnClick;
	GameObject GameplaySound;
	GameObject LevelCompleteSound;
	GameObject LevelFailSound;
	public bool isBlastReady;
	public bool isSmallElephantMoving;
	public float smallelephantspeed;
	public GameObject JumpButton;
	public GameObject pauseButton;	
	public GameObject PauseObject;
	public GameObject GameOverObject;
	public GameObject GameWinOBJ;
	public GameObject Controls;
	public GameObject ObjectiveObj;
	public GameObject MainCamera;
	public bool isHorseAnimatingJumporRearUp;
	public bool isStandAnimRunning;
	public GameObject KillScore;
	public GameObject targetimg;
	/// <summary>
	/// Start overwrites targetScore and timeLimit, so inspector values are replaced. For ordinary
	/// levels a missing PlayerPrefs key reads as 0.
	/// </summary>
	public int targetScore;
	public float timeLimit;
	/// <summary>
	/// Filled once in Awake. Destroyed animals then compare as false, which is why Update tests
	/// each entry before using it.
	/// </summary>
	GameObject[] rabbits;
	GameObject[] deers;
	GameObject[] hens;
	GameObject[] Zebras;
	/// <summary>
	/// One shared path object. Each nearby animal moves it in Update, so the last one handled in a
	/// frame sets its position.
	/// </summary>
	GameObject path;
	Vector3 mainCameraActualPosition;
	/// <summary>
	/// FindGameObjectsWithTag only returns objects active at this moment, so animals activated
	/// later are not in these arrays.
	/// </summary>
	void Awake(){
		path = GameObject.Find("RabbitPath");
		rabbits = GameObject.FindGameObjectsWithTag ("Rabbit");
		deers = GameObject.FindGameObjectsWithTag ("Deer");
		hens = GameObject.FindGameObjectsWithTag ("Hen");
		Zebras = GameObject.FindGameObjectsWithTag ("Zebra");

	}

	/// <summary>
	/// Runs once, four seconds after Start. It reads targetScore and timeLimit, so Start must set
	/// them before starting it.
	/// </summary>
	IEnumerator disableLoading(){
		yield return new WaitForSeconds(4f);
		GameObject.Find ("loading").SetActive(false);
		ObjectiveObj.SetActive(true);
		// Ordinary levels get a score goal. For example, targetScore 3000 and timeLimit 90 give
		// "Score 3000 in", then "01 Min and 30 Sec" on a new line.
		if(StaticVariables.currentLevel != 2 && StaticVariables.currentLevel != 5 && StaticVariables.currentLevel != 10 && StaticVariables.currentLevel != 15 && StaticVariables.currentLevel != 20) {
		GameObject.Find ("dText").GetComponent<TextMesh>().text = "Score " +targetScore+" in \n "+ ToMinutesSeconds(timeLimit);
		}else if(StaticVariables.currentLevel == 2){
			GameObject.Find ("dText").GetComponent<TextMesh>().text = "Kill 5 Zebra in \n "+ ToMinutesSeconds(timeLimit);
		}else if(StaticVariables.currentLevel == 5){
			GameObject.Find ("dText").GetComponent<TextMesh>().text = "Kill 2 Hens and 3 \n Sheep in \n "+ ToMinutesSeconds(timeLimit);
		}else if(StaticVariables.currentLevel == 10){
			GameObject.Find ("dText").GetComponent<TextMesh>().text = "Kill 2 Rabbits and 3 \n Zebra in \n "+ ToMinutesSeconds(timeLimit);
		}else if(StaticVariables.currentLevel == 15){
			GameObject.Find ("dText").GetComponent<TextMesh>().text = "Kill 4 Rabbits and 3 \n Hens in \n "+ ToMinutesSeconds(timeLimit);
		}else if(StaticVariables.currentLevel == 20){
			GameObject.Find ("dText").GetComponent<TextMesh>().text = "Kill 8 Rabbits in \n "+ ToMinutesSeconds(timeLimit);
		}

		// The countdown always restarts from the full limit here, not from whatever value
		// timeFloat held before.
		StaticVariables.timeFloat = timeLimit;

		GameObject.Find ("lvno").GetComponent<TextMesh>().text = StaticVariables.currentLevel + "";
		// The objective can only be dismissed after this subscription, so play cannot start during
		// the first four seconds.
		ObjectiveObj.GetComponent<DialogButton>().TouchUp_Click_Event += ObjectiveClickListener;
	}
	void Start () {
		// Kill levels set StaticVariables.targets, which Update compares with kills. Their
		// targetScore of 50000000 never matters, because Update's score check skips these levels.
		// Level 15, for example, sets 4 rabbits plus 3 hens, so targets is 7.
		if(StaticVariables.currentLevel != 2 && StaticVariables.currentLevel != 5 && StaticVariables.currentLevel != 10 && StaticVariables.currentLevel != 15 && StaticVariables.currentLevel != 20) {
		targetScore = PlayerPrefs.GetInt("targetScore");
		timeLimit = PlayerPrefs.GetInt ("timeLimit");
		}else if(StaticVariables.currentLevel == 2){
			targetScore = 50000000;
			timeLimit = 120;
			StaticVariables.targets = 5;
		}else if(StaticVariables.currentLevel == 5){
			targetScore = 50000000;
			timeLimit = 85;
			StaticVariables.hen = 2;
			StaticVariables.sheep = 3;
			StaticVariables.targets = 5;
		}else if(StaticVariables.currentLevel == 10){
			targetScore = 50000000;
			timeLimit = 170;
			StaticVariables.rabbit = 2;
			// Collisionwithobjects counts Zebra kills against this horse quota.
			StaticVariables.horse = 3;
			StaticVariables.targets = 5;
		}else if(StaticVariables.currentLevel == 15){
			targetScore = 50000000;
			timeLimit = 204;
			StaticVariables.rabbit = 4;
			StaticVariables.hen = 3;
			StaticVariables.targets = 7;
		}else if(StaticVariables.currentLevel == 20){
			targetScore = 50000000;
			timeLimit = 170;
			StaticVariables.targets = 8;
		}
		StartCoroutine ( disableLoading());
		// Places this object at the position held in StaticVariables.
		transform.position = new Vector3(StaticVariables.xpos,StaticVariables.ypos,StaticVariables.zpos);
		isBlastReady = true;
		isSmallElephantMoving = false;
		smallelephantspeed = 3.0f;
		MainCamera.SetActive(true);
		GameOverObject.SetActive(false);
		GameWinOBJ.SetActive(false);

		//button click event
		JumpButton.GetComponent<DialogButton>().TouchDown_Click_Event += JumpButtonClickListener;
		JumpButton.GetComponent<DialogButton>().TouchUp_Click_Event += JumpButtonUpClickListener;

		pauseButton.GetComponent<DialogButton>().TouchDown_Click_Event += pauseButtonClickListener;
		pauseButton.GetComponent<DialogButton>().TouchUp_Click_Event += pauseButtonUpClickListener;

		//Sounds Init
		btnClick = GameObject.Find("btnClickSound");
		GameplaySound = GameObject.Find("GameplaySound");
		// Update also restarts this music whenever it stops while sound is on.
		if(StaticVariables.isSound) {
		GameplaySound.GetComponent<AudioSource>().Play();
		}
		LevelCompleteSound = GameObject.Find("LevelCompleteSound");
		LevelFailSound = GameObject.Find("LevelFailSound");
		// Controls, jump and pause start hidden. Tapping the goal away shows them.
		Controls.SetActive (false);
		JumpButton.SetActive(false);
		pauseButton.SetActive (false);
		if(StaticVariables.currentLevel == 2 || StaticVariables.currentLevel == 5 || StaticVariables.currentLevel == 10 || StaticVariables.currentLevel == 15 || StaticVariables.currentLevel == 20) {
			targetimg.SetActive(true);
			KillScore.SetActive(true);
		}else{
			targetimg.SetActive(false);
			KillScore.SetActive(false);
		}
	}

	/// <summary>
	/// Stops every clip, blends Jump once, and schedules JumpAnimStop after one clip length.
	/// </summary>
	public void JumpAnimStart()
	{
		       animation.Stop();
		      animation.Blend("Jump");
		      animation["Jump"].wrapMode = WrapMode.Once;
		StartCoroutine(stopjump());
	}

	/// <summary>
	/// Clears the jump flags so JumpButtonClickListener accepts the next press, then loops the idle
	/// clip.
	/// </summary>
	public void JumpAnimStop()
	{
		animation.Stop ();
		isHorseAnimatingJumporRearUp = false;
		StaticVariables.isBullJumping = false;
			StaticVariables.isJumpButtonPressed = false;
		animation.Play ("Simple Idle");
		animation.wrapMode = WrapMode.Loop;
	}

	public void JumpButtonClickListener(GameObject Sender)
	{
		// A press is ignored while already jumping, while the horse is not moving, or while
		// paused. isJumpButton is still set below either way.
		if(!StaticVariables.isBullJumping && StaticVariables.isHorseMoving && !StaticVariables.game_Pause){
       isHorseAnimatingJumporRearUp = true;
       StaticVariables.isBullJumping = true;
		StartCoroutine(stopjump());
		JumpAnimStart ();
			StaticVariables.isJumpButtonPressed = true;
	}

		StaticVariables.isJumpButton = true;
	}
	
	public void JumpButtonUpClickListener(GameObject Sender)
	{
		if (StaticVariables.iseffects) {
			GameObject.Find("WolfSound").GetComponent<AudioSource>().Play();
		}
		StaticVariables.isJumpButton = false;
	}

	/// <summary>
	/// Waits exactly one Jump clip length before returning to idle.
	/// </summary>
	IEnumerator stopjump(){
		yield return new WaitForSeconds(animation["Jump"].length);
		JumpAnimStop();
	}

	/// <summary>
	/// Tapping the goal away starts play: the countdown runs once ObjectiveObj is hidden.
	/// </summary>
	public void ObjectiveClickListener(GameObject Sender)
	{
		ObjectiveObj.SetActive(false);
		Controls.SetActive (true);
		JumpButton.SetActive(true);
		pauseButton.SetActive (true);
	}

	public void pauseButtonClickListener(GameObject Sender)
	{
		if (StaticVariables.iseffects) {
		btnClick.GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// The interstitial ad is requested on every release. If the game is already paused, this
	/// method does nothing else.
	/// </summary>
	public void pauseButtonUpClickListener(GameObject Sender)
	{
		CBExternal.showInterstitial (CBLocation.Default);
		if (!StaticVariables.game_Pause) {
			PauseObject.SetActive (true);
			StaticVariables.game_Pause = true;
			JumpButton.SetActive(false);
			Controls.SetActive (false);
		}
	}

	void Update(){
		// While the objective is shown, the clock displays the full limit rather than the running
		// countdown.
		if (ObjectiveObj.activeInHierarchy) {
			GameObject.Find ("Time").GetComponent<TextMesh> ().text = ToClockText (timeLimit);
			print ("dandi");
		}
		// Resetting the z roll each frame keeps the animals from tipping over.
		foreach(GameObject zebra in Zebras){
			if(zebra){
				if(zebra.transform.eulerAngles.z != 0f){
				zebra.transform.eulerAngles = new Vector3(zebra.transform.eulerAngles.x,zebra.transform.eulerAngles.y,0);
				}
			}
		}

		foreach(GameObject rabbit in rabbits){
			if(rabbit){
				if(rabbit.transform.eulerAngles.z != 0f){
				rabbit.transform.eulerAngles = new Vector3(rabbit.transform.eulerAngles.x,rabbit.transform.eulerAngles.y,0);
				}
				// Every animal within 400 units gets hoMove enabled and its run clip blended. This
				// repeats each frame while it stays in range.
				float dist = Vector3.Distance(rabbit.transform.position,transform.position);
				if(dist<400f){
					path.transform.position = new Vector3(rabbit.transform.position.x,path.transform.position.y,rabbit.transform.position.z);
					rabbit.GetComponent<hoMove>().enabled = true;
						rabbit.animation.Blend("run");
				}
			}
		}

		foreach(GameObject deer in deers){
			if(deer){
				if(deer.transform.eulerAngles.z != 0f){
					deer.transform.eulerAngles = new Vector3(deer.transform.eulerAngles.x,deer.transform.eulerAngles.y,0);
				}
				float dist = Vector3.Distance(deer.transform.position,transform.position);
				if(dist<400f){

					path.transform.position = new Vector3(deer.transform.position.x,path.transform.position.y,deer.transform.position.z);
					deer.GetComponent<hoMove>().enabled = true;
						deer.animation.Blend("Run");
				}
			}
		}

		foreach(GameObject hen in hens){
			if(hen){
				if(hen.transform.eulerAngles.z != 0f){
					hen.transform.eulerAngles = new Vector3(hen.transform.eulerAngles.x,hen.transform.eulerAngles.y,0);
				}
				float dist = Vector3.Distance(hen.transform.position,transform.position);
				if(dist<400f){
					path.transform.position = new Vector3(hen.transform.position.x,path.transform.position.y,hen.transform.position.z);
					hen.GetComponent<hoMove>().enabled = true;
						hen.animation.Blend("walk");
					// A fleeing hen walks a tenth faster.
					hen.animation["walk"].speed  = 1.1f;
				}
			}
		}

		// Music follows the isSound setting every frame, in both directions.
		if (StaticVariables.isSound && !GameplaySound.GetComponent<AudioSource>().isPlaying) {
			GameplaySound.GetComponent<AudioSource>().Play();
		}
		if (!StaticVariables.isSound) {
			GameplaySound.GetComponent<AudioSource>().Pause();
		}
		// Level logic only runs in gameMode 2, and only after the objective is dismissed.
		if (StaticVariables.gameMode == 2 && !ObjectiveObj.activeInHierarchy) {
						if (StaticVariables.game_Pause == false && StaticVariables.isGameOver == false) {
				// The win checks run before the loss check. Because newAchievement sets
				// isGameOver, a level won in the same frame the clock reaches zero is not also
				// lost.
				if (StaticVariables.score >= targetScore && StaticVariables.timeFloat >= 0f && !GameWinOBJ.activeInHierarchy && StaticVariables.currentLevel != 2 && StaticVariables.currentLevel != 5 && StaticVariables.currentLevel != 10 && StaticVariables.currentLevel != 15 && StaticVariables.currentLevel != 20) {
					newAchievement();
								}else if (StaticVariables.kills >= StaticVariables.targets && StaticVariables.timeFloat >= 0f && !GameWinOBJ.activeInHierarchy) {
									if(StaticVariables.currentLevel == 2 || StaticVariables.currentLevel == 5 || StaticVariables.currentLevel == 10 || StaticVariables.currentLevel == 15 || StaticVariables.currentLevel == 20) {
										newAchievement();
									}
								}
				
								// Decrementing only while positive can still overshoot. For
								// example, 0.01 minus a 0.02 delta gives -0.01. The next frame
								// fails the win test (timeFloat >= 0) and reaches the loss branch.
								if (StaticVariables.timeFloat > 0f && !ObjectiveObj.activeInHierarchy) {
								StaticVariables.timeFloat -= Time.deltaTime;
								}
				if(!ObjectiveObj.activeInHierarchy) {
				GameObject.Find ("Time").GetComponent<TextMesh> ().text = ToClockText (StaticVariables.timeFloat);
				}
						}
			
						// This check sits outside the pause test, so a run-out clock ends the
						// level even while paused.
						if (StaticVariables.timeFloat <= 0f && StaticVariables.isGameOver == false) {
								StaticVariables.isGameOver = true;
				Controls.SetActive(false);
				JumpButton.SetActive(false);
				pauseButton.SetActive(false);
				if (StaticVariables.isSound) {
					GameplaySound.GetComponent<AudioSource>().Pause();
										LevelFailSound.GetComponent<AudioSource>().Play();
								}
								animation.Stop();
								GameOverObject.SetActive (true);
			ConsoliGSSUtills.showAd(2);
						}
				} 
				if(StaticVariables.game_Pause && StaticVariables.isGameOver)
				{
			        animation.Stop();
				}
		if (StaticVariables.isHorseDead) {
			GameObject.Find("gameplay").GetComponent<AudioSource>().Pause();
		}
				// The space key mirrors the on-screen jump button, passing JumpButton as the
				// sender.
				if (Input.GetKeyDown ("space")) {
						JumpButtonClickListener (JumpButton);
				}
				if (Input.GetKeyUp ("space")) {
						JumpButtonUpClickListener (JumpButton);
				}
		}

		/// <summary>
		/// Returns minutes:seconds, and minutes do not wrap at 60. For example, 125.7 gives "02:05"
		/// and 3725 gives "62:05". A slightly negative time such as -0.01 truncates to "00:00".
		/// </summary>
		string ToClockText(float seconds){	
		
				float secondsOfMinute =seconds % 60;
				int minutes = (int)(seconds / 60);
				return  ToDualDigit (minutes) + ":" + ToDualDigit ((int)secondsOfMinute);
		}

		/// <summary>
		/// Used for the objective text. For example, 85 gives "01 Min and 25 Sec", and 204 gives
		/// "03 Min and 24 Sec".
		/// </summary>
		string ToMinutesSeconds(float seconds){	
			
			float secondsOfMinute =seconds % 60;
			int minutes = (int)(seconds / 60);
			return  ToDualDigit (minutes) + " Min and " + ToDualDigit ((int)secondsOfMinute) + " Sec";
		}

		/// <summary>
		/// Pads only values below 10. For example, 7 gives "07", 12 gives "12" and 125 gives "125".
		/// </summary>
		string ToDualDigit(int value){
				if (value < 10) {
						return "0" + value;
				}
				return string.Empty + value;
		}

	/// <summary>
	/// When not signed in, this only starts sign-in; the achievement is not unlocked by this call.
	/// </summary>
	public void UnlockAchievement (string achievement) {

		if (GooglePlayCenterWrapper.isSignedIn()) {
			GooglePlayCenterWrapper.unlockAchievement(achievement);
		} else {
			GooglePlayCenterWrapper.beginSignIn();
		}
	}
	
	/// <summary>
	/// Ends the level as a win by setting isGameOver, which also stops Update's level checks. It
	/// then hides the controls, unlocks progress and reports an achievement.
	/// </summary>
	public void newAchievement () {
		if (StaticVariables.isSound) {
			GameplaySound.GetComponent<AudioSource>().Pause();
			LevelCompleteSound.GetComponent<AudioSource>().Play();
		}
		StaticVariables.isGameOver = true;
		GameWinOBJ.SetActive(true);
		animation.Stop();
		Controls.SetActive (false);
		JumpButton.SetActive(false);
		pauseButton.SetActive(false);
		ConsoliGSSUtills.showAd(2);
		//Unlock Levels
		int levelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked");
			// Only winning the newest reachable level advances progress. With LevelsUnlocked at 3,
			// winning level 4 stores 4, and replaying level 2 stores nothing. A missing key reads
			// 0, so winning level 1 stores 1.
			if (StaticVariables.currentLevel == levelsUnlocked + 1) {

				levelsUnlocked += 1;
								PlayerPrefs.SetInt ("LevelsUnlocked", levelsUnlocked);
						}				
			// Levels 1 to 20 each map to one achievement; any other level unlocks none.
			if (StaticVariables.currentLevel == 1) {
				UnlockAchievement (GooglePlayCenterWrapper.achievement_1); 
		}	else if (StaticVariables.currentLevel == 2) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_2); 
				}	else if (StaticVariables.currentLevel == 3) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_3); 
				}	else if (StaticVariables.currentLevel == 4) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_4); 
				}	else if (StaticVariables.currentLevel == 5) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_5); 
				}	else if (StaticVariables.currentLevel == 6) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_6); 
				}	else if (StaticVariables.currentLevel == 7) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_7); 
				}	else if (StaticVariables.currentLevel == 8) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_8); 
				}	else if (StaticVariables.currentLevel == 9) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_9); 
				}	else if (StaticVariables.currentLevel == 10) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_10); 
				}	else if (StaticVariables.currentLevel == 11) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_11); 
				}	else if (StaticVariables.currentLevel == 12) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_12); 
				}	else if (StaticVariables.currentLevel == 13) {
						UnlockAchievement (GooglePlayCenterWrapper.achievement_13); 
				}	else if (StaticVariables.currentLevel == 14) {
				UnlockAchievement (GooglePlayCenterWrapper.achievement_14); 
			}	else if (StaticVariables.currentLevel == 15) {
				UnlockAchievement (GooglePlayCenterWrapper.achievement_15); 
			}	else if (StaticVariables.currentLevel == 16) {
				UnlockAchievement (GooglePlayCenterWrapper.achievement_16); 
			}	else if (StaticVariables.currentLevel == 17) {
				UnlockAchievement (GooglePlayCenterWrapper.achievement_17); 
			}	else if (StaticVariables.currentLevel == 18) {
				UnlockAchievement (GooglePlayCenterWrapper.achievement_18); 
			}	else if (StaticVariables.currentLevel == 19) {
				UnlockAchievement (GooglePlayCenterWrapper.achievement_19); 
			}	else if (StaticVariables.currentLevel == 20) {
				UnlockAchievement (GooglePlayCenterWrapper.achievement_20); 
			}
	}
	
	
}
