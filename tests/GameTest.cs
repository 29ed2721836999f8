using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts the game afresh, as the example does, and reads what it logs
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        GameScript.isGameOver = false;
    }

    protected static void Frame()
    {
        PlayerLoop.Run(Program.frame);
    }

    protected static T Find<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>().Single();
    }
}
