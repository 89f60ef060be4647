using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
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
            MainBuildingManager manager = GameObject.Find(scene).GetComponent<MainBuildingManager>();
            StoryUI(manager.GetComponent<MainBuildingUIScript>());
            Sword(root.GetComponentInChildren<PlayerScript>());
            GameObject[] story;
            switch (scene)
            {
                case "MainBuilding1": story = MainBuilding1Story(root); break;
                case "MainBuilding1-AbrahamHouse": story = AbrahamHouseStory(root); break;
                case "MainBuilding1-NadyaRosheHouse": story = new[] { FireLord(root) }; break;
                case "MainBuilding1-Inn": story = new[] { Story("Ambush", root, Npcs(root, "Dorzan", At(-2f, 0.5f)), Points(root, At(-1.2f, 0.5f))) }; break;
                default: return;
            }
            Set(manager, "storyObjectChapter1", story);
        }

        // The UI the story steps reach beyond a component: the chapter title's animation.
        static void StoryUI(MainBuildingUIScript ui)
        {
            Set(ui, "txtPrologue", Obj("txtPrologue", null, typeof(Text), typeof(Animator)).GetComponent<Text>());
        }

        // The player's sword for the story fights (territory enemies, the Fire Lord): a trigger
        // with SwordScript on the swing's pivot, off until a swing turns it on.
        static void Sword(PlayerScript player)
        {
            PlayerSwordmanAttackScript swordman = player.GetComponentInChildren<PlayerSwordmanAttackScript>();
            GameObject sword = Obj("Sword", Get<Transform>(swordman, "pivot"), typeof(SwordScript));
            Set(swordman, "sword", Box(sword, new Vector3(3f, 3f, 3f)));
            sword.GetComponent<Collider>().enabled = false;
        }

        // MainBuilding1: the story objects 0-16 (MainBuildingUIScript's story pieces) near the quest
        // markers of their scenes, the two story triggers PlayerDetectionColliderScript names, and
        // the signs ShowSign reads. Places are the map's local x, y.
        static GameObject[] MainBuilding1Story(Transform map)
        {
            Trigger("Collider-Chapter1Scene11aPart4", At(1f, -1f), map);
            return new[]
            {
                Story("Welcome", map, Npcs(map, "Devina", At(0f, -1f), "Larry", At(1f, -1f), "Abraham", At(2f, -1f)),
                    Points(map, At(0.5f, -0.5f), At(-1f, -0.5f), At(-2f, -1.2f), At(1f, -0.5f))),
                Story("Scene5Walk", map, Points(map, At(-3f, -1.4f), At(-5.5f, -1.4f))),
                Story("Soldiers", map),
                Story("ResourceMan", map, Npcs(map, "Man", At(4.6f, 1.6f)), Obj("Board", map)),
                Story("PotionMan", map, Obj("Man", map)),
                Story("Rondo", map, Group("Markers", Obj("Marker", map)), Npcs(map, "Rondo", At(2.05f, -1.85f), "Flora", At(3f, -2.5f)),
                    Points(map, At(1.3f, -1.85f), At(2.4f, -3.2f)), Hidden(Sign("Sign-Flora", "Tiverton-Chapter1Scene13aPart2-Flora", At(2.4f, -4f), map))),
                Story("Flora", map, Npcs(map, "Flora", At(2.57f, -3.75f)), Group("Markers", Obj("Marker", map), Obj("MarkerDead", map)),
                    Group("Signs", Hidden(Group("RondoDead", Sign("Sign-Flora", "Tiverton-Chapter1Scene13bPart2-Flora", At(2.4f, -4f), map),
                        Trigger("Collider-Chapter1Scene13bPart2", At(1f, -5.5f), map))))),
                Story("Unused", map),
                Story("Dorzan", map, Group("Dorzan", Npc("Dorzan", At(2.16f, 5.24f), map), Group("Arrow", Obj("Arrow", map))),
                    Points(map, At(2.16f, 4.5f), At(2.16f, 6.5f), At(2.16f, 8f))),
                Story("AbrahamDorzan", map, Npcs(map, "Abraham", At(-5.84f, -0.5f)),
                    Group("Signs", Sign("Sign-Abraham", "Tiverton-Chapter1Scene17Part1-Abraham", At(-5.84f, -1.44f), map))),
                Story("Athlor", map, Npcs(map, "Athlor", At(6.59f, 5.54f)), Points(map, At(5.8f, 5.54f), At(6.59f, 7f)),
                    Group("Territory", Spawner(At(6.59f, 8.5f), map)), Group("Smoke", Obj("Smoke", map, typeof(ParticleSystem)))),
                Story("NadyaRoshe", map, Npcs(map, "NadyaRoshe", At(-6.2f, 2.6f)),
                    Group("Signs", Sign("Sign-NadyaRoshe", "Tiverton-Chapter1Scene19Part1-NadyaRoshe", At(-6.2f, 1.8f), map)),
                    Points(map, At(-6.69f, 0.63f))),
                Story("Courir", map, Npcs(map, "Courir", At(-10.4f, -3.6f)), Points(map, At(-11f, -3.6f), At(-14f, -3.6f))),
                Story("Larry", map, Npcs(map, "Fernando", At(4.26f, 0.5f), "Larry", At(2.78f, -3.86f)),
                    Group("Signs", Sign("Sign-Fernando", "Tiverton-Chapter1Scene20Part2-Fernando", At(4.26f, -0.02f), map)),
                    Points(map, At(3.3f, -3f)), Group("Territory", Spawner(At(2.78f, -5f), map))),
                Story("Fernando", map, Npcs(map, "Fernando", At(4.37f, 0.5f)),
                    Group("Signs", Sign("Sign-Fernando", "Tiverton-Chapter1Scene24Part2-Fernando", At(4.37f, -0.07f), map))),
                Story("AthlorInn", map, Npcs(map, "Athlor", At(6.41f, 6f)),
                    Group("Signs", Sign("Sign-Athlor", "Tiverton-Chapter1Scene24Part4-Athlor", At(6.41f, 5.37f), map))),
                Story("AbrahamZone", map, Npcs(map, "Abraham", At(-5.34f, -0.9f)),
                    Group("Signs", Sign("Sign-Abraham", "Tiverton-Chapter1Scene25Part2-Abraham", At(-5.34f, -1.49f), map))),
            };
        }

        // Abraham's house: 0 Abraham and his spot (5/2, 6/1, 6/2), 1 the soldier (6/1), 2 Abraham
        // with the sign of 12/2 (child 2/0, switched on at 12/1).
        static GameObject[] AbrahamHouseStory(Transform map)
        {
            return new[]
            {
                Story("Abraham", map, Npcs(map, "Abraham", At(0f, 1f)), Points(map, At(1f, 0.42f)),
                    Group("Signs", Hidden(Sign("Sign-Abraham", "Tiverton-AbrahamChapter1Scene6", At(0f, 0.42f), map)))),
                Story("Soldier", map, Npcs(map, "Soldier", At(4f, 1f)), Points(map, At(2f, 0.42f), At(4f, 0.42f))),
                Story("AbrahamTalk", map, Npcs(map, "Abraham", At(0f, 1f)), Points(map, At(1f, 0.42f)),
                    Group("Signs", Hidden(Sign("Sign-Abraham", "Tiverton-Chapter1Scene12Part2-Abraham", At(0f, 0.42f), map)))),
            };
        }

        static Vector3 At(float x, float y) => new Vector3(x, y, 0f);

        static GameObject Place(GameObject go, Vector3 at, Transform map)
        {
            go.transform.SetParent(map, false);
            go.transform.localPosition = at;
            return go;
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

        // The actors of a story object: name, place, name, place...
        static GameObject Npcs(Transform map, params object[] actors)
        {
            GameObject group = Obj("NPC");
            for (int i = 0; i < actors.Length; i += 2) Npc((string)actors[i], (Vector3)actors[i + 1], map).transform.SetParent(group.transform, true);
            return group;
        }

        // A story NPC: walked by its NavMeshAgent, with its own speech bubble.
        static GameObject Npc(string name, Vector3 at, Transform map)
        {
            GameObject npc = Place(Obj(name, null, typeof(NavMeshAgent), typeof(StoryNPCScript), typeof(Animator)), at, map);
            npc.tag = "NPC";
            Obj("NPCUI", npc.transform, typeof(NPCUIScript));
            return npc;
        }

        // Spots the actors walk to.
        static GameObject Points(Transform map, params Vector3[] at)
        {
            GameObject group = Obj("Points");
            for (int i = 0; i < at.Length; i++) Place(Obj("Point" + i), at[i], map).transform.SetParent(group.transform, true);
            return group;
        }

        static GameObject Sign(string name, string type, Vector3 at, Transform parent)
        {
            GameObject sign = Place(Obj(name, null, typeof(InteractAreaScript)), at, parent);
            sign.tag = "InteractArea";
            Box(sign, new Vector3(1f, 2f, 1f));
            Set(sign.GetComponent<InteractAreaScript>(), "interactKind", "Sign");
            Set(sign.GetComponent<InteractAreaScript>(), "interactType", type);
            return sign;
        }

        static GameObject Trigger(string name, Vector3 at, Transform parent)
        {
            GameObject trigger = Place(Obj(name), at, parent);
            trigger.tag = "Story";
            Box(trigger, new Vector3(1f, 2f, 1f));
            return trigger;
        }

        // An object the scene keeps off until a story step shows it.
        static GameObject Hidden(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        // A story territory: idle until a coroutine sets IsSpawn, then three aggressive enemies.
        static GameObject Spawner(Vector3 at, Transform parent)
        {
            GameObject zone = Place(Obj("SpawnEnemyTerritorial", null, typeof(SpawnEnemyTerritorialScript)), at, parent);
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
            EnemyUserInterface ui = Obj("EnemyUI", parts, typeof(EnemyUserInterface)).GetComponent<EnemyUserInterface>();
            Set(ui, "damageTakenText", Labels("DamageTaken", ui.transform));
            Set(ui, "criticalDamageTakenText", Labels("CriticalDamageTaken", ui.transform));
        }

        // An enemy's floating numbers: texts whose Animator shows them.
        static Text[] Labels(string name, Transform parent)
        {
            Text[] labels = new Text[3];
            for (int i = 0; i < labels.Length; i++) labels[i] = Obj(name + i, parent, typeof(Text), typeof(Animator)).GetComponent<Text>();
            return labels;
        }

        // Nadya Roshe's house, story object 0: child 0/0 is the Fire Lord, switched on at 19/3.
        static GameObject FireLord(Transform root)
        {
            GameObject boss = Place(Obj("FireLord", null, typeof(FireLordScript), typeof(NavMeshAgent), typeof(Rigidbody), typeof(Animator)), At(0f, 8.5f), root);
            FireLordScript script = boss.GetComponent<FireLordScript>();
            GameObject parts = Obj("EnemyComponent", boss.transform);
            EnemyParts(parts.transform, script, "FireLord", "firelord", "firelordScript");
            GameObject traps = Obj("FireTrapArea", parts.transform, typeof(FireTrapFireLordAttackScript));
            Box(traps, new Vector3(12f, 4f, 12f));
            Set(script, "enemyComponentObj", parts);
            Set(script, "isAggresive", true);
            Set(script, "skillDamage", 5);
            script.InitiatePosition(-20f, 20f, -20f, 20f);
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
