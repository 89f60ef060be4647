using System;
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>The hub's story objects (MainBuildingManager.StoryObjectChapter1 at the indexes
        /// and child paths MainBuildingUIScript reaches), its story triggers and signs, and the
        /// Fire Lord in Nadya Roshe's house.</summary>
        static void HubStory(string scene, Transform root) { }
    }
}
