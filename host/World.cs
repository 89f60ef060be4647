using System;
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        static void InGameGreenland()
        {
            Persistent();
            Basics(typeof(CameraScript), typeof(CameraControlScript));
            Obj("InGame-Greenland", null, typeof(InGameManager), typeof(InGameUIScript), typeof(InGameButtonScript));
            Player(Vector3.zero);
            WorldCombat(null);
        }
    }
}
