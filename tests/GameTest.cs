using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// One player loop and one console for the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does: its scenes, "Intro" first, the output kept.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Scenes.Register();
        PlayerLoop.Launch("Intro");
    }

    protected static void Send(string target, string method, object value = null)
    {
        GameObject.Find(target).SendMessage(method, value);
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        PlayerLoop.Run(0.1f);
    }

    protected static void Press(KeyCode key)
    {
        PlayerLoop.Hold(key);
        PlayerLoop.Frame();
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static string Calls { get { return string.Join(" ", AndroidJavaObject.Calls); } }

    protected static playSceneController Controller { get { return Camera.main.GetComponent<playSceneController>(); } }

    protected static Transform Child(Transform parent, string name)
    {
        return parent.Cast<Transform>().First(t => t.name == name);
    }

    // The player takes the tray piece and lets it go at (x, y) from the table's centre.
    protected static DragDrop Drag(string piece, float x, float y, bool drop = true)
    {
        DragDrop dragDrop = Child(Controller.scrollContent, piece).GetComponent<DragDrop>();
        PointerEventData pointer = new PointerEventData { position = Controller.table.position + new Vector3(x, y, 0) };
        dragDrop.OnBeginDrag(pointer);
        dragDrop.OnDrag(pointer);
        if (drop) dragDrop.OnEndDrag(pointer);
        return dragDrop;
    }
}
