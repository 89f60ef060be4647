using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using static Host.Build;

namespace Host
{
    static partial class Scenes
    {
        /// <summary>The hub scenes (town, its houses, the second town and its shop district):
        /// the manager named after the scene with its UI and button scripts, the player, the
        /// town's NPCs, and the triggers PlayerDetectionColliderScript knows by tag and name.
        /// Each exit stands a little past the spot where MainBuildingManager.SetPlayerLocation
        /// puts a player coming in through it.</summary>
        static void MainBuilding(string name)
        {
            Persistent();
            Basics(typeof(CameraScript), typeof(CameraControlScript));
            GameObject manager = Obj(name, null, typeof(MainBuildingManager), typeof(MainBuildingUIScript), typeof(MainBuildingButtonScript));
            // The map lies on the ground, as in the world: the game's local x, y are the
            // world's x, z.
            Transform map = Obj("Map").transform;
            map.localRotation = Quaternion.Euler(90f, 0f, 0f);
            Player(Vector3.zero, map);
            HubUI(manager.GetComponent<MainBuildingUIScript>());
            Set(manager.GetComponent<MainBuildingManager>(), "ambientSounds", new[] { Ambient("AmbientSound0"), Ambient("AmbientSound1") });
            switch (name)
            {
                case "MainBuilding1":
                    Area("NextArea-InGame", 0f, -12.5f, map).AddComponent<NextAreaScript>();
                    Area("NextArea-SaveGate", 0f, 13f, map).AddComponent<NextAreaScript>();
                    Area("NextArea-MainBuilding1Inn", 9.71f, 2.5f, map);
                    Area("NextArea-MainBuilding1NadyaRosheHouse", -11.2f, -2.2f, map);
                    Area("NextArea-MainBuilding1AbrahamHouse", -11f, -6.98f, map);
                    Area("NextArea-ItemShop", 6.76f, -2.74f, map);
                    Area("NextArea-ResourceShop", 4.6f, 1.1f, map);
                    Area("NextArea-WeaponShop", -4f, 4f, map);
                    Area("NextArea-ArmorShop", 4f, 4f, map);
                    Sign("Sign-Fountain", "Tiverton-Fountain", 0f, 6f, map);
                    Sign("Sign-Barrel", "Tiverton-Barrel", -6f, 0f, map);
                    Npc("Villager", 2f, -8f, map);
                    break;
                case "MainBuilding1-Inn":
                    Area("NextArea-MainBuilding1", 0f, -3f, map);
                    Area("NextArea-RestArea", 0f, 2f, map);
                    Sign("Sign-ClockInn", "Tiverton-ClockInn", 3f, 2f, map);
                    break;
                case "MainBuilding1-NadyaRosheHouse":
                    Area("NextArea-MainBuilding1", 0.04f, -7.5f, map);
                    Area("NextArea-SecondFloor", 4.7f, -5.1f, map);
                    Area("NextArea-FirstFloor", 4.7f, 7.12f, map);
                    break;
                case "MainBuilding1-AbrahamHouse":
                    Area("NextArea-MainBuilding1", 5.6f, 0.31f, map);
                    break;
                case "MainBuilding2":
                    Area("NextArea-InGame", -0.391f, -7.6f, map).AddComponent<NextAreaScript>();
                    Area("NextArea-ShopMainBuilding2", 10.9f, -3.061f, map);
                    Sign("Sign-Direction", "WinterSonata-Direction", -3f, -3f, map);
                    break;
                case "ShopMainBuilding2":
                    Area("NextArea-MainBuilding2", 7.9f, -0.12f, map);
                    Area("NextArea-WeaponShop", 0f, 3f, map);
                    Area("NextArea-ArmorShop", 3f, 3f, map);
                    Sign("Sign-Crates", "WinterSonataShopDistrict-Crates", -3f, 0f, map);
                    break;
            }
            HubStory(name, map);
        }

        /// <summary>A trigger tagged NextArea at local x, y on the map.</summary>
        static GameObject Area(string name, float x, float y, Transform map)
        {
            GameObject area = Obj(name, map);
            area.transform.localPosition = new Vector3(x, y, 0f);
            area.tag = "NextArea";
            Box(area, Vector3.one);
            return area;
        }

