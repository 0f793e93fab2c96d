/*
 * Builds a garage of three cars and drives it through its next, previous, select and exit buttons,
 * checking which car, label and button show after each step. It also checks the car-list buttons
 * that browse and save a car, and the race start that places the saved car and makes it the
 * camera's target. Garage() stores the scene in the shared garage field that AssertShows reads, so
 * it has to run before any AssertShows call. Every test sets the PlayerPrefs key it needs before
 * building, so the first frame's setup reads it.
 */
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest
{
    GarageController garage;

    /// <summary>The garage scene: three cars, the last one locked until Car2Open is 1.</summary>
    GarageController Garage()
    {
        // The fields are filled after the components exist but before the first Host.Step, so the
        // controller's setup in that frame sees all three cars and the labels.
        garage = Make("Garage", null, typeof(GarageController)).GetComponent<GarageController>();
        garage.cars = new GameObject[3];
        for (int i = 0; i < 3; i++)
            garage.cars[i] = Make("Car" + i, null, typeof(CarLocked));
        // Only the third car is marked locked; whether it shows as locked also depends on
        // Car2Open, as the second test checks.
        garage.cars[2].GetComponent<CarLocked>().carLocked = true;
        garage.carLockedLbl = new GameObject("Locked");
        garage.carSelectedLbl = new GameObject("Selected");
        garage.carSelectBtn = new GameObject("SelectBtn");
        Host.Step(0.02f);
        return garage;
    }

    /// <summary>
    /// Exactly the car at index car must be active, and the select button shows only when that car
    /// is neither locked nor already selected.
    /// </summary>
    void AssertShows(int car, bool locked, bool selected)
    {
        for (int i = 0; i < 3; i++) Assert.Equal(i == car, garage.cars[i].activeSelf);
        Assert.Equal(locked, garage.carLockedLbl.activeSelf);
        Assert.Equal(selected, garage.carSelectedLbl.activeSelf);
        Assert.Equal(!locked && !selected, garage.carSelectBtn.activeSelf);
    }

    [Fact]
    public void GarageBrowsesLocksSelectsAndExits()
    {
        // Car 1 is the saved choice, so the garage opens on it with the selected label.
        PlayerPrefs.SetInt("SelectedCarIndex", 1);
        Garage();
        AssertShows(1, false, true);
        garage.OnBtnNext();
        AssertShows(2, true, false);
        // Next from the last car wraps round to index 0.
        garage.OnBtnNext();
        AssertShows(0, false, false);
        garage.OnBtnSelect();
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCarIndex"));
        AssertShows(0, false, true);
        // Prev from index 0 wraps back to the locked last car.
        garage.OnBtnPrev();
        AssertShows(2, true, false);
        // The level change takes effect on the following frame, so a step comes before the scene
        // name is read.
        garage.OnBtnExit();
        Host.Step(0.02f);
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void LockedCarOpensOnlyWithCarOpenOne()
    {
        // A value of 2 is not 1, so the car stays locked; only exactly 1 unlocks it.
        PlayerPrefs.SetInt("Car2Open", 2);
        Garage().OnBtnPrev();
        AssertShows(2, true, false);
        PlayerPrefs.SetInt("Car2Open", 1);
        // Stepping away and back lets the garage read Car2Open again, and the test expects the car
        // to be shown unlocked and selectable.
        garage.OnBtnNext();
        garage.OnBtnPrev();
        AssertShows(2, false, false);
        garage.OnBtnSelect();
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCarIndex"));
    }

    [Fact]
    public void SelectCarButtonsBrowseAndSaveTheCar()
    {
        // Saved car 2 is shown first, so the list starts as 001.
        PlayerPrefs.SetInt("playerCar", 2);
        GameObject list = Make("CarList", null, typeof(CarList));
        for (int i = 0; i < 3; i++) Make("Car" + i, list.transform);
        GameObject[] buttons = new GameObject[3];
        for (int a = 0; a < 3; a++)
        {
            buttons[a] = Make("Button" + a, null, typeof(GUITexture), typeof(SelectCar));
            // Casting the loop index gives each button one action, in the enum's order 0, 1, 2.
            buttons[a].GetComponent<SelectCar>().action = (SelectCar.Action)a;
        }
        Host.Step(0.02f);
        Assert.Equal("001", Shown(list));
        // Action 0 steps forward from car 2 and wraps to car 0.
        buttons[0].SendMessage("OnMouseDown");
        Assert.Equal("100", Shown(list));
        // Action 1 steps back twice: 0 to 2, then 2 to 1.
        buttons[1].SendMessage("OnMouseDown");
        buttons[1].SendMessage("OnMouseDown");
        Assert.Equal("010", Shown(list));
        // Action 2 saves the car now shown, index 1, as playerCar.
        buttons[2].SendMessage("OnMouseDown");
        Assert.Equal(1, PlayerPrefs.GetInt("playerCar"));
    }

    /// <summary>Which of the list's cars are active, as "010".</summary>
    static string Shown(GameObject list)
    {
        string shown = "";
        // Children are read in transform order, so the first character is car 0.
        foreach (Transform car in list.transform) shown += car.gameObject.activeSelf ? "1" : "0";
        return shown;
    }

    [Fact]
    public void SavedCarStandsAtTheStartWithTheCamera()
    {
        PlayerPrefs.SetInt("playerCar", 1);
        Transform start = Make("StartPoint", null).transform;
        start.position = new Vector3(5f, 0f, 3f);
        start.rotation = Quaternion.AngleAxis(90f, Vector3.up);
        AutoCam cam = Make("Multipurpose Camera Rig", null, typeof(AutoCam)).GetComponent<AutoCam>();
        GameObject list = Make("GameCarList", null, typeof(GameCarList));
        for (int i = 0; i < 3; i++) Make("Car" + i, list.transform);
        // Two frames are enough for the saved car to be the only one active, to stand and turn as
        // StartPoint does, and to become the camera rig's target.
        Run(0.04f);
        Assert.Equal("010", Shown(list));
        Transform car = list.GetComponent<GameCarList>().carList[1];
        Assert.Equal(start.position, car.position);
        Assert.Equal(start.rotation, car.rotation);
        Assert.Same(car, cam.target);
    }
}
