/*
 * Handles the town building's shop, save, inn, mode, sign, minimap and help actions, mostly by
 * starting a coroutine for each UI step. Player state is read and written through
 * MainBuildingManager.manager.Player.CharacterInfo. Buying follows a fixed order: ChooseWeapon or
 * ChooseArmor passes an item to ShowItemReview, and BuyWeapon or BuyArmor then charges tempPrice
 * and equips chosenItemName, so a choice must come first. Resource buying likewise uses the amount
 * that ChangeResourceShopSlider stored in tempResourceAmount. Saving writes to tempSlot only in
 * OverwriteSaveGame, after the slot and confirmation coroutines have run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public partial class MainBuildingUIScript : MonoBehaviour
{
    /// <summary>
    /// Maps a weapon class and a 1-based list position to a name, description and price for
    /// ShowItemReview. Prices rise by 500 from 500 at position 1 to 5000 at position 10, then 6000
    /// at position 11. For example, ("Swordman", 3) reviews the Claymore at 1500. Any other class
    /// string, or a position outside 1 to 11, shows nothing.
    /// </summary>
    public void ChooseWeapon(string _type, int _listNumber)
    {
        if(_type == "Swordman")
        {
            switch (_listNumber)
            {
                case 1:
                    ShowItemReview("Iron Sword", _type, "The Iron Sword is a one-handed weapon. It is among the most common and weakest of all weapons available.", 500);
                    break;
                case 2:
                    ShowItemReview("Long Sword", _type, "A balanced, widely-used standard straight sword. Inflicts reliable standard damage, as well as high thrust damage.", 1000);
                    break;
                case 3:
                    ShowItemReview("Claymore", _type, "A standar military swords across Forthwind.", 1500);
                    break;
                case 4:
                    ShowItemReview("Broad Sword", _type, "A double-edged sword used generally in military, especially by heavy cavalry.", 2000);
                    break;
                case 5:
                    ShowItemReview("Rapier", _type, "A thin, light, sharp-pointed sword used for thrusting.", 2500);
                    break;
                case 6:
                    ShowItemReview("Katana", _type, "A curved, slender, single-edged blade with a circular or squared guard and long grip to accommodate two hands.", 3000);
                    break;
                case 7:
                    ShowItemReview("Kris", _type, "An asymmetrical dagger with distinctive blade-patterning achieved through alternating laminations of iron and nickelous iron.", 3500);
                    break;
                case 8:
                    ShowItemReview("Crusader Sword", _type, "A flat sword blade with wo narrow fullers running down the blade. The fullers make the blade stronger and lighter for the knight to carry and an effective weapon against heavy monster.", 4000);
                    break;
                case 9:
                    ShowItemReview("Adamantite Scimitar", _type, "The last wielder of this sword bears the sins of his previous lives, robbing him or her of all hope.", 4500);
                    break;
                case 10:
                    ShowItemReview("Endbringer", _type, "This sword brings end to all those who kill in the name of truth and justice.", 5000);
                    break;
                case 11:
                    ShowItemReview("Excalibur", _type, "The most powerful sword in the universe. Only a chosen hero who can wield this sword.", 6000);
                    break;
            }
        }
        else if (_type == "Archer")
        {
            // Archer bows use the same position-to-price ladder as swords, so position 11 is
            // always the 6000 item.
            switch (_listNumber)
            {
                case 1:
                    ShowItemReview("Training Bow", _type, "A beginner ranged weapon, used commonly by novice adventurers.", 500);
                    break;
                case 2:
                    ShowItemReview("Ashwood", _type, "Ashwood have more priecing damage and longer than Training Bow.", 1000);
                    break;
                case 3:
                    ShowItemReview("Hunting Bow", _type, "Hunting Bow commonly used by civilian to hunt small creature across Forthwind.", 1500);
                    break;
                case 4:
                    ShowItemReview("Long Bow", _type, "Long bow roughly have equal to the height of the user, allowing the archer a fairly long draw.", 2000);
                    break;
                case 5:
                    ShowItemReview("Azure Bow", _type, "A bow adorned with deep-blue decoration. Thin stone plates help strengthen its wooden frame.", 2500);
                    break;
                case 6:
                    ShowItemReview("WindStalker", _type, "Arrows shot by this bow fly at extremely high speeds. The vacuum created by their flight increases their damage.", 3000);
                    break;
                case 7:
                    ShowItemReview("Valkyrie", _type, "Bear a name of the slayer on the battlefield, this bow have bless of the God itself.", 3500);
                    break;
                case 8:
                    ShowItemReview("Skyfire Bow", _type, "The bow of a legendary firelord. Burn everything in its sight.", 4000);
                    break;
                case 9:
                    ShowItemReview("Sagittarius", _type, "An enormous bow that fires meteor-like arrows.", 4500);
                    break;
                case 10:
                    ShowItemReview("NovaPiercer", _type, "The bow of a mythical hero. It is constructed entirely of metal and requires great strength to pull back.", 5000);
                    break;
                case 11:
                    ShowItemReview("Night Stripe", _type, "Once used as the main weapon of the dark lord. Give unbelievable nightmare for those who see it. Need extraordinary courage to hold it.", 6000);
                    break;
            }
        }
    }

    /// <summary>
    /// Charges tempPrice, the price of the item last passed to review. Gold equal to the price is
    /// enough: 500 gold buys a 500 item and leaves 0. The weapon name is simply overwritten, so the
    /// previous weapon is replaced and no gold is returned for it.
    /// </summary>
    void BuyWeapon()
    {
        if (MainBuildingManager.manager.Player.CharacterInfo.Gold >= tempPrice)
        {
            MainBuildingManager.manager.Player.CharacterInfo.Weapon = chosenItemName;
            MainBuildingManager.manager.Player.CharacterInfo.Gold -= tempPrice;
            // Gold has already been deducted here; the coroutine receives the price that was
            // charged.
            StartCoroutine(IeDoneBuyItems(tempPrice));
        }
        else
        {
            // On this path neither the weapon nor the gold changes.
            StartCoroutine(IeNotEnoughMoney());
        }
    }

    /// <summary>
    /// Only starts the cancel coroutine; chosenItemName and tempPrice are not cleared here, so they
    /// hold the last choice until a new one is made.
    /// </summary>
    void CancelBuyWeapon()
    {
        StartCoroutine(IeCancelBuyItem());
    }

    /// <summary>
    /// Only list position 1, the health potion, is handled; any other value does nothing. The stock
    /// check comes before the gold check, so a player at the cap sees the "full" message even
    /// without enough gold. The cap works out to 9: the count must be below 9 to buy, and each
    /// purchase adds 1. For example, 8 potions and 250 gold become 9 potions and 50 gold.
    /// </summary>
    public void BuyPotion(int _listNumber)
    {
        switch (_listNumber)
        {
            case 1:
                if(MainBuildingManager.manager.Player.CharacterInfo.PotionHealth < 9)
                {
                    if(MainBuildingManager.manager.Player.CharacterInfo.Gold >= 200)
                    {
                        MainBuildingManager.manager.Player.CharacterInfo.PotionHealth += 1;
                        MainBuildingManager.manager.Player.CharacterInfo.Gold -= 200;
                        // Runs after the increment, so the animation receives the new count (9 in
                        // the example above), not the old one.
                        StartCoroutine(IeRobeSackAnim(0, MainBuildingManager.manager.Player.CharacterInfo.PotionHealth));
                        StartCoroutine(IeBuyPotion(200));
                        // Refreshes the potion display only after both the count and the gold have
                        // changed.
                        SetPotionUI();
                    }
                    else
                    {
                        StartCoroutine(IeNotEnoughMoney());
                    }
                }
                else
                {
                    StartCoroutine(IePotionFull("Health Potion"));
                }
                break;
        }
    }

    /// <summary>
    /// Unlike ChooseWeapon, the class string does not affect which armor is picked; it is only
    /// passed through to ShowItemReview. The price ladder matches the weapon lists: 500 per step up
    /// to 5000, then 6000 at position 11.
    /// </summary>
    public void ChooseArmor(string _type, int _listNumber)
    {
        switch (_listNumber)
        {
            case 1:
                ShowItemReview("Protective Vest", _type, "A very basic armor.", 500);
                break;
            case 2:
                ShowItemReview("Leather Armor", _type, "This set of armor has a hood with a squared, v-shaped opening leaving the eyes, nose and mouth exposed. Attached to the forehead area two small crossed swords as an ornament piece.", 1000);
                break;
            case 3:
                ShowItemReview("Brigandine", _type, "It is a cloth garment, generally canvas or leather, lined with small oblong steel plates riveted to the fabric.", 1500);
                break;
            case 4:
                ShowItemReview("Cuirass", _type, "A piece of armor consisting of breasplate and backplate fastened together.", 2000);
                break;
            case 5:
                ShowItemReview("Chainmail", _type, "Armor made of small metal rings linked together.", 2500);
                break;
            case 6:
                ShowItemReview("Scale Armor", _type, "Armor consisting of small overlapping plates of metal, leather, or horn.", 3000);
                break;
            case 7:
                ShowItemReview("Plate Mail", _type, "Personal body armor made from iron and steel plates, culminating in the iconic of armor entirely encasing the wearer.", 3500);
                break;
            case 8:
                ShowItemReview("Defender's Armor", _type, "Suit to be worn only by Knights who received a divine revelation.", 4000);
                break;
            case 9:
                ShowItemReview("Orichalcum Chestplate", _type, "An exotic heavy chest armor.", 4500);
                break;
            case 10:
                ShowItemReview("Retribution", _type, "An armor from punishment inflicted on someone as vengeance for a wrong or criminal act.", 5000);
                break;
            case 11:
                ShowItemReview("Victor's Protector", _type, "The armor from previous king that bring an end to the long lasting war.", 6000);
                break;
        }
    }

    /// <summary>
    /// Works the same way as BuyWeapon but writes the armor name. Gold must be at least tempPrice,
    /// and the old armor is replaced with no refund.
    /// </summary>
    void BuyArmor()
    {
        if (MainBuildingManager.manager.Player.CharacterInfo.Gold >= tempPrice)
        {
            MainBuildingManager.manager.Player.CharacterInfo.Armor = chosenItemName;
            MainBuildingManager.manager.Player.CharacterInfo.Gold -= tempPrice;
            StartCoroutine(IeDoneBuyItems(tempPrice));
        }
        else
        {
            StartCoroutine(IeNotEnoughMoney());
        }
    }

    /// <summary>
    /// Uses the same cancel coroutine as the weapon shop and leaves the chosen item fields
    /// unchanged.
    /// </summary>
    void CancelBuyArmor()
    {
        StartCoroutine(IeCancelBuyItem());
    }

    /// <summary>
    /// Index 0 is wood, 1 is stone and 2 is metal. Each uses the amount from tempResourceAmount and
    /// the unit price from tempResourcePrice at the same index. A purchase needs two things: the
    /// current stock plus the amount must stay within the maximum, and the amount must be positive.
    /// Failing either one shows the "full" message, so an amount of 0 is reported as full. The cost
    /// is unit price times amount, so 10 wood at a unit price of 4 would need 40 gold.
    /// </summary>
    public void BuyResource(int _listNumber)
    {
        switch (_listNumber)
        {
            case 0:
                // Allows stock to land exactly on the maximum: 90 wood plus 10 with a max of 100
                // passes.
                if (MainBuildingManager.manager.Player.CharacterInfo.Wood + tempResourceAmount[0] <= MainBuildingManager.manager.Player.CharacterInfo.MaxWood && tempResourceAmount[0] > 0)
                {
                    if (MainBuildingManager.manager.Player.CharacterInfo.Gold >= tempResourcePrice[0] * tempResourceAmount[0])
                    {
                        MainBuildingManager.manager.Player.CharacterInfo.Wood += tempResourceAmount[0];
                        MainBuildingManager.manager.Player.CharacterInfo.Gold -= tempResourcePrice[0] * tempResourceAmount[0];
                        // Runs after the stock is added, so the animation gets the new total.
                        StartCoroutine(IeResourceShopRobeSackAnim(0, MainBuildingManager.manager.Player.CharacterInfo.Wood));
                        StartCoroutine(IeBuyResource(0));
                    }
                    else
                    {
                        StartCoroutine(IeNotEnoughMoney());
                    }
                }
                else
                {
                    StartCoroutine(IeResourceFull("Wood"));
                }
                break;
            case 1:
                // Stone follows the same capacity, positive-amount and cost rules as wood, using
                // index 1.
                if (MainBuildingManager.manager.Player.CharacterInfo.Stone + tempResourceAmount[1] <= MainBuildingManager.manager.Player.CharacterInfo.MaxStone && tempResourceAmount[1] > 0)
                {
                    if (MainBuildingManager.manager.Player.CharacterInfo.Gold >= tempResourcePrice[1] * tempResourceAmount[1])
                    {
                        MainBuildingManager.manager.Player.CharacterInfo.Stone += tempResourceAmount[1];
                        MainBuildingManager.manager.Player.CharacterInfo.Gold -= tempResourcePrice[1] * tempResourceAmount[1];
                        StartCoroutine(IeResourceShopRobeSackAnim(1, MainBuildingManager.manager.Player.CharacterInfo.Stone));
                        StartCoroutine(IeBuyResource(1));
                    }
                    else
                    {
                        StartCoroutine(IeNotEnoughMoney());
                    }
                }
                else
                {
                    StartCoroutine(IeResourceFull("Stone"));
                }
                break;
            case 2:
                // Metal follows the same rules using index 2.
                if (MainBuildingManager.manager.Player.CharacterInfo.Metal + tempResourceAmount[2] <= MainBuildingManager.manager.Player.CharacterInfo.MaxMetal && tempResourceAmount[2] > 0)
                {
                    if (MainBuildingManager.manager.Player.CharacterInfo.Gold >= tempResourcePrice[2] * tempResourceAmount[2])
                    {
                        MainBuildingManager.manager.Player.CharacterInfo.Metal += tempResourceAmount[2];
                        MainBuildingManager.manager.Player.CharacterInfo.Gold -= tempResourcePrice[2] * tempResourceAmount[2];
                        StartCoroutine(IeResourceShopRobeSackAnim(2, MainBuildingManager.manager.Player.CharacterInfo.Metal));
                        StartCoroutine(IeBuyResource(2));
                        SetPotionUI();
                    }
                    else
                    {
                        StartCoroutine(IeNotEnoughMoney());
                    }
                }
                else
                {
                    StartCoroutine(IeResourceFull("Metal"));
                }
                break;
        }
    }

    /// <summary>
    /// Turns the resource slider's position into a purchase amount for that resource. The value is
    /// cast to int, so it is truncated. Steps 1 to 5 map to 1, 5, 10, 50 and 100. Step 6 means
    /// "Max": the room left before the cap. For example, 40 wood with a max of 100 gives 60. Any
    /// other value leaves the stored amount as it was, and the labels show that amount.
    /// </summary>
    public void ChangeResourceShopSlider(int _listNumber)
    {
        bool _isMax = false;
        switch ((int)sliderResourceShop[_listNumber].value)
        {
            case 1:
                tempResourceAmount[_listNumber] = 1;
                break;
            case 2:
                tempResourceAmount[_listNumber] = 5;
                break;
            case 3:
                tempResourceAmount[_listNumber] = 10;
                break;
            case 4:
                tempResourceAmount[_listNumber] = 50;
                break;
            case 5:
                tempResourceAmount[_listNumber] = 100;
                break;
            case 6:
                // Marks the label to show "Max" instead of the number. The amount is worked out
                // only at this moment; BuyResource uses the stored number and does not recompute
                // it.
                _isMax = true;
                switch (_listNumber)
                {
                    case 0:
                        tempResourceAmount[_listNumber] = MainBuildingManager.manager.Player.CharacterInfo.MaxWood - MainBuildingManager.manager.Player.CharacterInfo.Wood;
                        break;
                    case 1:
                        tempResourceAmount[_listNumber] = MainBuildingManager.manager.Player.CharacterInfo.MaxStone - MainBuildingManager.manager.Player.CharacterInfo.Stone;
                        break;
                    case 2:
                        tempResourceAmount[_listNumber] = MainBuildingManager.manager.Player.CharacterInfo.MaxMetal - MainBuildingManager.manager.Player.CharacterInfo.Metal;
                        break;
                }
                break;
        }
        if (_isMax)
        {
            txtResourceShopSliderValue[_listNumber].text = "Max";
        }
        else
        {
            txtResourceShopSliderValue[_listNumber].text = tempResourceAmount[_listNumber].ToString();
        }
        // The price label uses the same product of amount and unit price that BuyResource charges.
        // With "Max" at 60 wood, it shows 60 times the wood unit price.
        txtResourceShopPriceValue[_listNumber].text = (tempResourceAmount[_listNumber] * tempResourcePrice[_listNumber]).ToString();
    }

    /// <summary>
    /// Passes the player position and the castle gate animator on to the opening coroutine.
    /// </summary>
    public void OpenSaveGame(Vector3 _pos, Animator _castleGate)
    {
        StartCoroutine(IeOpenSaveGame(_pos, _castleGate));
    }

    public void CloseSaveGame()
    {
        StartCoroutine(IeCloseSaveGame());
    }

    public void ShowSlotSaveGame()
    {
        StartCoroutine(IeShowSlotSaveGame());
    }

    public void HideSlotSaveGame()
    {
        StartCoroutine(IeHideSlotSaveGame());
    }

    /// <summary>
    /// The chosen slot goes only to the confirmation coroutine; this method stores nothing itself.
    /// </summary>
    public void ChooseSlotSaveGame(int _slot)
    {
        StartCoroutine(IeShowConfirmationSave(_slot));
    }

    /// <summary>
    /// Confirming and CancelSaveGame start the same hide coroutine, so this method writes no save.
    /// Saving happens only in OverwriteSaveGame.
    /// </summary>
    public void ConfirmSaveGame()
    {
        StartCoroutine(IeHideConfirmationSave());
    }

    /// <summary>
    /// Saves to tempSlot, which must already hold the slot chosen earlier. The save is requested
    /// before the result coroutine starts.
    /// </summary>
    public void OverwriteSaveGame()
    {
        MainBuildingManager.manager.SaveGame(tempSlot);
        StartCoroutine(IeShowResultSave());
    }

    public void CancelSaveGame()
    {
        StartCoroutine(IeHideConfirmationSave());
    }

    /// <summary>
    /// Passes the player position on to the inn's opening coroutine.
    /// </summary>
    public void OpenInnGame(Vector3 _pos)
    {
        StartCoroutine(IeOpenInnGame(_pos));
    }

    public void CloseInnGame()
    {
        StartCoroutine(IeCloseInnGame());
    }

    public void RestInInnGame()
    {
        StartCoroutine(IeRestInInnGame());
    }

    /// <summary>
    /// Toggles between "Play-Normal" and "Play-Attack". For any other menu status, _status stays
    /// empty and the coroutine receives an empty string. The button sound plays in every case,
    /// before the check.
    /// </summary>
    public void ChangeMode()
    {
        AudioScript.audio.PlayBtnSound();
        string _status = string.Empty; ;
        if (MainBuildingManager.manager.MenuStatus == "Play-Normal")
        {
            _status = "Play-Attack";
        }
        else if (MainBuildingManager.manager.MenuStatus == "Play-Attack")
        {
            _status = "Play-Normal";
        }
        StartCoroutine(IeChangeMode(_status));
    }

    /// <summary>
    /// Sets a given mode directly, with no toggle and no button sound.
    /// </summary>
    public void ChangeMode(string _mode)
    {
        StartCoroutine(IeChangeMode(_mode));
    }

    void RefreshMode()
    {
        StartCoroutine(IeRefreshMode());
    }


    /// <summary>
    /// Reapplies the current menu status as the mode, with no toggle.
    /// </summary>
    void SetModeDependOnStatus()
    {
        StartCoroutine(IeChangeMode(MainBuildingManager.manager.MenuStatus));
    }

    /// <summary>
    /// The interact button is shown and hidden only through the "IsInteract" animator flag, so the
    /// Animator's transitions decide what is seen.
    /// </summary>
    public void ShowInteractButton()
    {
        shortcutAnim.SetBool("IsInteract", true);
    }

    public void HideInteractButton()
    {
        shortcutAnim.SetBool("IsInteract", false);
    }

    public void ShowExitMenu()
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeShowExitMenu());
    }

    public void HideExitMenu()
    {
        AudioScript.audio.PlayBtnSound();
        StartCoroutine(IeHideExitMenu());
    }

    /// <summary>
    /// Acts only while the menu status is "ExitMenu"; otherwise it plays no sound and does nothing.
    /// </summary>
    public void BackToMainMenu()
    {
        if (MainBuildingManager.manager.MenuStatus == "ExitMenu")
        {
            AudioScript.audio.PlayBtnSound();
            StartCoroutine(IeBackToMainMenu());
        }
    }

    /// <summary>
    /// Reacts to an interacted object by matching its key string with Contains, checking the
    /// branches in order so the first match wins. Descriptive keys open a dialog. In every shown
    /// call, the first argument is false exactly when no speaker name is given. Story keys set
    /// Chapter, Scene and StoryPart and then pass only the chapter and scene to
    /// StoryUIRepresentativeScene. Unmatched keys do nothing, though an open minimap is still
    /// closed.
    /// </summary>
    public void ShowSign(string _type)
    {
        // The minimap is closed before any dialog or story scene starts.
        if(isShowMinimap)
        {
            CloseMinimap();
        }
        if (_type.Contains("Tiverton-Fountain"))
        {
            StartCoroutine(ShowDialogUI(false, null, "Such a wonderful fountain."));
        }
        else if (_type.Contains("Tiverton-AbrahamChapter1Scene6"))
        {
            StartCoroutine(ShowDialogUI(true, "Abraham", "Go to the outside of town."));
        }
        else if (_type.Contains("Tiverton-Chapter1Scene7Part2"))
        {
            StartCoroutine(ShowDialogUI(true, "Man", "Soldier told me that you need to buy 10 Woods and 30 Stone.\nAfter that, come to me."));
        }
        else if (_type.Contains("Tiverton-Chapter1Scene7Part3"))
        {
            StartCoroutine(ShowDialogUI(true, "Man", "Go buy some potion."));
        }
        else if (_type.Contains("Tiverton-Chapter1Scene11bPart3-Flora"))
        {
            // Sets all three story fields before the call, so StoryUIRepresentativeScene and any
            // code it runs see the new StoryPart.
            MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
            MainBuildingManager.manager.Player.CharacterInfo.Scene = 11;
            MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 9;
            StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter, MainBuildingManager.manager.Player.CharacterInfo.Scene);
        }
        else if (_type.Contains("Tiverton-Chapter1Scene12Part2-Abraham"))
        {
            MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
            MainBuildingManager.manager.Player.CharacterInfo.Scene = 12;
            MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 2;
            StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter, MainBuildingManager.manager.Player.CharacterInfo.Scene);
        }
        else if (_type.Contains("Tiverton-Chapter1Scene13aPart2-Flora"))
        {
            // The 13a and 13b keys set the same values (1, 13, 3), so both variants lead to the
            // same story point.
            MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
            MainBuildingManager.manager.Player.CharacterInfo.Scene = 13;
            MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 3;
            StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter, MainBuildingManager.manager.Player.CharacterInfo.Scene);
        }
        else if (_type.Contains("Tiverton-Chapter1Scene13bPart2-Flora"))
        {
            MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
            MainBuildingManager.manager.Player.CharacterInfo.Scene = 13;
            MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 3;
            StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter, MainBuildingManager.manager.Player.CharacterInfo.Scene);
        }
        else if(_type.Contains("Tiverton-Chapter1Scene17Part1-Abraham"))
        {
            MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
            MainBuildingManager.manager.Player.CharacterInfo.Scene = 17;
            MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 2;
            StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter, MainBuildingManager.manager.Player.CharacterInfo.Scene);
        }
        else if (_type.Contains("Tiverton-Chapter1Scene19Part1-NadyaRoshe"))
        {
            // Hides the first child of the second child of this story object before the scene
            // advances. The branches that follow do the same for their own StoryObjectChapter1
            // indexes 13, 14, 15 and 16.
            MainBuildingManager.manager.StoryObjectChapter1[11].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
            MainBuildingManager.manager.Player.CharacterInfo.Scene = 19;
            MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 2;
            StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter, MainBuildingManager.manager.Player.CharacterInfo.Scene);
        }
        else if (_type.Contains("Tiverton-Chapter1Scene20Part2-Fernando"))
        {
            MainBuildingManager.manager.StoryObjectChapter1[13].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
            MainBuildingManager.manager.Player.CharacterInfo.Scene = 20;
            MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 3;
            StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter, MainBuildingManager.manager.Player.CharacterInfo.Scene);
        }
        else if (_type.Contains("Tiverton-Chapter1Scene24Part2-Fernando"))
        {
            MainBuildingManager.manager.StoryObjectChapter1[14].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
            MainBuildingManager.manager.Player.CharacterInfo.Scene = 24;
            MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 2;
            StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter, MainBuildingManager.manager.Player.CharacterInfo.Scene);
        }
        else if (_type.Contains("Tiverton-Chapter1Scene24Part4-Athlor"))
        {
            // Shares scene 24 with the Fernando branch above but moves to part 4 instead of part
            // 2.
            MainBuildingManager.manager.StoryObjectChapter1[15].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
            MainBuildingManager.manager.Player.CharacterInfo.Scene = 24;
            MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 4;
            StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter, MainBuildingManager.manager.Player.CharacterInfo.Scene);
        }
        else if (_type.Contains("Tiverton-Chapter1Scene25Part2-Abraham"))
        {
            MainBuildingManager.manager.StoryObjectChapter1[16].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            MainBuildingManager.manager.Player.CharacterInfo.Chapter = 1;
            MainBuildingManager.manager.Player.CharacterInfo.Scene = 25;
            MainBuildingManager.manager.Player.CharacterInfo.StoryPart = 2;
            StoryUIRepresentativeScene(MainBuildingManager.manager.Player.CharacterInfo.Chapter, MainBuildingManager.manager.Player.CharacterInfo.Scene);
        }
        else if (_type.Contains("Tiverton-SmallFountain"))
        {
            StartCoroutine(ShowDialogUI(false, null, "A small fountain. The stone in the center has a calligraphy written on it."));
        }
        else if (_type.Contains("Tiverton-Barrel"))
        {
            StartCoroutine(ShowDialogUI(false, null, "These barrels looks empty. It must have been abandoned for a while. Even the color looks deteriorated."));
        }
        else if (_type.Contains("Tiverton-JarInn"))
        {
            StartCoroutine(ShowDialogUI(false, null, "These jars belongs to the Inn. I'd better leave them alone."));
        }
        else if (_type.Contains("Tiverton-CouchInn"))
        {
            StartCoroutine(ShowDialogUI(false, null, "These couches looks very comfortable."));
        }
        else if (_type.Contains("Tiverton-BottleInn"))
        {
            StartCoroutine(ShowDialogUI(false, null, "A broken bottle of wine on the floor."));
        }
        else if (_type.Contains("Tiverton-ClockInn"))
        {
            StartCoroutine(ShowDialogUI(false, null, "A beautiful clock. Just by looking at it, I know it is expensive."));
        }
        else if (_type.Contains("WinterSonata-Direction"))
        {
            // The dialog text uses \n line breaks to list the directions on separate lines.
            StartCoroutine(ShowDialogUI(false, null, "It say:\nUp - Castle\nRight - Shop District\nDown - Winterland"));
        }
        else if (_type.Contains("WinterSonataShopDistrict-Crates"))
        {
            StartCoroutine(ShowDialogUI(false, null, "There so much stock in here."));
        }
    }

    /// <summary>
    /// Works as a two-tap control while the dialog is active. The first tap during typing only sets
    /// the skip flag, and a tap after the text is done hides the dialog. Taps do nothing while the
    /// dialog object is inactive.
    /// </summary>
    public void ClickSignUI()
    {
        if (dialogUIObj.activeInHierarchy)
        {
            if (!isDoneDialogText)
            {
                isSkipDialogText = true;
            }
            else
            {
                StartCoroutine(HideDialogUI());
            }
        }
    }

    /// <summary>
    /// The first step matches ClickSignUI, but once the text is done it does not hide the dialog;
    /// it only clears isDoneDialogText.
    /// </summary>
    public void ClickStoryUI()
    {
        if (dialogUIObj.activeInHierarchy)
        {
            if (!isDoneDialogText)
            {
                isSkipDialogText = true;
            }
            else
            {
                isDoneDialogText = false;
            }
        }
    }

    /// <summary>
    /// Updates both minimap versions every call, but only while the minimap is shown and the game
    /// is not paused. Map V1 moves the map content opposite to the player, keeping the player
    /// centered. Map V2 instead moves the player icon itself. Both icons are rotated toward the
    /// joystick drag direction.
    /// </summary>
    void SetPlayerIconPositionInMinimap()
    {
        if (isShowMinimap && MainBuildingManager.manager.MenuStatus != "Pause")
        {
            //normal map
            Vector3 _temPos = minimapPos.localPosition;
            Vector3 _playerPos = MainBuildingManager.manager.Player.transform.localPosition;
            // Moves the map in the opposite direction to the player: a player at (12, -5) places
            // the map at (-12, 5). The map's z value is kept.
            _temPos.x = -_playerPos.x;
            _temPos.y = -_playerPos.y;
            minimapPos.localPosition = _temPos;

            Vector3 _tempAng = playerIconPosMinimap.localEulerAngles;
            Vector3 _dir = analogJoystick.M_DragPos - analogJoystick.M_StartPos;
            // Atan2 gives the drag angle, and adding 90 degrees sets the icon's facing. A drag
            // straight right (1,0) gives 90, and straight up (0,1) gives 180. With no drag, the
            // vector is (0,0), Atan2 returns 0, and the icon sits at 90.
            _tempAng.z = Mathf.Atan2(_dir.y, _dir.x) * Mathf.Rad2Deg + 90;
            playerIconPosMinimap.localEulerAngles = _tempAng;

            // The quest navigator is updated only while the V1 quest icon is active. It is hidden
            // when the icon reports a hit with the mask and shown otherwise, so it changes every
            // frame this method runs.
            if(questIconMapV1.gameObject.activeInHierarchy)
            {
                if(questIconMapV1Script.IsHitWithMask)
                {
                    questNavigator.SetActive(false);
                }
                else
                {
                    questNavigator.SetActive(true);
                }
            }

            //minimapV2
            _temPos = playerIconPosMinimapV2.localPosition;
            // On V2 the icon follows the player's x and y directly, with no sign flip.
            _temPos.x = _playerPos.x;
            _temPos.y = _playerPos.y;
            playerIconPosMinimapV2.localPosition = _temPos;

            _tempAng = playerIconPosMinimapV2.localEulerAngles;
            _dir = analogJoystick.M_DragPos - analogJoystick.M_StartPos;
            _tempAng.z = Mathf.Atan2(_dir.y, _dir.x) * Mathf.Rad2Deg + 90;
            playerIconPosMinimapV2.localEulerAngles = _tempAng;
        }
    }

    public void ShowHideMinimap()
    {
        StartCoroutine(IeShowMinimap());
    }

    /// <summary>
    /// Toggles the information panel for a 1-based index, so index 2 uses element 1. If the panel
    /// is closed, it opens and its parent moves to last sibling, which draws it above the other
    /// panels. Every other active panel is then closed, leaving at most one open. If the panel is
    /// already open, only that one is closed.
    /// </summary>
    public void ShowIconInformation(int _index)
    {
        if (!iconInformationAnim[_index-1].GetBool("IsShow"))
        {
            for(int i = 0; i < iconInformationAnim.Length; i++)
            {
                if(i == _index-1)
                {
                    iconInformationAnim[i].SetBool("IsShow", true);
                    iconInformationAnim[i].transform.parent.SetAsLastSibling();
                }
                else if (iconInformationAnim[i].isActiveAndEnabled)
                {
                    iconInformationAnim[i].SetBool("IsShow", false);
                }
            }
        }
        else
        {
            iconInformationAnim[_index - 1].SetBool("IsShow", false);
        }
    }

    /// <summary>
    /// Places the quest marker at the same local position on both map versions and switches on the
    /// navigator. SetPlayerIconPositionInMinimap may hide the navigator again on its next run if
    /// the V1 icon hits the mask.
    /// </summary>
    void SetQuestIcon(string _description, Vector3 _iconPos)
    {
        questIconMapV1.gameObject.SetActive(true);
        questIconMapV2.gameObject.SetActive(true);
        questNavigator.SetActive(true);
        txtQuestInfoMapV2.text = _description;
        questIconMapV1.localPosition = _iconPos;
        questIconMapV2.localPosition = _iconPos;
    }

    /// <summary>
    /// Switches off both quest markers and the navigator together. SetPlayerIconPositionInMinimap
    /// then skips the navigator check, because the V1 icon is inactive.
    /// </summary>
    void DisableQuestIcon()
    {
        questIconMapV1.gameObject.SetActive(false);
        questIconMapV2.gameObject.SetActive(false);
        questNavigator.SetActive(false);
    }

    /// <summary>
    /// Toggles the help panel through its "IsShow" animator flag. Opening always resets to help
    /// page 0 and closes the minimap if it is shown; closing does neither.
    /// </summary>
    public void ShowOrHideHelpUI()
    {
        if(!helpUIAnim.GetBool("IsShow"))
        {
            helpUIAnim.SetBool("IsShow", true);
            ShowHelpContentDetail(0);
            if (isShowMinimap)
            {
                CloseMinimap();
            }
        }
        else
        {
            helpUIAnim.SetBool("IsShow", false);
        }
    }

    /// <summary>
    /// Activates only the page at the index and deactivates all others, so an index out of range
    /// leaves every page hidden. For the shown page, the y of offsetMin on the content
    /// RectTransform (first child of the second child) is set to 0. This puts its bottom edge back
    /// on its bottom anchor while keeping the x offset.
    /// </summary>
    public void ShowHelpContentDetail(int _index)
    {
        for(int i = 0; i < helpContentDetail.Length; i++)
        {
            if(i == _index)
            {
                helpContentDetail[i].SetActive(true);
                Vector2 _tempPos = helpContentDetail[i].transform.GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMin;
                _tempPos.y = 0;
                helpContentDetail[i].transform.GetChild(1).GetChild(0).GetComponent<RectTransform>().offsetMin = _tempPos;
            }
            else
            {
                helpContentDetail[i].SetActive(false);
            }
        }
    }
}