        /// <summary>A sign's trigger: InteractArea, a name holding "Sign", kind "Sign".</summary>
        static void Sign(string name, string type, float x, float y, Transform map)
        {
            GameObject sign = Area(name, x, y, map);
            sign.tag = "InteractArea";
            InteractAreaScript interact = sign.AddComponent<InteractAreaScript>();
            Set(interact, "interactKind", "Sign");
            Set(interact, "interactType", type);
        }

        static void Npc(string name, float x, float y, Transform map)
        {
            GameObject npc = Obj(name, map, typeof(NPCScript), typeof(AudioSource));
            npc.transform.localPosition = new Vector3(x, y, 0f);
            npc.tag = "NPC";
            Set(npc.GetComponent<NPCScript>(), "audioSrcFootstep", npc.GetComponent<AudioSource>());
        }

        static AudioSource Ambient(string name) => Obj(name, null, typeof(SoundAnimScript)).GetComponent<AudioSource>();

        /// <summary>The UI objects MainBuildingUIScript reaches beyond their own component: the
        /// sticks with their knobs, the shortcut aims inside their frames, the shop items in
        /// their list, the help pages' text, the icons in their frames.</summary>
        static void HubUI(MainBuildingUIScript ui)
        {
            Transform canvas = Obj("Canvas", null, typeof(Canvas)).transform;
            GameObject UI(string name, params Type[] components) => Obj(name, canvas, components);
            Set(ui, "thisCanvas", canvas.GetComponent<Canvas>());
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

            // The skill tree's buttons; the shop's four item lists in one scroll content.
            Image[] skills = new Image[9];
            for (int i = 0; i < skills.Length; i++)
                skills[i] = UI("imgSkillTree" + i, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Image>();
            Set(ui, "imgSkillTree", skills);
            Transform items = UI("ShopItems").transform;
            GameObject[] lists = new GameObject[4];
            for (int i = 0; i < lists.Length; i++) lists[i] = Obj("itemsList" + i, items);
            Set(ui, "itemsList", lists);
            // The resource shop's price labels hold the unit prices of wood, stone and metal.
            Text[] prices = new Text[3];
            for (int i = 0; i < prices.Length; i++)
            {
                prices[i] = UI("txtResourceShopPriceValue" + i, typeof(Text)).GetComponent<Text>();
                prices[i].text = (10 + 5 * i).ToString();
            }
            Set(ui, "txtResourceShopPriceValue", prices);
            Set(ui, "shopCharacterName", new[] { "Blacksmith", "Apothecary", "Armorer", "Merchant" });
            Set(ui, "saveGameNPCName", "Guard");
            Set(ui, "innGameNPCName", "Innkeeper");
            // The pause screen's icon panels in their frames; each help page's text at child
            // 1, 0; the quest marker on both maps (the big map's label at child 1, 0).
            Animator[] panels = new Animator[4];
            for (int i = 0; i < panels.Length; i++)
                panels[i] = Obj("iconInformationAnim" + i, UI("IconFrame" + i).transform, typeof(Animator)).GetComponent<Animator>();
            Set(ui, "iconInformationAnim", panels);
            GameObject[] pages = new GameObject[4];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = UI("helpContentDetail" + i);
                Obj("Title", pages[i].transform);
                Obj("Content", Obj("Scroll", pages[i].transform).transform);
            }
            Set(ui, "helpContentDetail", pages);
            Set(ui, "questIconMapV1", UI("questIconMapV1", typeof(QuestIconScript)).transform);
            Transform questV2 = UI("questIconMapV2").transform;
            Obj("Icon", questV2);
            Obj("QuestInfo", Obj("Label", questV2).transform, typeof(Animator), typeof(IconInformationScript));
            Set(ui, "questIconMapV2", questV2);
            // A tower's line in the player status, copied per tower.
            GameObject tower = Prefab("TowerUIPlayerStatus", typeof(TowerPlayerStatusUserInterfaceScript));
            Set(ui, "TowerUIPlayerStatus", tower);
        }
    }
}
