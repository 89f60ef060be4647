using System;
using UnityEngine;
using UnityEngine.AI;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>The hub's story objects (MainBuildingManager.StoryObjectChapter1 at the indexes
        /// and child paths MainBuildingUIScript reaches), its story triggers and signs, and the
        /// Fire Lord in Nadya Roshe's house.</summary>
        static void HubStory(string scene, Transform root)
        {
            GameObject[] story;
            switch (scene)
            {
                case "MainBuilding1": story = MainBuilding1Story(root); break;
                case "MainBuilding1-AbrahamHouse": story = AbrahamHouseStory(root); break;
                case "MainBuilding1-NadyaRosheHouse": story = new[] { FireLord(root) }; break;
                case "MainBuilding1-Inn": story = new[] { Story("Ambush", root, Npcs(new Vector3(0f, 0f, 3f), "Dorzan"), Points(new Vector3(0f, 0f, 2f))) }; break;
                default: return;
            }
            Set(GameObject.Find(scene).GetComponent<MainBuildingManager>(), "storyObjectChapter1", story);
        }

        // MainBuilding1: the story objects 0-16 (MainBuildingUIScript.4, .9-.25), the two story
        // triggers PlayerDetectionColliderScript names, and the signs ShowSign reads.
        static GameObject[] MainBuilding1Story(Transform root)
        {
            Trigger("Collider-Chapter1Scene11aPart4", new Vector3(3f, 0f, -3f), root);
            Trigger("Collider-Chapter1Scene13bPart2", new Vector3(-3f, 0f, -3f), root);
            return new[]
            {
                Story("Welcome", root, Npcs(new Vector3(0f, 0f, 2f), "Devina", "Larry", "Abraham"),
                    Points(new Vector3(1f, 0f, 1f), new Vector3(-1f, 0f, 1f), new Vector3(-2f, 0f, 0f), new Vector3(0f, 0f, 1.5f))),
                Story("Scene5Walk", root, Points(new Vector3(-3f, 0f, 0f), new Vector3(-5f, 0f, 0f))),
                Story("Soldiers", root),
                Story("ResourceMan", root, Npcs(new Vector3(4f, 0f, 1f), "Man"), Obj("Board", root)),
                Story("PotionMan", root, Obj("Man", root)),
                Story("Rondo", root, Group("Markers", Obj("Marker", root)), Npcs(new Vector3(2f, 0f, -2f), "Rondo", "Flora"),
                    Points(new Vector3(1f, 0f, -2f), new Vector3(2f, 0f, -3f)), Sign("Sign-Flora", "Tiverton-Chapter1Scene13aPart2-Flora", new Vector3(2.5f, 0f, -4f), root)),
                Story("Flora", root, Npcs(new Vector3(2.5f, 0f, -3.5f), "Flora"), Group("Markers", Obj("Marker", root), Obj("MarkerDead", root)),
                    Group("Signs", Sign("Sign-Flora", "Tiverton-Chapter1Scene13bPart2-Flora", new Vector3(2.5f, 0f, -4f), root))),
                Story("Unused", root),
                Story("Dorzan", root, Group("Dorzan", Npc("Dorzan", new Vector3(2f, 0f, 5f), root), Group("Arrow", Obj("Arrow", root))),
                    Points(new Vector3(2f, 0f, 4f), new Vector3(2f, 0f, 6f), new Vector3(2f, 0f, 8f))),
                Story("AbrahamDorzan", root, Npcs(new Vector3(-5f, 0f, -1f), "Abraham"),
                    Group("Signs", Sign("Sign-Abraham", "Tiverton-Chapter1Scene17Part1-Abraham", new Vector3(-5f, 0f, -2f), root))),
                Story("Athlor", root, Npcs(new Vector3(6f, 0f, 5f), "Athlor"), Points(new Vector3(6f, 0f, 4f), new Vector3(6f, 0f, 7f)),
                    Group("Territory", Spawner(new Vector3(6f, 0f, 8f), root)), Group("Smoke", Obj("Smoke", root, typeof(ParticleSystem)))),
                Story("NadyaRoshe", root, Npcs(new Vector3(-6f, 0f, 1f), "NadyaRoshe"),
                    Group("Signs", Sign("Sign-NadyaRoshe", "Tiverton-Chapter1Scene19Part1-NadyaRoshe", new Vector3(-6f, 0f, 0f), root)),
                    Points(new Vector3(-6f, 0f, 2f))),
                Story("Courir", root, Npcs(new Vector3(-10f, 0f, -3f), "Courir"), Points(new Vector3(-11f, 0f, -3f), new Vector3(-14f, 0f, -3f))),
                Story("Larry", root, Npcs(new Vector3(3f, 0f, -4f), "Fernando", "Larry"),
                    Group("Signs", Sign("Sign-Fernando", "Tiverton-Chapter1Scene20Part2-Fernando", new Vector3(3f, 0f, -5f), root)),
                    Points(new Vector3(3f, 0f, -6f)), Group("Territory", Spawner(new Vector3(3f, 0f, -9f), root))),
                Story("Fernando", root, Npcs(new Vector3(4f, 0f, 0f), "Fernando"),
                    Group("Signs", Sign("Sign-Fernando", "Tiverton-Chapter1Scene24Part2-Fernando", new Vector3(4f, 0f, -1f), root))),
                Story("AthlorInn", root, Npcs(new Vector3(6f, 0f, 5f), "Athlor"),
                    Group("Signs", Sign("Sign-Athlor", "Tiverton-Chapter1Scene24Part4-Athlor", new Vector3(6f, 0f, 4f), root))),
                Story("AbrahamZone", root, Npcs(new Vector3(-5f, 0f, -1f), "Abraham"),
                    Group("Signs", Sign("Sign-Abraham", "Tiverton-Chapter1Scene25Part2-Abraham", new Vector3(-5f, 0f, -2f), root))),
            };
        }

        // Abraham's house: 0 Abraham and his spot (5/2, 6/1, 6/2), 1 the soldier (6/1), 2 Abraham
        // with the sign of 12/2 (child 2/0, switched on at 12/1).
        static GameObject[] AbrahamHouseStory(Transform root)
        {
            return new[]
            {
                Story("Abraham", root, Npcs(new Vector3(2f, 0f, 0f), "Abraham"), Points(new Vector3(1f, 0f, 0f))),
                Story("Soldier", root, Npcs(new Vector3(0f, 0f, 1f), "Soldier")),
                Story("AbrahamTalk", root, Npcs(new Vector3(0f, 0f, 1f), "Abraham"), Points(new Vector3(0f, 0f, 0f)),
                    Group("Signs", Sign("Sign-Abraham", "Tiverton-Chapter1Scene12Part2-Abraham", new Vector3(0f, 0f, 0.5f), root))),
            };
        }

        // A story object: its children in the order the coroutines index them.
        static GameObject Story(string name, Transform root, params GameObject[] children)
        {
            GameObject story = Obj("Story-" + name, root);
            foreach (GameObject child in children) child.transform.SetParent(story.transform, true);
            return story;
        }

        static GameObject Group(string name, params GameObject[] children)
        {
            GameObject group = Obj(name);
            foreach (GameObject child in children) child.transform.SetParent(group.transform, true);
            return group;
        }

        // The actors of a story object, side by side from the given spot.
        static GameObject Npcs(Vector3 at, params string[] names)
        {
            GameObject group = Obj("NPC");
            for (int i = 0; i < names.Length; i++) Npc(names[i], at + new Vector3(i, 0f, 0f), group.transform);
            return group;
        }

        // A story NPC: walked by its NavMeshAgent, with its own speech bubble.
        static GameObject Npc(string name, Vector3 at, Transform parent)
        {
            GameObject npc = Obj(name, at, parent, typeof(NavMeshAgent), typeof(StoryNPCScript), typeof(Animator));
            npc.tag = "NPC";
            Obj("NPCUI", npc.transform, typeof(NPCUIScript));
            return npc;
        }

        // Spots the actors walk to.
        static GameObject Points(params Vector3[] at)
        {
            GameObject group = Obj("Points");
            for (int i = 0; i < at.Length; i++) Obj("Point" + i, at[i], group.transform);
            return group;
        }

        static GameObject Sign(string name, string type, Vector3 at, Transform parent)
        {
            GameObject sign = Obj(name, at, parent, typeof(InteractAreaScript));
            sign.tag = "InteractArea";
            Box(sign, new Vector3(1f, 2f, 1f));
            Set(sign.GetComponent<InteractAreaScript>(), "interactKind", "Sign");
            Set(sign.GetComponent<InteractAreaScript>(), "interactType", type);
            return sign;
        }

        static void Trigger(string name, Vector3 at, Transform parent)
        {
            GameObject trigger = Obj(name, at, parent);
            trigger.tag = "Story";
            Box(trigger, new Vector3(1f, 2f, 1f));
        }

        // A story territory: idle until a coroutine sets IsSpawn, then three aggressive enemies.
        static GameObject Spawner(Vector3 at, Transform parent)
        {
            GameObject zone = Obj("SpawnEnemyTerritorial", at, parent, typeof(SpawnEnemyTerritorialScript));
            Box(zone, new Vector3(4f, 4f, 4f));
            Set(zone.GetComponent<SpawnEnemyTerritorialScript>(), "isStory", true);
            Set(zone.GetComponent<SpawnEnemyTerritorialScript>(), "enemyKind", new[] { TerritoryEnemyPrefab() });
            return zone;
        }

        // A territory enemy as SpawnEnemyTerritorialScript instantiates it: a holder whose child 0
        // is the enemy, with its body, detection and attack triggers and its UI.
        static GameObject TerritoryEnemyPrefab()
        {
            GameObject holder = Prefab("TerritoryEnemy");
            GameObject enemy = Obj("Enemy", holder.transform, typeof(TerritoryEnemyScript), typeof(NavMeshAgent), typeof(Rigidbody), typeof(Animator));
            EnemyParts(enemy.transform, enemy.GetComponent<TerritoryEnemyScript>(), "TerritoryEnemy", "enemy", "territoryEnemyScript");
            return holder;
        }

        // The body an attack hits (tagged for SwordScript/ArrowScript), the detection and attack
        // triggers and the enemy's UI; body and detection name the enemy's script, as the
        // prefab's fields do.
        static void EnemyParts(Transform parts, MonoBehaviour enemy, string tag, string bodyField, string detectionField)
        {
            GameObject body = Obj("Body", parts, typeof(TerritoryEnemyColliderDetectionScript));
            body.tag = tag;
            Box(body, new Vector3(1f, 2f, 1f));
            Set(body.GetComponent<TerritoryEnemyColliderDetectionScript>(), bodyField, enemy);
            GameObject detection = Obj("Detection", parts, typeof(EnemyDetectionScript));
            Set(detection.GetComponent<EnemyDetectionScript>(), detectionField, enemy);
            Set(enemy, "detectionCollider", Box(detection, new Vector3(8f, 4f, 8f)));
            Box(Obj("Attack", parts, typeof(EnemyAttackScript)), new Vector3(2.5f, 4f, 2.5f));
            Obj("EnemyUI", parts, typeof(EnemyUserInterface));
        }

        // Nadya Roshe's house, story object 0: child 0/0 is the Fire Lord, switched on at 19/3.
        static GameObject FireLord(Transform root)
        {
            GameObject boss = Obj("FireLord", new Vector3(0f, 0f, 6f), null, typeof(FireLordScript), typeof(NavMeshAgent), typeof(Rigidbody), typeof(Animator));
            FireLordScript script = boss.GetComponent<FireLordScript>();
            GameObject parts = Obj("EnemyComponent", boss.transform);
            EnemyParts(parts.transform, script, "FireLord", "firelord", "firelordScript");
            GameObject traps = Obj("FireTrapArea", parts.transform, typeof(FireTrapFireLordAttackScript));
            Box(traps, new Vector3(12f, 4f, 12f));
            Set(script, "enemyComponentObj", parts);
            Set(script, "isAggresive", true);
            Set(script, "skillDamage", 5);
            script.InitiatePosition(-10f, 10f, -10f, 10f);
            Set(script, "bulletPivot", Obj("BulletPivot", boss.transform).transform);
            Set(script, "bulletParent", root);
            GameObject fireBall = Prefab("FireBall", typeof(FireBallAttack));
            Box(fireBall, new Vector3(0.5f, 0.5f, 0.5f));
            Set(script, "bullet", fireBall);
            GameObject trap = Prefab("FireTrap", typeof(FireTrapScript));
            Box(trap, new Vector3(1.5f, 2f, 1.5f));
            Set(script, "trap", trap);
            boss.SetActive(false);
            return Story("FireLord", root, Group("Boss", boss));
        }
    }
}
