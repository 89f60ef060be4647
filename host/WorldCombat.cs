using System;
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        static void WorldCombat(Transform root) { }
    }
}
