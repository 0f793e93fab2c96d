using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part for one race. It builds the race level's objects, presses OK on the
/// control chooser, steps frames and, as the physics engine, moves the cars that are not kinematic
/// along the track and delivers their trigger contacts. It prints what the screen shows as it changes.
/// </summary>
public static class Program
{
    static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
    static readonly HashSet<Transform> messages = new HashSet<Transform>();
    static readonly HashSet<string> touching = new HashSet<string>();

    public static void Main()
    {
        Application.LoadLevel("level1");
        Host.Step(0.02f);
        RaceScene scene = new RaceScene();
        Host.Step(0.02f);
        Show(scene);

        // The player picks the saved control and presses OK, whose button also starts the countdown.
        scene.controls.OnBtnOkSelectedControls();
        scene.game.Countdown();

        // The track: through the checkpoints, back down a side lane, then over the finish line. The
        // player's car is the faster, so it leads every lap.
        Vector3 last = scene.checkpoints[scene.checkpoints.Length - 1].position;
        List<Vector3> track = new List<Vector3>();
        foreach (Transform c in scene.checkpoints) track.Add(c.position);
        track.Add(new Vector3(6f, 0f, last.z));
        track.Add(new Vector3(6f, 0f, 0f));
        track.Add(scene.finish.position);
        List<Transform> triggers = new List<Transform>(scene.checkpoints) { scene.finish };
        List<GameObject> cars = new List<GameObject>(scene.cars);
        cars.AddRange(scene.rivals);
        int[] next = new int[cars.Count];

        for (int frame = 0; frame < 5000 && !scene.gui.playerWinGUI.activeSelf && !scene.gui.playerLoseGUI.activeSelf; frame++)
        {
            for (int i = 0; i < cars.Count; i++)
            {
                Transform car = cars[i].transform;
                if (!cars[i].activeInHierarchy || cars[i].GetComponent<Rigidbody>().isKinematic) continue;
                float step = (cars[i].tag == "Player" ? 14f : 5f) * Time.deltaTime;
                Vector3 to = track[next[i]] - car.position;
                if (to.magnitude <= step)
                {
                    car.position = track[next[i]];
                    next[i] = (next[i] + 1) % track.Count;
                }
                else car.position += to * (step / to.magnitude);

                Collider body = RaceScene.ColliderOf(cars[i]).GetComponent<Collider>();
                foreach (Transform t in triggers)
                {
                    Vector3 d = body.transform.position - t.position;
                    bool meets = Math.Abs(d.x) < 1f && Math.Abs(d.y) < 1f && Math.Abs(d.z) < 1f;
                    if (meets && touching.Add(car.name + t.name)) t.SendMessage("OnTriggerEnter", body);
                    else if (!meets) touching.Remove(car.name + t.name);
                }
            }
            Host.Step(0.02f);
            Show(scene);
        }

        Console.WriteLine("Win GUI shown: " + (scene.gui.playerWinGUI.activeSelf ? "yes" : "no"));
        if (scene.gui.playerLoseGUI.activeSelf) Console.WriteLine("Lose GUI shown: " + scene.gui.playerPos.GetComponent<Text>().text);
        string key = "level_" + scene.game.nextLevelName + "_unlocked";
        Console.WriteLine(key + " saved: " + (PlayerPrefs.GetInt(key) == 1 ? "yes" : "no"));
    }

    /// <summary>Prints the countdown messages that appeared and the lap and position texts that changed.</summary>
    static void Show(RaceScene scene)
    {
        foreach (Transform t in scene.gui.canvas.transform)
            if (t.GetComponent<ExpandingMessages>() && messages.Add(t)) Print("Message", t.GetComponent<Text>().text);
        if (Changed("Lap", scene.gui.lap.GetComponent<Text>().text)) Print("Lap", shown["Lap"]);
        if (Changed("Position", scene.gui.pos.GetComponent<Text>().text)) Print("Position", shown["Position"]);
    }

    static bool Changed(string what, string value)
    {
        string old;
        if (value == null || shown.TryGetValue(what, out old) && old == value) return false;
        shown[what] = value;
        return true;
    }

    static void Print(string what, string value)
    {
        Console.WriteLine(string.Format("{0,6:0.00} s  {1,-9}{2}", Time.time, what, value));
    }
}
