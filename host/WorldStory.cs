using System;
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>What the world's story chain needs beyond the scene's core: the story objects
        /// the chain keeps shown (the scene file holds them active; each step hides the others),
        /// story triggers, signs, Dorzan's and Damien Trevil's fights.</summary>
        static void WorldStory(Transform root)
        {
            foreach (int i in new[] { 4, 5, 8, 9, 10, 12, 13 }) Story(root, i).SetActive(true);
        }

        static GameObject Story(Transform map, int index) => map.Find("StoryObjectChapter1-" + index).gameObject;
    }
}
