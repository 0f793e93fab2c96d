/*
 * Runs one race. Awake activates the saved car at the start point and announces it with SetCar.
 * Start freezes the player and the rivals. The GUI countdown's StartRace message unfreezes them
 * and fires Nitro. isGameOver blocks pausing before the start and after the finish. PlayerFinished
 * uses the last rank from SetPlayerPos to pick a win or a loss; both ask for a mission-end ad and
 * freeze time and audio, and every scene-changing button restores them before loading.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	
	public string nextLevelName;
	
	public Transform startPoint;
	
	public int lapsCount;
	
	public GameObject[] cars;
	public GameObject[] rivals;
	
	private bool isGameOver;
	private bool isPause = false;
	
	private Transform playerCar;
	private int playerPos;
	
	private GUIController guiCtrl;
	private PlayerMoney money;
	
	private string loadingLevelName = "preview";
	private string selectLevelName = "selectLevel";
	private string menuLevelName = "menu";
	
	////////////////////////////
	
	private void Awake() {
		// Stays true until StartRace, so Escape and the pause button do nothing during the
		// countdown.
		isGameOver = true;
		
		LoadCar();
		
		guiCtrl = GetComponent<GUIController>();
		money = GetComponent<PlayerMoney>();
	}
	
	private void Start() {
		EnableRivals(false);
		// The player's car stays kinematic, so it cannot move, until StartRace.
		playerCar.GetComponent<Rigidbody>().isKinematic = true;
	}
	
	////////////////////////////
	
	public void Countdown() {
		guiCtrl.Countdown();
	}
	
	private void StartRace() {
		EnableRivals(true);
		playerCar.GetComponent<Rigidbody>().isKinematic = false;
		playerCar.SendMessage("Nitro");
		
		isGameOver = false;
	}
	
	//////////////////////////////
	
	private void EnableRivals(bool enable) {
		
		foreach(GameObject g in rivals) {
			// Each rival needs a SmartAICar2_3 and a Rigidbody; disabling both the AI and the
			// physics holds it still.
			g.GetComponent<SmartAICar2_3>().enabled = enable;
			g.GetComponent<Rigidbody>().isKinematic = !enable;
		}
		
	}
	
	private void LoadCar() {
		int curCar = 0;
		// Defaults to car 0 when no selection is saved; the saved index is used directly on cars.
		if (PlayerPrefs.HasKey("SelectedCarIndex")) {
			curCar = PlayerPrefs.GetInt("SelectedCarIndex");
		}
		
		foreach(GameObject g in cars) {
			g.SetActive(false);
		}
		
		playerCar = cars[curCar].transform;
		playerCar.gameObject.SetActive(true);
		playerCar.transform.position = startPoint.position;
		playerCar.transform.rotation = startPoint.rotation;
		
		// Sent to the components on this object; with the default options a missing receiver is
		// logged as an error.
		SendMessage("SetCar", playerCar.gameObject);
	}
	
	/////////////////////////////
	
	private void Update() {
		if (Input.GetKeyUp(KeyCode.Escape) && !isGameOver) SetPause();
	}
	
	////////////////////
	
	private void SetPause() {
		isPause = !isPause;
		// Audio and time are paused together, and every exit path clears both.
		AudioListener.pause = isPause;
		guiCtrl.pauseGUI.SetActive(isPause);
		if (isPause) {
			PauseTime();
		} else {
			UnpauseTime();
		}
	}
	
	//////////////////
	public void OnBtnRestart() {
		// The current scene name is stored under playerLevel before loading the preview scene.
		PlayerPrefs.SetString("playerLevel", Application.loadedLevelName);
		UnpauseTime();
		AudioListener.pause = false;
		Application.LoadLevel(loadingLevelName);
	}
	
	public void OnBtnContinue() {
		SetPause();
	}
	
	public void OnBtnMenu() {
		UnpauseTime();
		AudioListener.pause = false;
		Application.LoadLevel(menuLevelName);
	}
	
	public void OnBtnNextLevel() {
		UnpauseTime();
		AudioListener.pause = false;
		Application.LoadLevel(selectLevelName);
	}
	
	public void OnBtnPause() {
		if (!isGameOver) SetPause();
	}
	
	public void PauseTime() {
		// Near zero rather than exactly zero; scaled timers such as AdsManager's cooldown
		// practically stop.
		Time.timeScale = 0.000000001f;
	}
	
	public void UnpauseTime() {
		Time.timeScale = 1;
	}
	
	//////////////////
	
	public void SetPlayerPos(int pos) {
		playerPos = pos;
	}
	
	public void PlayerFinished() {
		
		//player win
		if (playerPos == 1) {
			PlayerWin();
		} else {
			PlayerLose();
		}
		
	}
	
	private void PlayerWin() {
		isGameOver = true;
		
		// The key is built from the next level's name; for example "level2" gives
		// level_level2_unlocked.
		PlayerPrefs.SetInt("level_"+nextLevelName+"_unlocked", 1);
		
		//open bonus car if not open
		if( !PlayerPrefs.HasKey("Car1Open") ) {
			PlayerPrefs.SetInt("Car1Open", 1);
			guiCtrl.newCarOpened.SetActive(true);
		} else {
			guiCtrl.newCarOpened.SetActive(false);
		}
		
		guiCtrl.playerWinGUI.SetActive(true);
		
		// The ad is requested before time is frozen and is shown only if the AdsManager cooldown
		// has expired.
		if (AdsManager.Instance) AdsManager.Instance.ShowAds(Location.MissionEnd);
		
		PauseTime();
		AudioListener.pause = true;
	}
	
	private void PlayerLose() {
		isGameOver = true;
		
		guiCtrl.PlayerLose(playerPos);
		
		if (AdsManager.Instance) AdsManager.Instance.ShowAds(Location.MissionEnd);
		
		PauseTime();
		AudioListener.pause = true;
	}
	
	///////////////////
	
	public Transform GetPlayerCar() {
		return playerCar;
	}
	
	public void ResetCar() {
		// Rights the car, lifts it one unit and turns it toward its next checkpoint.
		playerCar.rotation = Quaternion.identity;
		playerCar.position += Vector3.up;
		playerCar.GetComponent<CarPosition>().LookAtCheckpoint();
	}
	
}
