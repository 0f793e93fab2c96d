/*
 * Runs a time-trial level: a Timer counts down from timeToWin, a FinishTrigger tracks three
 * checkpoints, and ButtonFinish's state decides which level a tap loads. Build loads the trial
 * scene and steps a frame, then creates these objects with the win and new-car labels hidden and
 * steps again so their setup runs. Cross marks checkpoints, then sends a CarCollider-tagged
 * collider into the finish. The tests read the labels, the saved playerLevel and the button state.
 */
using UnityEngine;
using Xunit;

public class TimeTrialTests : SceneTest
{
    Timer timer;
    FinishTrigger finish;
    ButtonFinish button;
    GUIText win, newCar;

    void Build(float timeToWin)
    {
        Application.LoadLevel("trial");
        Host.Step(0.02f);
        timer = Make("Timer", null, typeof(GUIText), typeof(Timer)).GetComponent<Timer>();
        timer.timeToWin = timeToWin;
        finish = Make("Finish", null, typeof(FinishTrigger)).GetComponent<FinishTrigger>();
        finish.checkpoint = new bool[3];
        win = Label("YouWinLabel");
        newCar = Label("NewCarLabel");
        button = Make("ButtonFinish", null, typeof(GUITexture), typeof(ButtonFinish)).GetComponent<ButtonFinish>();
        Host.Step(0.02f);
    }

    static GUIText Label(string name)
    {
        GUIText t = Make(name, null, typeof(GUIText)).GetComponent<GUIText>();
        t.enabled = false;
        return t;
    }

    void Cross(params int[] checkpoints)
    {
        // Checkpoints are marked in the given order, which matters because out of order they do
        // not all count.
        foreach (int i in checkpoints) finish.SetCheckPointState(i);
        GameObject car = Make("Car", null, typeof(Collider));
        car.tag = "CarCollider";
        finish.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Host.Step(0.02f);
    }

    void Click(string level)
    {
        button.SendMessage("OnMouseDown");
        Host.Step(0.02f);
        Assert.Equal(level, Application.loadedLevelName);
    }

    [Fact]
    public void FinishInTimeWinsAndGoesOn()
    {
        Build(30f);
        // The time shows two decimals: 30.00 before the start and 29.00 after 1 s.
        Assert.Equal("Time: 30.00", timer.guiText.text);
        timer.StartTimer();
        Run(1f);
        Assert.Equal("Time: 29.00", timer.guiText.text);
        Cross(0, 1, 2);
        Assert.True(win.enabled && newCar.enabled);
        // With no saved playerLevel, the first win stores 1.
        Assert.Equal(1, PlayerPrefs.GetInt("playerLevel"));
        Assert.Equal(State.Next, button.state);
        // After the finish the timer stays at 29.00, and both labels are hidden again within 5 s.
        Run(5f);
        Assert.Equal("Time: 29.00", timer.guiText.text);
        Assert.False(win.enabled || newCar.enabled);
        Click("preview");
    }

    [Fact]
    public void CheckpointsCountOnlyInOrderAndNewCarOnlyFirstWin()
    {
        PlayerPrefs.SetInt("playerLevel", 3);
        Build(30f);
        timer.StartTimer();
        // Order 1, 0, 2 does not win; the test expects the 0 to stay counted, since marking 1 then
        // 2 next is enough.
        Cross(1, 0, 2);
        Assert.False(win.enabled);
        Cross(1, 2);
        Assert.True(win.enabled);
        Assert.False(newCar.enabled);
        // A saved level of 3 becomes 4, and because this is not the first win the new-car label
        // stays hidden.
        Assert.Equal(4, PlayerPrefs.GetInt("playerLevel"));
    }

    [Fact]
    public void TimeOutOrLateFinishRestarts()
    {
        Build(0.5f);
        // The button is set to Next beforehand, so the test can see the time-out switch it to
        // Restart.
        button.state = State.Next;
        timer.StartTimer();
        Run(1f);
        Assert.Equal("Time is out ", timer.guiText.text);
        Assert.Equal(State.Restart, button.state);
        // After the time-out even a full, ordered crossing does not win, and the button is put
        // back to Restart.
        button.state = State.Next;
        Cross(0, 1, 2);
        Assert.False(win.enabled);
        Assert.Equal(State.Restart, button.state);
        Click("trial");
    }
}
