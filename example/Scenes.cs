/*
 * Registers each scene in Names with Application once. Each scene's build runs Data.Persistent
 * first, then the builder at the same index.
 */
using System;
using UnityEngine;

namespace Example
{
    /// <summary>The scene list, in the game's build order (Application.loadedLevel indices).</summary>
    public static class Scenes
    {
        public static readonly string[] Names = { "Global", "Loading", "Castle", "Fight", "Home", "ArmorMan", "Doctor", "Goodsman", "Forest", "Forest2", "Street", "Test", "Simple" };
        static bool registered;

        public static void Register()
        {
            // Later calls return at once, so no scene is added twice.
            if (registered) return;
            registered = true;
            // builders[i] builds Names[i], so both arrays must keep the same order.
            Action[] builders = { SceneGlobal.Global, SceneGlobal.Loading, SceneFight.Castle, SceneFight.Fight,
                SceneTown.Home, SceneTown.ArmorMan, SceneTown.Doctor, SceneTown.Goodsman,
                SceneTown.Forest, SceneTown.Forest2, SceneTown.Street, SceneTown.Test, SceneFight.Simple };
            for (int i = 0; i < Names.Length; i++)
            {
                // Copied to a local so each lambda keeps its own builder, not the shared loop
                // index.
                Action build = builders[i];
                Application.AddScene(Names[i], () => { Data.Persistent(); build(); });
            }
        }
    }
}
