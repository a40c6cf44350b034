using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host, as the start command does, with PlayerPrefs in memory.
public abstract class HostTest : System.IDisposable
{
    protected readonly StringWriter Log = new StringWriter();

    protected HostTest()
    {
        Host.Out = Log;
        Host.Start(null, 1);
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    // What the `screen` command prints now.
    protected string Screen()
    {
        int from = Log.ToString().Length;
        Host.Run("screen");
        return Log.ToString().Substring(from);
    }

    protected static T Get<T>(string name) where T : Component
    {
        return Host.Find(name).GetComponent<T>();
    }

    protected void NoErrors()
    {
        Assert.DoesNotContain("Exception", Log.ToString());
    }

    public void Dispose()
    {
        Engine.Reset();
        Host.Out = System.Console.Out;
    }
}
