using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>What the world's story chain needs beyond the scene's core: the story objects
        /// shown from the start that the chain only keeps (2: the yard's enemy zone, filled at
        /// 2/1; 12: Damien Trevil's, kept at 28/1 by a game saved in town then), the story
        /// triggers PlayerDetectionColliderScript knows by name, the signs, Dorzan's and Damien
        /// Trevil's fights, and the player that Godfrey's slashes home on.</summary>
        static void WorldStory(Transform map)
        {
            Story(map, 2).SetActive(true);
            Story(map, 12).SetActive(true);

            StoryTrigger("Collider-BasicWeapon", Story(map, 0), new Vector3(-5.264f, 15.491f, 0f));
            StoryTrigger("Collider-Trunk", Story(map, 1), new Vector3(-2.5f, 16f, 0f));    // the trunk a weapon breaks
            StoryTrigger("Collider-Chapter1Scene3", Story(map, 2), new Vector3(0.11f, 16.018f, 0f));
            StoryTrigger("Collider-Flower", Story(map, 6), new Vector3(17.83f, -1.08f, 0f));
            StoryTrigger("Collider-Chapter1Scene11bPart2", Story(map, 7), new Vector3(14f, 2f, 0f));
            StoryTrigger("Collider-Flower", Story(map, 7), new Vector3(20f, 3f, 0f));     // the fire flower, shown with 7
            StoryTrigger("Collider-Chapter1Scene28Part2", Story(map, 12), new Vector3(9.3f, 8.73f, 0f));
            Sign("Sign-Trunk", "Chapter1Scene2Trunk", Story(map, 1).transform, new Vector3(-2.5f, 15f, 0f));
            Sign("Sign-Soldier", "Chapter1Scene7Part1-Soldier", Story(map, 4).transform.GetChild(0), new Vector3(8.84f, -4.13f, 0f));
            string[] signs = { "Greenland->Winterland", "Beware", "PondInteract", "Picnic", "TreeSwing", "ShopInteract", "Waterfall",
                "Well", "Shrine", "Rock", "Garden1", "Garden2", "HouseDoor" };
            for (int i = 0; i < signs.Length; i++) Sign("Sign-" + signs[i], signs[i], map, new Vector3(-30f + 5f * i, -30f, 0f));

            foreach (int i in new[] { 8, 9 }) Dorzan(Story(map, i).transform.GetChild(0).GetChild(0).GetChild(0).gameObject, map);
            Damien(Story(map, 12).transform.GetChild(1).GetChild(0).GetChild(0).gameObject);
            Transform player = map.Find("Player");
            foreach (GodfreySlashAttackScript slash in Story(map, 13).GetComponentsInChildren<GodfreySlashAttackScript>(true))
            {
                Set(slash, "player", player);
                slash.enabled = false;                                        // until Godfrey slashes (30/1)
            }
        }

        static GameObject Story(Transform map, int index) => map.Find("StoryObjectChapter1-" + index).gameObject;

        // A trigger that the player walks into, where the step's quest marker points.
        static void StoryTrigger(string name, GameObject story, Vector3 position)
        {
            GameObject trigger = Obj(name, story.transform);
            trigger.transform.localPosition = position;
            trigger.tag = "Story";
            Box(trigger, new Vector3(1f, 2f, 1f));
        }

        // A sign the player reads (InGameButtonScript.ClickInteractButton) while standing at it.
        static void Sign(string name, string type, Transform parent, Vector3 position)
        {
            GameObject sign = Obj(name, parent, typeof(InteractAreaScript));
            sign.transform.localPosition = position;
            sign.tag = "InteractArea";
            Box(sign, new Vector3(1f, 2f, 1f));
            Set(sign.GetComponent<InteractAreaScript>(), "interactKind", "Sign");
            Set(sign.GetComponent<InteractAreaScript>(), "interactType", type);
        }

        /// <summary>Dorzan: a body the player's weapons hit (tag Dorzan), the ranges of his melee
        /// (EnemyAttackScript) and of his slash (DorzanAttackScript), the pivot the slash leaves
        /// from turned toward the player, the slash prefab, his detection area. Struck, he fights
        /// back.</summary>
        static void Dorzan(GameObject dorzan, Transform map)
        {
            DorzanScript script = dorzan.GetComponent<DorzanScript>();
            Boss(dorzan, "Dorzan", script);
            Set(script, "enemyAttack", Range("MeleeRange", dorzan.transform, 2f).AddComponent<EnemyAttackScript>());
            Set(script, "dorzanAttack", Range("SlashRange", dorzan.transform, 8f).AddComponent<DorzanAttackScript>());
            GameObject aim = Range("SlashAim", dorzan.transform, 8f);
            aim.AddComponent<EnemyAttackRotationScript>();
            Set(script, "bulletPivot", Obj("SlashPivot", aim.transform).transform);
            Set(script, "bulletParent", map);
            GameObject slash = Prefab("DorzanSlash", typeof(DorzanSlashAttackScript), typeof(Rigidbody));
            Box(slash, new Vector3(1.5f, 1.5f, 1.5f));
            Set(script, "bullet", slash);
            Set(script, "bulletForce", 5f);
            EnemyDetectionScript detection = Range("DetectionArea", dorzan.transform, 10f).AddComponent<EnemyDetectionScript>();
            Set(detection, "dorzanScript", script);
            Set(script, "detectionCollider", detection.GetComponent<Collider>());
        }

        /// <summary>Damien Trevil: his body (tag DamienTrevil), the reach of his slash and of his
        /// thrust, the area his death switches off. Struck, he fights back.</summary>
        static void Damien(GameObject damien)
        {
            DamienTrevilScript script = damien.GetComponent<DamienTrevilScript>();
            Boss(damien, "DamienTrevil", script);
            script.enabled = false;                                           // until his fight (29/1)
            Set(script, "damienSlashAttack", Range("SlashRange", damien.transform, 2.5f).AddComponent<EnemyAttackScript>());
            Set(script, "damienThrustAttack", Range("ThrustRange", damien.transform, 3f).AddComponent<EnemyAttackScript>());
            Set(script, "detectionCollider", Range("DetectionArea", damien.transform, 10f).GetComponent<Collider>());
        }

        // What both bosses carry: a Rigidbody that hits push (no drift: the agent moves him), the
        // body collider the player's weapons know by tag, the floating damage texts, an area as
        // wide as the map to roam and fight in.
        static void Boss(GameObject boss, string tag, MonoBehaviour script)
        {
            boss.AddComponent<Rigidbody>().isKinematic = true;
            GameObject body = Obj(tag + "Body", boss.transform, typeof(TerritoryEnemyColliderDetectionScript));
            body.tag = tag;
            Box(body, new Vector3(1f, 2f, 1f));
            Set(body.GetComponent<TerritoryEnemyColliderDetectionScript>(), tag == "Dorzan" ? "dorzan" : "damien", script);
            EnemyUserInterface ui = Add<EnemyUserInterface>("EnemyUI", boss.transform);
            foreach (string texts in new[] { "damageTakenText", "criticalDamageTakenText" })
                Set(ui, texts, new[] { Obj("Boss" + texts, ui.transform, typeof(Text), typeof(Animator)).GetComponent<Text>() });
            Set(script, "uiEnemy", ui);
            foreach (string bound in new[] { "minXPosMove", "minYPosMove" }) Set(script, bound, -50f);
            foreach (string bound in new[] { "maxXPosMove", "maxYPosMove" }) Set(script, bound, 50f);
        }

        // A trigger area around an actor (collider sizes are in world axes: y is height).
        static GameObject Range(string name, Transform parent, float size)
        {
            GameObject range = Obj(name, parent);
            Box(range, new Vector3(size, 2f, size));
            return range;
        }
    }
}
