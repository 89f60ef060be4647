using System;
using UnityEngine;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        static void MainBuilding(string name)
        {
            Persistent();
            Basics(typeof(CameraScript), typeof(CameraControlScript));
            Obj(name, null, typeof(MainBuildingManager), typeof(MainBuildingUIScript), typeof(MainBuildingButtonScript));
        }
    }
}
