// Starts each test as a new run of the program: engine unloaded, statics back to their start
// values, no saved data unless kept, output captured; then builds the scene through the example.
using System.IO;
using System.Reflection;
using Billing;
using CyraTo.Core;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Fresh
    {
        public static StringWriter Out;

        public static void Start(bool _keepSave = false)
        {
            Engine.Reset();
            if (!_keepSave) File.Delete(PlayerPrefs.FilePath);
            typeof(YManager).GetField("mc_this", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(Support).GetField("m_isFinish", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            YSDK.m_isInit = false;
            YSDK.mc_support = null;
            YSupport.m_isAds = true;
            StaticUserData.score = 0;
            BillingStore.s_isPaid = false;
            UnityEngine.Random.InitState(7);
            Out = new StringWriter();
            Engine.Out = Out;
        }

        public static Host Game(bool _keepSave = false)
        {
            Start(_keepSave);
            Host host = Host.Game();
            Engine.Run(1f);
            return host;
        }

        /// <summary>A new run with that many rotations saved, on the play screen, output taken.</summary>
        public static Host Playing(int _rotations = 0)
        {
            Start();
            PlayerPrefs.SetInt("Rotations", _rotations);
            PlayerPrefs.Save();
            Host host = Game(true);
            host.Execute("press Play");
            Take();
            return host;
        }

        /// <summary>Output since the last call.</summary>
        public static string Take()
        {
            string s = Out.ToString();
            Out.GetStringBuilder().Clear();
            return s;
        }
    }
}
