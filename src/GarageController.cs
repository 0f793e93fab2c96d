/*
 * Garage screen that cycles through the cars one at a time, showing locked, selected or
 * select-button state. Selecting saves the index to SelectedCarIndex, which GameController reads
 * at race start. FreeCoinsReward is the target of AdsManager rewards and adds freeCoinsAmount
 * through the PlayerMoney on the same object.
 */
using UnityEngine;

public class GarageController : MonoBehaviour {

	public GameObject[] cars;
	
	public GameObject carLockedLbl;
	public GameObject carSelectedLbl;
	public GameObject carSelectBtn;
	
	public int freeCoinsAmount;
	
	private int curCarIndex;
	private int selCarIndex;
	
	private string menuSceneName = "menu";
	
	//////////////////////////////
	
	private void Start () {
		// With no saved selection, selCarIndex keeps its default of 0.
		if (PlayerPrefs.HasKey("SelectedCarIndex")) {
			selCarIndex = PlayerPrefs.GetInt("SelectedCarIndex");
		}
		curCarIndex = selCarIndex;
		ShowCar(curCarIndex);
	}
	
	public void FreeCoinsReward() {
		GetComponent<PlayerMoney>().AddMoney(freeCoinsAmount, true);
	}
	
	///////////////////////////////
	
	public void OnBtnExit () {
		Application.LoadLevel(menuSceneName);
	}
	
	public void OnBtnNext() {
		curCarIndex++;
		// Wraps around: with 4 cars, Next from 3 goes to 0, and Prev from 0 goes to 3.
		if (curCarIndex == cars.Length) curCarIndex = 0;
		
		ShowCar(curCarIndex);
	}
	
	public void OnBtnPrev() {
		curCarIndex--;
		if (curCarIndex == -1) curCarIndex = cars.Length-1;
		
		ShowCar(curCarIndex);
	}
	
	public void OnBtnSelect() {
		selCarIndex = curCarIndex;
		PlayerPrefs.SetInt("SelectedCarIndex", selCarIndex);
		ShowCar(curCarIndex);
	}
	
	///////////////////////////////
	
	private void ShowCar(int index) {
		foreach(GameObject car in cars) {
			car.SetActive(false);
		}
		cars[index].SetActive(true);
		CheckCarLock();
	}
	
	private void CheckCarLock() {
		// A car locked in the inspector is unlocked when Car{index}Open is 1. Once unlocked, it
		// stays unlocked for the rest of the session, because this check only runs while carLocked
		// is true. Stored values other than 0 or 1 leave the flag as it is.
		CarLocked cl = cars[curCarIndex].GetComponent<CarLocked>();
		if (cl.carLocked) {
			int carOpened = 0;
			if (PlayerPrefs.HasKey("Car"+curCarIndex+"Open")) {
				carOpened = PlayerPrefs.GetInt("Car"+curCarIndex+"Open");
			}
			if (carOpened == 0) {
				cl.carLocked = true;
			} else if (carOpened == 1) {
				cl.carLocked = false;
			}
		}
		
		// A locked car hides both the select button and the selected label; an unlocked car shows
		// one of them, depending on whether it is the saved selection.
		if (cl.carLocked) {
			carLockedLbl.SetActive(true);
			
			carSelectBtn.SetActive(false);
			carSelectedLbl.SetActive(false);
		} else {
			carLockedLbl.SetActive(false);
			CheckCarSelect();
		}
	}
	
	private void CheckCarSelect() {
		if (curCarIndex == selCarIndex) {
			carSelectedLbl.SetActive(true);
			carSelectBtn.SetActive(false);
		} else {
			carSelectedLbl.SetActive(false);
			carSelectBtn.SetActive(true);
		}
	}
	
}
