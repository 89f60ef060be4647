using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        // Where the world's fights stand: the territory enemies' areas, the tower spots beside and
        // on the wave's road (a tower stands 0.7 further along z than its spot), the castle and
        // the wave's spawn point with its waypoints.
        static readonly Vector3 TerritoryArea = new Vector3(20f, 0f, 0f);
        static readonly Vector3 PoisonTerritoryArea = new Vector3(20f, 0f, 20f);
        static readonly Vector3[] TowerSpots = { new Vector3(-10f, 0f, 5f), new Vector3(-15f, 0f, -0.7f) };
        static readonly Vector3 CastlePosition = new Vector3(-20f, 0f, 0f);
        static readonly Vector3 WaveStart = new Vector3(0f, 0f, 20f);
        static readonly Vector3[] WavePath = { new Vector3(-10f, 0f, 20f), new Vector3(-10f, 0f, 0f), CastlePosition };

        // The last tower prefabs made (the persistent DatabaseManager's), which the player's
        // build control also rebuilds saved towers from.
        static GameObject[] towerPrefabs;

        /// <summary>The world's tower prefabs (GetCharacterAssetsScript.ListTower), assets of the
        /// persistent DatabaseManager, so kept across scene loads.</summary>
        static GameObject[] TowerPrefabs()
        {
            towerPrefabs = new[] { Tower("Arrow Tower", true), Tower("Spike Tower", false) };
            return towerPrefabs;
        }

        /// <summary>A tower: TowerScript and its UI with the confirm and cancel buttons above it
        /// (tapped from the camera), its health bar and damage texts, the range in which enemies
        /// are shot (TowerEnemyValidationScript), bullets, and for the spike tower the spikes.</summary>
        static GameObject Tower(string name, bool shoots)
        {
            GameObject tower = Prefab(name, typeof(TowerScript), typeof(TowerUIScript), typeof(TowerColliderScript), typeof(TowerStatusButtonScript));
            UnityEngine.Object.DontDestroyOnLoad(tower);
            tower.tag = "Tower";
            Box(tower, new Vector3(1.5f, 3f, 1.5f), false);
            TowerScript script = tower.GetComponent<TowerScript>();
            Set(script, "towerName", name);
            Set(script, "isShot", shoots);
            Set(script, "damage", 8);
            Set(script, "maxHealth", 100);
            GameObject bullet = Prefab("Bullet", typeof(BulletScript), typeof(Rigidbody));
            UnityEngine.Object.DontDestroyOnLoad(bullet);
            bullet.GetComponent<Rigidbody>().isKinematic = true;
            Box(bullet, new Vector3(0.3f, 0.3f, 0.3f));
            Set(script, "bullet", bullet);

            TowerUIScript ui = tower.GetComponent<TowerUIScript>();
            GameObject confirmation = Obj("ConfirmationUI", tower.transform);
            Box(Obj("ConfirmButton", new Vector3(-0.6f, 3f, 0f), confirmation.transform, typeof(TowerConfirmButtonScript)), new Vector3(0.5f, 0.2f, 0.5f));
            Box(Obj("CancelButton", new Vector3(0.6f, 3f, 0f), confirmation.transform, typeof(TowerCancelButtonScript)), new Vector3(0.5f, 0.2f, 0.5f));
            foreach (MonoBehaviour button in confirmation.GetComponentsInChildren<MonoBehaviour>(true)) Set(button, "uiTower", ui);
            GameObject durability = Obj("TowerDurabilityUI", tower.transform);
            Set(ui, "confirmationUI", confirmation);
            Set(ui, "towerDurabilityUI", durability);
            Set(ui, "healthBar", Obj("HealthBar", durability.transform).transform);
            Set(ui, "damageTakenText", DamageTexts("TowerDamageTakenTxt", durability.transform));

            GameObject range = Obj("TowerRange", tower.transform, typeof(TowerEnemyValidationScript));
            Box(range, new Vector3(8f, 0.5f, 8f));
            Set(range.GetComponent<TowerEnemyValidationScript>(), "tower", script);
            if (!shoots)
            {
                GameObject spikes = Obj("Spikes", tower.transform, typeof(TowerSpikeScript));
                Box(spikes, new Vector3(3f, 0.5f, 3f));
                Set(spikes.GetComponent<TowerSpikeScript>(), "tower", script);
            }
            return tower;
        }

        // Damage numbers: Texts whose Animator says whether each is still showing.
        static Text[] DamageTexts(string name, Transform parent)
        {
            Text[] texts = new Text[2];
            for (int i = 0; i < texts.Length; i++)
                texts[i] = Obj(name, parent, typeof(Text), typeof(Animator)).GetComponent<Text>();
            return texts;
        }

        /// <summary>The world's fights: the player's weapons and build control, a territory of
        /// roaming enemies, the tower spots, the castle and the story's wave spawners (children 2
        /// of story objects 3 and 10) with their waypoints and enemy. They stand in world
        /// coordinates, beside the map (root) that holds the player and the story objects.</summary>
        static void WorldCombat(Transform root)
        {
            PlayerScript player = GameObject.Find("Player").GetComponent<PlayerScript>();
            PlayerWeapons(player);

            GameObject enemy = TerritoryEnemy("TerritoryEnemy", false), poisonous = TerritoryEnemy("PoisonTerritoryEnemy", true);
            Territory("TerritorySpawner", TerritoryArea, enemy);
            Territory("PoisonTerritorySpawner", PoisonTerritoryArea, poisonous);

            GameObject[] spots = new GameObject[TowerSpots.Length];
            for (int i = 0; i < spots.Length; i++)
            {
                spots[i] = Obj("TowerPlace" + (i + 1), TowerSpots[i], null, typeof(PlaceableTowerScript), typeof(SpriteRenderer), typeof(Animator));
                spots[i].tag = "PlaceableTower";
                Box(spots[i], new Vector3(1.5f, 0.2f, 1.5f), false);
            }
            PlayerBuildControlScript build = player.GetComponent<PlayerBuildControlScript>();
            Set(build, "ListTowerObj", towerPrefabs);
            Set(build, "towerBuildPlace", spots);

            // The building status panel's costs: one icon (inside its frame) and amount per
            // resource a tower asks for.
            InGameUIScript ui = GameObject.Find("InGame-Greenland").GetComponent<InGameUIScript>();
            Image[] costIcons = new Image[2];
            Text[] costAmounts = new Text[2];
            for (int i = 0; i < costIcons.Length; i++)
            {
                Transform cost = Obj("ResourceCost" + i).transform;
                costIcons[i] = Obj("resourceIcon" + i, cost, typeof(Image)).GetComponent<Image>();
                costAmounts[i] = Obj("resourceAmountTxt" + i, cost, typeof(Text)).GetComponent<Text>();
            }
            Set(ui, "resourceIcon", costIcons);
            Set(ui, "resourceAmountTxt", costAmounts);

            GameObject castle = Obj("Castle", CastlePosition, null, typeof(InGameMainBuildingScript));
            castle.tag = "MainBuilding";
            Box(castle, new Vector3(3f, 3f, 3f));
            Set(castle.GetComponent<InGameMainBuildingScript>(), "indexMainBuilding", 1);

            GameObject[] story = Get<GameObject[]>(GameObject.Find("InGame-Greenland").GetComponent<InGameManager>(), "storyObjectChapter1");
            foreach (int i in new[] { 2, 5, 6, 7 })
                Set(story[i].transform.GetChild(0).GetChild(1).GetComponent<SpawnEnemyTerritorialScript>(), "enemyKind", new[] { enemy });
            Transform[] path = new Transform[WavePath.Length];
            for (int i = 0; i < path.Length; i++) path[i] = Obj("WavePoint" + i, WavePath[i]).transform;
            GameObject waveEnemy = WaveEnemy();
            foreach (int i in new[] { 3, 10 })
            {
                SpawnEnemyScript spawner = story[i].transform.GetChild(2).GetComponent<SpawnEnemyScript>();
                spawner.transform.position = WaveStart;
                Set(spawner, "Enemy", new[] { waveEnemy });
                Set(spawner, "Boss", new[] { waveEnemy });
                Set(spawner, "destinationPoint1", path);
                Set(spawner, "maxEnemy", 5);
            }
        }

        /// <summary>What the player fights with: the sword and the skill colliders on their aim
        /// pivots (the player lies on the map, so a pivot's turn about z aims over the ground),
        /// the arrow and the skill projectiles.</summary>
        static void PlayerWeapons(PlayerScript player)
        {
            PlayerSwordmanAttackScript sword = player.GetComponentInChildren<PlayerSwordmanAttackScript>();
            Set(sword, "sword", Weapon("Sword", Get<Transform>(sword, "pivot"), typeof(SwordScript)));

            PlayerSwordmanSkillScript skills = player.GetComponentInChildren<PlayerSwordmanSkillScript>();
            Set(skills, "slashAreaSwordCollider", Weapon("SlashArea", Get<Transform>(skills, "slashAreaPivot"), typeof(SlashHitScript), 3f));
            Set(skills, "stabSwordCollider", Weapon("Stab", Get<Transform>(skills, "stabPivot"), typeof(StabHitScript)));
            Set(skills, "stunSwordCollider", Weapon("Stun", Get<Transform>(skills, "stunPivot"), typeof(StunHitScript)));
            Set(skills, "warCrySwordCollider", Weapon("WarCryArea", Get<Transform>(skills, "warCryAreaPivot"), typeof(WarCryHitScript), 4f));
            Collider[] blades = new Collider[3];
            for (int i = 0; i < blades.Length; i++)
            {
                blades[i] = Weapon("DancingSword" + i, Get<Transform>(skills, "dancingSwordPivot"), typeof(DancingSwordScript));
                Set(blades[i].GetComponent<DancingSwordScript>(), "dancingSwordColliderIndex", i);
            }
            Set(skills, "dancingSwordCollider", blades);

            Set(player.GetComponentInChildren<PlayerArcherAttackScript>(), "arrow", Projectile("Arrow", typeof(ArrowScript)));
            PlayerArcherSkillScript bowSkills = player.GetComponentInChildren<PlayerArcherSkillScript>();
            Set(bowSkills, "longshotArrow", Projectile("LongshotArrow", typeof(LongshotArrowScript)));
            Set(bowSkills, "webArrow", Projectile("WebArrow", typeof(WebArrowScript)));
            GameObject bomb = Projectile("FearBomb", typeof(FearBombScript));
            bomb.GetComponent<BoxCollider>().size = new Vector3(4f, 2f, 4f);
            Set(bomb.GetComponent<FearBombScript>(), "fearBombAnim", bomb.AddComponent<Animator>());
            Set(bowSkills, "fearBomb", bomb);
        }

        // A trigger reaching out one unit along its pivot's aim; an area skill is a wider one.
        static Collider Weapon(string name, Transform pivot, Type script, float size = 1.5f)
        {
            GameObject weapon = Obj(name, pivot, script);
            weapon.transform.localPosition = new Vector3(size / 2f + 0.25f, 0f, 0f);
            return Box(weapon, new Vector3(size, size, size));
        }

        // A shot: a trigger moved by its Rigidbody.
        static GameObject Projectile(string name, Type script)
        {
            GameObject shot = Prefab(name, script, typeof(Rigidbody));
            Box(shot, new Vector3(0.5f, 0.5f, 0.5f));
            return shot;
        }

        /// <summary>A wave enemy: EnemyScript with its agent and body collider (tag Enemy, with
        /// EnemyColliderDetectionScript, which meets the castle), the detection trigger that finds
        /// towers and the player, the attack trigger, health bar and damage texts.</summary>
        static GameObject WaveEnemy()
        {
            GameObject enemy = Prefab("WaveEnemy", typeof(EnemyScript), typeof(NavMeshAgent), typeof(Rigidbody), typeof(Animator),
                typeof(EnemyColliderDetectionScript));
            enemy.tag = "Enemy";
            enemy.GetComponent<Rigidbody>().isKinematic = true;
            enemy.GetComponent<NavMeshAgent>().speed = 2f;
            Box(enemy, new Vector3(1.5f, 2f, 1.5f), false);
            EnemyScript script = enemy.GetComponent<EnemyScript>();
            Set(script, "damage", 50);
            Set(script, "defense", 20);
            Set(script, "gold", 10);
            Set(script, "isTargetTower", true);
            Set(script, "resourceList", new string[0]);
            Set(script, "resourceAmount", new int[0]);
            Set(script, "enemyAnim", enemy.GetComponent<Animator>());
            Set(script, "healthBar", Obj("HealthBar", enemy.transform).transform);

            GameObject detection = Obj("Detection", enemy.transform, typeof(EnemyDetectionScript));
            Set(script, "detectionCollider", Box(detection, new Vector3(6f, 2f, 6f)));
            Set(detection.GetComponent<EnemyDetectionScript>(), "enemyScript", script);
            Box(Obj("Attack", enemy.transform, typeof(EnemyAttackScript)), new Vector3(2f, 2f, 2f));
            EnemyUI(enemy.transform);
            return enemy;
        }

        static void EnemyUI(Transform enemy)
        {
            GameObject ui = Obj("EnemyUI", enemy, typeof(EnemyUserInterface));
            Set(ui.GetComponent<EnemyUserInterface>(), "damageTakenText", DamageTexts("DamageTakenTxt", ui.transform));
            Set(ui.GetComponent<EnemyUserInterface>(), "criticalDamageTakenText", DamageTexts("CriticalDamageTakenTxt", ui.transform));
        }

        // A free territory: a spawner whose BoxCollider's x, y sizes are its area's x, z sizes.
        static void Territory(string name, Vector3 position, GameObject enemy)
        {
            GameObject territory = Obj(name, position, null, typeof(SpawnEnemyTerritorialScript));
            Box(territory, new Vector3(6f, 6f, 0.2f)).enabled = false;
            Set(territory.GetComponent<SpawnEnemyTerritorialScript>(), "enemyKind", new[] { enemy });
        }

        /// <summary>A territory enemy: an empty parent (the spawner's list entry) whose child 0
        /// carries TerritoryEnemyScript, its agent, body collider (tag TerritoryEnemy), the
        /// detection and attack triggers, its health bar and damage texts. A poisonous one's
        /// melee attack poisons.</summary>
        static GameObject TerritoryEnemy(string name, bool poisonous)
        {
            GameObject prefab = Prefab(name);
            GameObject enemy = Obj(poisonous ? "PoisonEnemy" : "Enemy", prefab.transform, typeof(TerritoryEnemyScript), typeof(NavMeshAgent), typeof(Rigidbody),
                typeof(Animator), typeof(TerritoryEnemyColliderDetectionScript));
            enemy.tag = "TerritoryEnemy";
            enemy.GetComponent<Rigidbody>().isKinematic = true;
            Box(enemy, new Vector3(1.5f, 2f, 1.5f), false);
            TerritoryEnemyScript script = enemy.GetComponent<TerritoryEnemyScript>();
            Set(script, "defense", 20);
            if (poisonous)
            {
                Set(script, "enemyName", "EnemyMeleeType2");
                FieldInfo ailment = typeof(TerritoryEnemyScript).GetField("enemyAttackStatusAilmentType", BindingFlags.Instance | BindingFlags.NonPublic);
                ailment.SetValue(script, Enum.Parse(ailment.FieldType, "Poison"));
            }
            Set(script, "enemyAnim", enemy.GetComponent<Animator>());
            Set(script, "healthBar", Obj("HealthBar", enemy.transform).transform);

            GameObject detection = Obj("Detection", enemy.transform, typeof(EnemyDetectionScript));
            Set(script, "detectionCollider", Box(detection, new Vector3(6f, 2f, 6f)));
            Set(detection.GetComponent<EnemyDetectionScript>(), "territoryEnemyScript", script);
            Box(Obj("Attack", enemy.transform, typeof(EnemyAttackScript)), new Vector3(2f, 2f, 2f));

            EnemyUI(enemy.transform);
            return prefab;
        }
    }
}
