// Stand-in for the Java class com.unity3d.player.UnityPlayer of Unity's Android player: it holds the
// running activity that the plugins are handed.
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = new object();
    }
}
