using System;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and ends with no exception thrown in a script.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        EngineHost.Reset();
        EngineHost.echo = false;
    }

    public virtual void Dispose()
    {
        Assert.Empty(EngineHost.exceptions);
    }

    /// <summary>An object named name under parent (or at the root).</summary>
    protected static GameObject Make(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    protected static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>The objects along path, made where missing, below root.</summary>
    protected static GameObject Path(GameObject root, string path) { return MainMenuScene.Under(root, path); }

    protected static T Path<T>(GameObject root, string path) where T : Component { return MainMenuScene.Under<T>(root, path); }
}

/// <summary>Counts the activation messages it gets.</summary>
public class Probe : MonoBehaviour
{
    public int enables;
    public int disables;

    void OnEnable() { enables++; }
    void OnDisable() { disables++; }
}
