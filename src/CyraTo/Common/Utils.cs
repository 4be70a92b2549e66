/*
 * Fully qualified Java class names kept as constants, among them Unity's Android player class, for
 * code that addresses Java-side classes by name.
 */
namespace CyraTo.Common {

    internal class Utils {

        public const string unityPlayer = "com.unity3d.player.UnityPlayer";
        public const string dradetecPluginClassName = "com.yovoads.yovoplugin.DradetecSDK";
        public const string IAdUnitOnMethod = "com.yovoads.yovoplugin.IAdNotifier";
        public const string Support = "com.yovostudio.support.Support";
        public const string IPopups = "com.yovostudio.support.IPopups";
    }

}
