using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        static void InGameGreenland()
        {
            Persistent();
            Camera camera = Basics(typeof(CameraScript), typeof(CameraControlScript));
            // The map lies on the ground: the game places things by local x, y, which this
            // rotation lays out on the world's x, z where the player walks.
            Transform map = Obj("Map").transform;
            map.localRotation = Quaternion.Euler(90f, 0f, 0f);
            // The story objects wake before the manager: Dorzan's OnEnable reads the manager's
            // player only when one is there.
            GameObject[] story = StoryObjectsChapter1(map);
            GameObject manager = Obj("InGame-Greenland", null, typeof(InGameManager), typeof(InGameUIScript), typeof(InGameButtonScript));
            Set(manager.GetComponent<InGameManager>(), "storyObjectChapter1", story);
            // The camera follows the player.
            Set(camera.GetComponent<CameraScript>(), "target", Player(Vector3.zero, map).transform);
            WorldUI(manager.GetComponent<InGameUIScript>());
            // The town gates, a little past where InGameManager.SetPlayerLocation puts a player
            // back from the town.
            Gate("NextArea-MainBuilding1", new Vector3(15.05f, -11.8f, 0f), map);
            Gate("NextArea-MainBuilding2", new Vector3(20f, -11.8f, 0f), map);
            WorldCombat(map);
            // The manager's territory zones are the world's own: the story's zones wait for the
            // story, which shows and hides them with their story objects.
            Set(manager.GetComponent<InGameManager>(), "territoryEnemyScript", Engine.LiveObjects()
                .Select(o => o.GetComponent<SpawnEnemyTerritorialScript>())
                .Where(z => z != null && !story.Any(s => z.transform.IsChildOf(s.transform))).ToArray());
            WorldStory(map);
        }

        /// <summary>A gate trigger that PlayerDetectionColliderScript knows by its name.</summary>
        static void Gate(string name, Vector3 position, Transform map)
        {
            GameObject gate = Obj(name, map, typeof(NextAreaScript));
            gate.transform.localPosition = position;
            gate.tag = "NextArea";
            Box(gate, Vector3.one);
        }

        /// <summary>The UI objects InGameUIScript reaches beyond their own component: animated
        /// texts, the sticks with their knobs, the shortcut aims inside their frames, the skill
        /// tree's nodes, the quest marker; and the story's arrow and smoke prefabs.</summary>
        static void WorldUI(InGameUIScript ui)
        {
            Transform canvas = Obj("Canvas", null, typeof(Canvas)).transform;
            GameObject UI(string name, params Type[] components) => Obj(name, canvas, components);
            Set(ui, "txtPrologue", UI("txtPrologue", typeof(Text), typeof(Animator)).GetComponent<Text>());
            Set(ui, "buildUIObj", UI("buildUIObj", typeof(Animator)));
            Set(ui, "buildStatusUIObj", UI("buildStatusUIObj", typeof(Animator)));
            Sticks(ui, canvas);
            // The quest marker on the small map knows when the map's mask covers it.
            GameObject questIcon = UI("questIconMapV1", typeof(QuestIconScript));
            Set(ui, "questIconMapV1", questIcon.transform);
            Set(ui, "questIconMapV1Script", questIcon.GetComponent<QuestIconScript>());
            Set(ui, "bullet", Prefab("Arrow", typeof(BulletScript)));
            Set(ui, "smoke", Prefab("Smoke", typeof(ParticleSystem)));
            Image[] skillTree = new Image[9];
            for (int i = 0; i < skillTree.Length; i++)
                skillTree[i] = UI("imgSkillTree" + i, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Image>();
            Set(ui, "imgSkillTree", skillTree);
        }

        /// <summary>InGameManager.StoryObjectChapter1 (0-13), each with the children the story
        /// coroutines reach by index: actors (a NavMeshAgent and StoryNPCScript with its speech
        /// bubble), waypoints and camera points, enemy spawners, the hero's starting gear.</summary>
        static GameObject[] StoryObjectsChapter1(Transform map)
        {
            GameObject[] story = new GameObject[14];
            for (int i = 0; i < story.Length; i++)
            {
                story[i] = Obj("StoryObjectChapter1-" + i, map);
                // The story shows the others when it needs them; these it only keeps or hides.
                story[i].SetActive(i == 4 || i == 5 || i == 8 || i == 9 || i == 10);
            }
            Transform At(int index, params int[] path)
            {
                Transform t = story[index].transform;
                foreach (int i in path)
                {
                    while (t.childCount <= i) Obj(t.name + "-" + t.childCount, t);
                    t = t.GetChild(i);
                }
                return t;
            }
            void Actor(int index, params int[] path)
            {
                GameObject actor = At(index, path).gameObject;
                actor.AddComponent<NavMeshAgent>();
                actor.AddComponent<StoryNPCScript>();
                Obj("BubbleChat", actor.transform, typeof(NPCUIScript));
            }
            void Points(int index, int child, int count) => At(index, child, count - 1);
            // A story zone of roaming enemies, idle until the story sets IsSpawn; the enemies
            // come at random spots inside its box.
            void Zone(int index)
            {
                GameObject zone = At(index, 0, 1).gameObject;
                // Upright in the world, as the spawner turns each enemy to the zone's own axes.
                zone.transform.rotation = Quaternion.identity;
                Set(zone.AddComponent<SpawnEnemyTerritorialScript>(), "isStory", true);
                Box(zone, new Vector3(4f, 4f, 1f));
            }

            At(0, 0, 2);                                                      // gear left behind: 1 bow, 2 sword
            Zone(2);
            Actor(2, 1, 0);
            Points(2, 2, 3);
            Actor(3, 0, 0);
            Points(3, 1, 5);                                                  // camera tour
            At(3, 2).gameObject.AddComponent<SpawnEnemyScript>();
            At(4, 0);
            Zone(5);
            Actor(5, 1, 0);                                                   // Rondo
            Points(5, 2, 3);
            foreach (int i in new[] { 6, 7 })
            {
                Zone(i);
                Points(i, 1, 2);
            }
            foreach (int i in new[] { 8, 9 })
            {
                Actor(i, 0, 0, 0);                                            // Dorzan
                At(i, 0, 0, 0).gameObject.AddComponent<DorzanScript>();
            }
            Points(8, 1, 3);
            Actor(10, 0, 0);
            At(10, 2).gameObject.AddComponent<SpawnEnemyScript>();
            Points(10, 3, 2);
            Actor(11, 0, 0);                                                  // Rhazien member
            Points(11, 1, 3);
            Actor(12, 1, 0, 0);                                               // Damien Trevil
            At(12, 1, 0, 0).gameObject.AddComponent<DamienTrevilScript>();
            At(12, 1, 0, 0).gameObject.AddComponent<NavMeshObstacle>();
            Actor(12, 1, 1, 0);                                               // Estella
            At(12, 1, 1, 1);                                                  // where her arrow and smoke go
            Points(12, 2, 2);
            for (int i = 0; i < 4; i++) Actor(13, 0, i);                      // Godfrey and his troops
            Points(13, 1, 1);
            At(13, 2, 0).gameObject.AddComponent<Animator>();                 // Godfrey's super slash
            for (int i = 0; i < 5; i++) At(13, 2, 0, i).gameObject.AddComponent<GodfreySlashAttackScript>();
            return story;
        }
    }
}
