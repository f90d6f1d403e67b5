// Stand-in for the Unity engine, which does not run here: only what script.cs uses, and a
// Player that does the engine's part of creating the script and sending it Start.
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public static class Application
    {
        // The player ends after Start returns, so there is nothing left to stop.
        public static void Quit()
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
    }
}

public static class Player
{
    public static void Main()
    {
        // Unity finds Start by name, whatever its access; its exceptions reach the caller unwrapped.
        typeof(script).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(new script(), BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
