using System;
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>The world's tower prefabs (GetCharacterAssetsScript.ListTower).</summary>
        static GameObject[] TowerPrefabs()
        {
            return new GameObject[] { Prefab("Arrow Tower"), Prefab("Spike Tower") };
        }

        static void WorldCombat(Transform root) { }
    }
}
