using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts a scene and drives it as a player would (the engine is static, so tests run one at a time).</summary>
    public static class TestUtil
    {
        public static void Start(string scene, int seed = 1)
        {
            Host.Reset();
            Random.seed = seed;
            Scenes.Register();
            Application.LoadLevel(scene);
            Frames(3);
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Host.Frame();
        }

        /// <summary>Clicks the button or toggle with this caption (or drawn by the object of this name).</summary>
        public static void Click(string caption)
        {
            Host.Click(caption);
            Host.Frame();
            Assert.True(Host.last_click_done, "no such button: " + caption);
            Frames(3);
        }

        public static void Key(KeyCode key)
        {
            Input.Press(key);
            Frames(3);
        }

        public static void Type(string owner, string text)
        {
            Host.Type(owner, text);
            Frames(3);
        }

        public static void Wait(float seconds) => Host.Run(seconds);

        /// <summary>Whether the last frame drew an item whose text contains text.</summary>
        public static bool Drawn(string text)
        {
            foreach (Host.Drawn d in Host.drawn)
                if (d.text != null && d.text.Contains(text)) return true;
            return false;
        }
    }
}
