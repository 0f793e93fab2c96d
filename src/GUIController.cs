/*
 * Drives the race HUD: lap and position labels, the lose and pause screens, control selection, and
 * short-lived messages created under canvas. Countdown starts a coroutine that spawns expanding
 * "3", "2", "1", "GO" and then sends StartRace to the components on this object, which is how
 * GameController's private StartRace gets called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GUIController : MonoBehaviour {
	
	public GameObject canvas;
	
	public GameObject controlGUI1;
	public GameObject controlGUI2;
	public GameObject controlGUI3;
	public GameObject selectControl;
	
	public GameObject lap;
	public GameObject pos;
	
	public GameObject wrongWay;
	
	public GameObject newCarOpened;
	
	public GameObject playerLoseGUI;
	public GameObject playerWinGUI;
	
	public GameObject pauseGUI;
	public GameObject playerPos;
	
	public GameObject floatingMessages;
	public GameObject expandingMessages;
	
	private GameObject controlGUICurrent;
	
	private Text lapTxt;
	private Text posTxt;
	
	//////////////////////////////////
	
	private void Awake () {
		// lap and pos must carry Text components; they are cached once for ShowLap and ShowPos.
		lapTxt = lap.GetComponent<Text>();
		posTxt = pos.GetComponent<Text>();
	}
	
	//////////////////////////////////
	
	private void SetControlType(int type) {
		// Types 0, 1 and 2 activate the matching control panel and hide the selector; -1 shows the
		// selector. Any other value changes nothing.
		switch(type) {
		case 0:
			controlGUICurrent = controlGUI1;
			controlGUICurrent.SetActive(true);
			selectControl.SetActive(false);
			break;
		case 1:
			controlGUICurrent = controlGUI2;
			controlGUICurrent.SetActive(true);
			selectControl.SetActive(false);
			break;
		case 2:
			controlGUICurrent = controlGUI3;
			controlGUICurrent.SetActive(true);
			
			selectControl.SetActive(false);
			break;
		case -1:
			selectControl.SetActive(true);
			break;
		}
	}
	
	//////////////////////////////////
	
	public void ShowLap(string message) {
		lapTxt.text = message;
	}
	
	public void ShowPos(string message) {
		posTxt.text = message;
	}
	
	//////////////////////////////////
	
	public void PlayerLose(int _playerPos) {
		playerLoseGUI.SetActive(true);
		playerPos.GetComponent<Text>().text = _playerPos + " position";
	}
	
	//////////////////////////////////
	
	public void Countdown () {
		StartCoroutine("CountdownCoroutine");
	}
	
	/// <summary>
	/// GO appears 0.5 + 3 × 1.12 = 3.86 seconds of scaled time after Countdown.
	/// </summary>
	private IEnumerator CountdownCoroutine() {
		yield return new WaitForSeconds(0.5f);
		ShowExpandingMessage("3");
		yield return new WaitForSeconds(1.12f);
		ShowExpandingMessage("2");
		yield return new WaitForSeconds(1.12f);
		ShowExpandingMessage("1");
		yield return new WaitForSeconds(1.12f);
		ShowExpandingMessage("GO");
		// DontRequireReceiver keeps SendMessage from logging an error when no component handles
		// StartRace.
		SendMessage("StartRace", SendMessageOptions.DontRequireReceiver);
	}
	
	//////////////////////////////////
	
	public void ShowFloatingMessage(string msg) {
		GameObject g = (GameObject) Instantiate(floatingMessages, Vector3.zero, Quaternion.identity);
		// Passing false keeps the prefab's local layout under the canvas; the message's own Start
		// then centres it.
		g.transform.SetParent(canvas.transform, false);
		g.GetComponent<Text>().text = msg;
	}
	
	public void ShowExpandingMessage(string msg) {
		GameObject g = (GameObject) Instantiate(expandingMessages, Vector3.zero, Quaternion.identity);
		g.transform.SetParent(canvas.transform, false);
		g.GetComponent<Text>().text = msg;
	}
	
}
