using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>The player, as the world and the hub scenes hold it: PlayerScript with its
        /// movement, building and attack scripts, a Rigidbody, a NavMeshAgent, a trigger collider
        /// tagged and named "Player" and the detection collider script. The game sets its local
        /// x, y on the map (parent).</summary>
        static PlayerScript Player(Vector3 position, Transform parent = null)
        {
            GameObject player = Obj("Player", parent, typeof(PlayerScript), typeof(Animator), typeof(NavMeshAgent),
                typeof(PlayerDetectionColliderScript), typeof(CharacterAudioScript));
            player.transform.localPosition = position;
            player.tag = "Player";
            Box(player, new Vector3(1f, 2f, 1f));
            player.GetComponent<NavMeshAgent>().enabled = false;
            player.GetComponent<NavMeshAgent>().speed = 2.5f;
            // Stories make the player an obstacle for a walking actor now and then.
            player.AddComponent<NavMeshObstacle>().enabled = false;
            PlayerScript script = player.GetComponent<PlayerScript>();
            // The scene's tower build spots; the world's combat builder gives them.
            Set(player.GetComponent<PlayerBuildControlScript>(), "towerBuildPlace", new GameObject[0]);
            // CharacterAnimation drives the Animator on the sprite's object.
            Set(script, "characterSpriteRenderer", Obj("CharacterSprite", player.transform, typeof(SpriteRenderer), typeof(Animator)).GetComponent<SpriteRenderer>());
            // Each floating text animates through its own Animator.
            PlayerUserInterface ui = Add<PlayerUserInterface>("PlayerUI", player.transform);
            foreach (string texts in new[] { "damageTakenText", "damagePoisonTakenText", "increaseHealthText", "increaseExperienceText", "increaseGoldText" })
                Set(ui, texts, new[] { Obj(texts, ui.transform, typeof(Text), typeof(Animator)).GetComponent<Text>() });

            GameObject attack = Obj("PlayerAttack", player.transform, typeof(PlayerAttack), typeof(PlayerSwordmanSkillScript), typeof(PlayerArcherSkillScript));
            GameObject sword = Obj("SwordmanAttack", attack.transform, typeof(PlayerSwordmanAttackScript));
            GameObject bow = Obj("ArcherAttack", attack.transform, typeof(PlayerArcherAttackScript));
            Set(attack.GetComponent<PlayerAttack>(), "swordmanAttackObj", sword);
            Set(attack.GetComponent<PlayerAttack>(), "archerAttackObj", bow);
            Set(bow.GetComponent<PlayerArcherAttackScript>(), "pivot", Pivot("ArrowPivot", bow.transform));
            Set(sword.GetComponent<PlayerSwordmanAttackScript>(), "pivot", Pivot("SwordPivot", sword.transform));
            PlayerSwordmanSkillScript swordSkills = attack.GetComponent<PlayerSwordmanSkillScript>();
            foreach (string pivot in new[] { "slashAreaPivot", "stabPivot", "stunPivot", "warCryAreaPivot", "dancingSwordPivot" })
                Set(swordSkills, pivot, Pivot(pivot, attack.transform));
            PlayerArcherSkillScript bowSkills = attack.GetComponent<PlayerArcherSkillScript>();
            foreach (string pivot in new[] { "longshotPivot", "webArrowPivot", "fearBombPivot" })
                Set(bowSkills, pivot, Pivot(pivot, attack.transform));
            return script;
        }

        // An aim pivot: its child 0 is the point a shot leaves from, one unit out on the pivot's
        // local x, along which the game turns the pivot's aim and pushes the shot.
        static Transform Pivot(string name, Transform parent)
        {
            Transform pivot = Obj(name, parent).transform;
            Obj(name + "Point", pivot).transform.localPosition = Vector3.right;
            return pivot;
        }

        /// <summary>The play UI's sticks, as both scenes' UI scripts reach them: the move stick,
        /// the attack stick with its knob, and the five shortcut aims inside their frames.</summary>
        static void Sticks(MonoBehaviour ui, Transform canvas)
        {
            GameObject UI(string name, params Type[] components) => Obj(name, canvas, components);
            // PlayerMovementScript reads a drag as the knob's position less the stick's range, so
            // the stick rests at (range, range) of its canvas.
            Joystick stick = UI("analogJoystick", typeof(Joystick)).GetComponent<Joystick>();
            stick.transform.localPosition = new Vector3(stick.MovementRange, stick.MovementRange, 0f);
            Set(ui, "analogJoystick", stick);
            GameObject rightStick = UI("rightStick", typeof(Joystick), typeof(Image));
            Obj("Knob", rightStick.transform, typeof(Image));
            Set(ui, "rightStick", rightStick);
            Image[] aims = new Image[5], icons = new Image[5];
            GameObject[] sticks = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                Transform frame = UI("AimFrame" + i).transform;
                aims[i] = Obj("imgAimShortcutSkill" + i, frame, typeof(Image)).GetComponent<Image>();
                icons[i] = Obj("imgAimShortcutIcon" + i, frame, typeof(Image)).GetComponent<Image>();
                sticks[i] = Obj("shortcutJoystick" + i, frame, typeof(Joystick));
            }
            Set(ui, "imgAimShortcutSkill", aims);
            Set(ui, "imgAimShortcutIcon", icons);
            Set(ui, "shortcutJoystick", sticks);
        }
    }
}
