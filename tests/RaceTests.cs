/*
 * Plays a race level through a RaceScene built on level1. Cars are driven by sending
 * OnTriggerEnter to checkpoints and the finish, and frames are stepped so timers run. The tests
 * cover the countdown start, the saved control type, lap counting, ranking, the wrong-way sign,
 * the win and loss screens with their unlocks, pause, the upside-down reset, and the floating and
 * expanding messages. Race() stores the scene in the shared field that Lap, Under and Expanding
 * read, and every test calls it first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest
{
    RaceScene scene;

    RaceScene Race(int laps = 2)
    {
        // The level is loaded and a frame stepped before RaceScene adds its objects, so the load
        // has taken effect by then.
        Application.LoadLevel("level1");
        Host.Step(0.02f);
        scene = new RaceScene(laps);
        Host.Step(0.02f);
        return scene;
    }

    /// <summary>The physics engine's contact of the car's collider with the trigger.</summary>
    static void Touch(Transform trigger, GameObject car)
    {
        trigger.gameObject.SendMessage("OnTriggerEnter", RaceScene.ColliderOf(car).GetComponent<Collider>());
    }

    void Lap(GameObject car)
    {
        // A full lap is every checkpoint in list order, then the finish.
        foreach (Transform c in scene.checkpoints) Touch(c, car);
        Touch(scene.finish, car);
    }

    static string Text(GameObject g)
    {
        return g.GetComponent<Text>().text;
    }

    T[] Under<T>() where T : Component
    {
        return scene.gui.canvas.transform.GetComponentsInChildren<T>();
    }

    /// <summary>The texts of the expanding messages on the canvas.</summary>
    string Expanding()
    {
        // Texts are joined with single spaces in canvas child order, which gives "3 2 1 GO" for
        // the countdown.
        return string.Join(" ", Array.ConvertAll(Under<ExpandingMessages>(), m => Text(m.gameObject)));
    }

    [Fact]
    public void RaceStartsAfterTheCountdown()
    {
        PlayerPrefs.SetInt("SelectedCarIndex", 1);
        Race();
        // A 10 s lifetime keeps all four countdown messages alive over the 4 s run, so Expanding
        // can read them together.
        scene.gui.expandingMessages.GetComponent<ExpandingMessages>().lifeTime = 10f;
        Rigidbody car = scene.cars[1].GetComponent<Rigidbody>(), rival = scene.rivals[0].GetComponent<Rigidbody>();
        SmartAICar2_3 ai = rival.GetComponent<SmartAICar2_3>();
        // With SelectedCarIndex 1 only car 1 is active and placed at the start, and both cars stay
        // kinematic with the AI off until the countdown ends.
        Assert.False(scene.cars[0].activeSelf);
        Assert.Equal(scene.startPoint.position, car.transform.position);
        Assert.True(!ai.enabled && rival.isKinematic && car.isKinematic);
        scene.game.Countdown();
        Run(4f);
        Assert.Equal("3 2 1 GO", Expanding());
        Assert.True(ai.enabled && !rival.isKinematic && !car.isKinematic);
    }

    [Fact]
    public void ChosenControlsAreSavedAndShown()
    {
        // Type 2 is expected to show as the wheel toggle.
        PlayerPrefs.SetInt("ControlType", 2);
        Race();
        Assert.True(scene.controls.toggleWheel.GetComponent<Toggle>().isOn);
        scene.controls.OnSelectControls(1);
        Assert.Equal(1, PlayerPrefs.GetInt("ControlType"));
        // Confirming is expected to close the chooser and open the control panel that goes with
        // type 1.
        scene.controls.OnBtnOkSelectedControls();
        Assert.True(scene.gui.controlGUI2.activeSelf && !scene.gui.selectControl.activeSelf);
    }

    [Fact]
    public void ControlsOutsideTheRangeFallBackToTheFirst()
    {
        // The saved 5 and the selected -1 are both out of range, and each falls back to type 0,
        // the G-sensor.
        PlayerPrefs.SetInt("ControlType", 5);
        Race().controls.OnSelectControls(-1);
        Assert.True(scene.controls.toggleGSensor.GetComponent<Toggle>().isOn);
        Assert.Equal(0, PlayerPrefs.GetInt("ControlType"));
    }

    [Fact]
    public void TwoLapsEndTheRace()
    {
        Race();
        // The lap text is the current lap, a space, a slash, then the total.
        Assert.Equal("1 /2", Text(scene.gui.lap));
        Lap(scene.cars[0]);
        Assert.Equal("2 /2", Text(scene.gui.lap));
        Lap(scene.cars[0]);
        // After the last lap either end screen is accepted, since the place depends on the rival.
        Assert.True(scene.gui.playerLoseGUI.activeSelf || scene.gui.playerWinGUI.activeSelf);
    }

    [Fact]
    public void FinishCountsOnlyAfterThePlayerPassedEveryCheckpoint()
    {
        Race(3);
        GameObject car = scene.cars[0], rival = scene.rivals[0];
        // A finish with no checkpoint, and a finish after checkpoint 0 touched twice, both leave
        // the lap at 1; repeated touches of one checkpoint do not stand in for the rest.
        Touch(scene.finish, car);
        Touch(scene.checkpoints[0], car);
        Touch(scene.checkpoints[0], car);
        Touch(scene.finish, car);
        // The rival's touches start out of order; its progress is read from its own CarPosition
        // and never moves the player's lap text.
        Touch(scene.checkpoints[1], rival);
        foreach (Transform c in scene.checkpoints) Touch(c, rival);
        Touch(scene.finish, rival);
        Assert.Equal("1 /3", Text(scene.gui.lap));
        Assert.Equal(2, rival.GetComponent<CarPosition>().curCheckpointNum);
        // A full lap advances to lap 2, and the single checkpoint and finish after it do not
        // advance again.
        Lap(car);
        Touch(scene.checkpoints[0], car);
        Touch(scene.finish, car);
        Assert.Equal("2 /3", Text(scene.gui.lap));
    }

    [Fact]
    public void CarsAreRankedByCheckpointsThenDistance()
    {
        Race();
        // The player leads at first, with 1.2 s giving the position text time to update.
        Run(1.2f);
        Assert.Equal("1 /2", Text(scene.gui.pos));
        // One checkpoint puts the rival ahead, dropping the player to 2 of 2.
        Touch(scene.checkpoints[0], scene.rivals[0]);
        Run(0.5f);
        Assert.Equal("2 /2", Text(scene.gui.pos));
        // Past their last checkpoint both tie at distance 0; each car still gets a place of its own.
        scene.cars[0].GetComponent<CarPosition>().curCheckpointNum = 4;
        scene.rivals[0].GetComponent<CarPosition>().curCheckpointNum = 4;
        Run(0.5f);
        Assert.Equal("1 /2", Text(scene.gui.pos));
    }

    [Fact]
    public void WrongWaySignAfterTwoSecondsAway()
    {
        Race();
        Transform car = scene.cars[0].transform;
        Run(1.2f);
        // Each frame moves the car 0.1 back along z; the sign must stay hidden for the first 100
        // frames (2 s) and show by frame 150.
        for (int i = 0; i < 150; i++)
        {
            car.position -= new Vector3(0f, 0f, 0.1f);
            Host.Step(0.02f);
            if (i < 100) Assert.False(scene.gui.wrongWay.activeSelf);
        }
        Assert.True(scene.gui.wrongWay.activeSelf);
        // Moving forward by 1 clears the sign within 0.5 s.
        car.position += new Vector3(0f, 0f, 1f);
        Run(0.5f);
        Assert.False(scene.gui.wrongWay.activeSelf);
    }

    [Fact]
    public void WinUnlocksTheNextLevelAndTheBonusCar()
    {
        Race();
        Run(1.2f);
        // The player leads, so finishing wins; level2's unlock and Car1Open are both expected to
        // be 1, checked through their product.
        scene.game.PlayerFinished();
        Assert.True(scene.gui.playerWinGUI.activeSelf && scene.gui.newCarOpened.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("level_level2_unlocked") * PlayerPrefs.GetInt("Car1Open"));
        // The end screen leaves time stopped and sound paused.
        Assert.True(Time.timeScale < 0.001f && AudioListener.pause);
    }

    [Fact]
    public void LossShowsThePositionAndLaterWinsNoNewCar()
    {
        // Car1Open is already 1, so the later win has no new car to open.
        PlayerPrefs.SetInt("Car1Open", 1);
        Race();
        Touch(scene.checkpoints[0], scene.rivals[0]);
        Run(1.2f);
        scene.game.PlayerFinished();
        Assert.True(scene.gui.playerLoseGUI.activeSelf && !scene.gui.playerWinGUI.activeSelf);
        Assert.Equal("2 position", Text(scene.gui.playerPos));
        // A loss writes no unlock key at all.
        Assert.False(PlayerPrefs.HasKey("level_level2_unlocked"));
        // Setting place 1 and finishing again is expected to swap in the win screen, without the
        // new-car panel.
        scene.game.SetPlayerPos(1);
        scene.game.PlayerFinished();
        Assert.True(scene.gui.playerWinGUI.activeSelf && !scene.gui.newCarOpened.activeSelf);
    }

    [Fact]
    public void PauseContinueAndRestart()
    {
        Race();
        scene.game.Countdown();
        Run(4f);
        // Escape pauses only once the countdown has finished.
        Host.Press(KeyCode.Escape);
        Host.Step(0.02f);
        Assert.True(scene.gui.pauseGUI.activeSelf && AudioListener.pause && Time.timeScale < 0.001f);
        scene.game.OnBtnContinue();
        Assert.True(!scene.gui.pauseGUI.activeSelf && !AudioListener.pause && Time.timeScale == 1f);
        scene.game.OnBtnPause();
        Assert.True(AudioListener.pause);
        // Restart saves the level name and goes through the preview scene on the next frame, with
        // time and audio running again.
        scene.game.OnBtnRestart();
        Host.Step(0.02f);
        Assert.Equal("level1", PlayerPrefs.GetString("playerLevel"));
        Assert.Equal("preview", Application.loadedLevelName);
        Assert.True(Time.timeScale == 1f && !AudioListener.pause);
    }

    [Fact]
    public void NoPauseOutsideTheRaceAndItsEndButtonsRunTime()
    {
        Race();
        // Pausing before the countdown is ignored, and so are Escape and the pause button after
        // the finish.
        scene.game.OnBtnPause();
        scene.game.Countdown();
        Run(4f);
        Assert.False(scene.gui.pauseGUI.activeSelf);
        scene.game.PlayerFinished();
        Host.Press(KeyCode.Escape);
        Host.Step(0.02f);
        scene.game.OnBtnPause();
        Assert.False(scene.gui.pauseGUI.activeSelf);
        // Next level loads selectLevel and restores time and sound.
        scene.game.OnBtnNextLevel();
        Host.Step(0.02f);
        Assert.Equal("selectLevel", Application.loadedLevelName);
        Assert.True(Time.timeScale == 1f && !AudioListener.pause);
    }

    [Fact]
    public void UpsideDownCarIsResetAfterThreeSecondsOnTheRoad()
    {
        Race();
        Transform car = scene.cars[0].transform;
        GameObject shadow = Make("Shadow", car);
        // The roof trigger and the shadow are children of car 0, which is flipped 180 degrees
        // about z at x 10.
        GameObject roof = Make("Roof", car, typeof(Collider), typeof(UpsideDown));
        roof.GetComponent<UpsideDown>().shadow = shadow;
        Collider road = Make("Road", null, typeof(Collider)).GetComponent<Collider>();
        road.gameObject.tag = "Road";
        car.position = new Vector3(10f, 0f, 0f);
        car.rotation = Quaternion.AngleAxis(180f, new Vector3(0f, 0f, 1f));
        Host.Step(0.02f);
        // Touching the road hides the shadow and starts the reset wait.
        roof.SendMessage("OnTriggerEnter", road);
        Assert.False(shadow.activeSelf);
        Run(2.9f);
        // Leaving the road at 2.9 s cancels the reset: 1.2 s later the car is still upside down
        // and its shadow is back.
        roof.SendMessage("OnTriggerExit", road);
        Run(1.2f);
        Assert.True(shadow.activeSelf && car.up.y < 0f);
        roof.SendMessage("OnTriggerEnter", road);
        // Just over 3 s on the road resets the car upright at height 1, and the test expects its
        // forward direction to point towards -x and +z.
        Run(3.02f);
        Assert.True(shadow.activeSelf && car.position.y == 1f);
        Vector3 ahead = car.TransformDirection(new Vector3(0f, 0f, 1f));
        Assert.True(ahead.x < -0.6f && ahead.z > 0.6f && car.up.y > 0.9f);
        // Past the last checkpoint there is none to face; the reset still puts the shadow back.
        car.GetComponent<CarPosition>().curCheckpointNum = 4;
        roof.SendMessage("OnTriggerEnter", road);
        Run(3.02f);
        Assert.True(shadow.activeSelf);
    }

    [Fact]
    public void MessagesRiseOrGrowFadeAndGo()
    {
        Race();
        scene.gui.ShowFloatingMessage("+100");
        scene.gui.ShowExpandingMessage("GO");
        Run(1.2f);
        // After 1.2 s the floating text has risen past 50 and nearly faded, and the expanding one
        // has grown past scale 50 and is partly faded.
        Transform up = Under<FloatingMessages>()[0].transform, grown = Under<ExpandingMessages>()[0].transform;
        Assert.Equal("+100 GO", Text(up.gameObject) + " " + Expanding());
        Assert.True(up.localPosition.y > 50f && up.GetComponent<Text>().color.a < 0.1f);
        Assert.True(grown.localScale.x > 50f && grown.GetComponent<Text>().color.a < 0.6f);
        Run(1.1f);
        // A destroyed Unity object converts to false, so this asserts both are gone by 2.3 s.
        Assert.False(up || grown);
    }
}
