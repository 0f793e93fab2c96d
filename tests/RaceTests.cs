using ChartboostSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest
{
    [Fact]
    public void RaceStartsAfterTheCountdown()
    {
        PlayerPrefs.SetInt("SelectedCarIndex", 1);
        RaceScene scene = new RaceScene();
        Host.Step(0.02f);

        Assert.False(scene.cars[0].activeSelf);
        Assert.True(scene.cars[1].activeSelf);
        Assert.Equal(scene.startPoint.position, scene.cars[1].transform.position);
        Assert.False(scene.rivals[0].GetComponent<SmartAICar2_3>().enabled);
        Assert.True(scene.rivals[0].GetComponent<Rigidbody>().isKinematic);
        Assert.True(scene.cars[1].GetComponent<Rigidbody>().isKinematic);

        scene.game.Countdown();
        Run(4f);

        Assert.True(scene.rivals[0].GetComponent<SmartAICar2_3>().enabled);
        Assert.False(scene.rivals[0].GetComponent<Rigidbody>().isKinematic);
        Assert.False(scene.cars[1].GetComponent<Rigidbody>().isKinematic);
    }
}
