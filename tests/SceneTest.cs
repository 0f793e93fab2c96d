using System;
using UnityEngine;
using Xunit;

// The engine stand-in is static, as Unity is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine, builds its scene as Unity loads one, then steps frames.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
    }

    /// <summary>A new scene object holding the given components, under the parent when one is given.</summary>
    protected static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        if (parent) g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>A new scene object holding one component, which it returns.</summary>
    protected static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>Steps frames of 0.02 s until the given time has passed.</summary>
    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Host.Step(0.02f);
    }
}
