/*
 * Runs the timed UI sequences for the shop, the save point, the inn, the attack-mode switch and
 * the exit menu, all as coroutines on one partial class. Most of them clear isBtnEnable, drive
 * Animator parameters, wait fixed delays and then set the flag again, so button handlers must
 * check that flag to avoid starting one sequence inside another. The save and inn panels grow from
 * the on-screen point of a world position toward the canvas centre and later shrink back to it
 * through the shared tempSourcePos. MenuStatus on MainBuildingManager records which mode is
 * active, and several sequences only change it when it still holds the value they expect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public partial class MainBuildingUIScript : MonoBehaviour
{
    /// <summary>
    /// Closes the item preview: it hides the request panel, fades the shop dim to 0 and shrinks the
    /// dialog box, then replays the text after 0.25 s. Only the NPCs at shopCharacterName index 0
    /// and 2 get a line here; for any other NPC the text area comes back with no new line.
    /// </summary>
    IEnumerator IeCancelBuyItem()
    {
        AudioScript.audio.PlayBtnSound();
        isBtnEnable = false;
        itemRequestAnim.SetBool("IsShow", false);
        shopBlackScreenAnim.SetInteger("Fade", 0);
        dialogBoxAnim.SetBool("IsShort", true);
        dialogTextAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.25f);
        dialogTextAnim.SetBool("IsShow", true);
        if (tempShopNPCName == shopCharacterName[0]) ShopDialogTalk("Is there anything you interest ?");
        else if (tempShopNPCName == shopCharacterName[2]) ShopDialogTalk("Still need something?");
        isBtnEnable = true;
    }

    /// <summary>
    /// Reverses IeCancelBuyItem: it dims the shop, shows the request panel and widens the dialog
    /// box before greeting with the item name. As in the cancel path, only NPCs 0 and 2 say
    /// anything.
    /// </summary>
    IEnumerator IeShowItemReview(string _itemName)
    {
        AudioScript.audio.PlayBtnSound();
        isBtnEnable = false;
        dialogTextAnim.SetBool("IsShow", false);
        shopBlackScreenAnim.SetInteger("Fade", 1);
        itemRequestAnim.SetBool("IsShow", true);
        dialogBoxAnim.SetBool("IsShort", false);
        dialogTextAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.25f);
        dialogTextAnim.SetBool("IsShow", true);
        if (tempShopNPCName == shopCharacterName[0]) ShopDialogTalk("Do you intresting with " + _itemName + " ?");
        else if (tempShopNPCName == shopCharacterName[2]) ShopDialogTalk("Want " + _itemName + " ?");
        isBtnEnable = true;
    }

    /// <summary>
    /// Only shows a purchase; it does not subtract the price. The money label takes whatever Gold
    /// holds when this runs, so the caller must deduct gold first for the label to show the new
    /// total.
    /// </summary>
    IEnumerator IeBuyPotion(int _price)
    {
        AudioScript.audio.PlayBtnSound();
        isBtnEnable = false;
        dialogTextAnim.SetBool("IsShow", false);
        txtShopMoney.text = MainBuildingManager.manager.Player.CharacterInfo.Gold.ToString();
        txtShopLossMoney.text = "-" + _price;
        shopLossMoneyAnim.SetTrigger("Show");
        yield return new WaitForSeconds(0.25f);
        dialogTextAnim.SetBool("IsShow", true);
        ShopDialogTalk("Thank you.");
        isBtnEnable = true;
    }

    /// <summary>
    /// The 0.5 s pause here, against 0.25 s after a purchase, is the delay before the refusal line
    /// appears.
    /// </summary>
    IEnumerator IePotionFull(string _itemName)
    {
        AudioScript.audio.PlayBtnSound();
        isBtnEnable = false;
        dialogTextAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogTextAnim.SetBool("IsShow", true);
        ShopDialogTalk("It Seems your " + _itemName + " is full.");
        isBtnEnable = true;
    }

    /// <summary>
    /// NPC 0 uses its own wording and NPCs 1 to 3 share one message; a name that matches none of
    /// the four leaves the text area visible with no new line.
    /// </summary>
    IEnumerator IeNotEnoughMoney()
    {
        AudioScript.audio.PlayBtnSound();
        isBtnEnable = false;
        dialogTextAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogTextAnim.SetBool("IsShow", true);
        if (tempShopNPCName == shopCharacterName[0]) ShopDialogTalk("You can't buy that.");
        else if (tempShopNPCName == shopCharacterName[1]) ShopDialogTalk("You don't have enough money.");
        else if (tempShopNPCName == shopCharacterName[2]) ShopDialogTalk("You don't have enough money.");
        else if (tempShopNPCName == shopCharacterName[3]) ShopDialogTalk("You don't have enough money.");
        isBtnEnable = true;
    }

    /// <summary>
    /// Briefly shows one less than the new count, then the real count after 0.2 s, so the number
    /// seems to tick up while the sack animation plays. With _amount 5 the label reads "4" and then
    /// "5".
    /// </summary>
    IEnumerator IeRobeSackAnim(int index, int _amount)
    {
        txtRobeSack[index].text = (_amount - 1).ToString();
        robeSackAnim[index].SetTrigger("Show");
        yield return new WaitForSeconds(0.2f);
        txtRobeSack[index].text = _amount.ToString();
    }

    /// <summary>
    /// The loss label shows unit price times quantity for the slot, so a price of 15 and an amount
    /// of 4 gives "-60". As with potions, the gold itself is not changed here, and
    /// ChangeResourceShopSlider runs before the wait.
    /// </summary>
    IEnumerator IeBuyResource(int _index)
    {
        AudioScript.audio.PlayBtnSound();
        isBtnEnable = false;
        dialogTextAnim.SetBool("IsShow", false);
        txtShopMoney.text = MainBuildingManager.manager.Player.CharacterInfo.Gold.ToString();
        txtShopLossMoney.text = "-" + (tempResourcePrice[_index] * tempResourceAmount[_index]);
        shopLossMoneyAnim.SetTrigger("Show");
        ChangeResourceShopSlider(_index);
        yield return new WaitForSeconds(0.25f);
        dialogTextAnim.SetBool("IsShow", true);
        ShopDialogTalk("Thank you.");
        isBtnEnable = true;
    }

    IEnumerator IeResourceFull(string _itemName)
    {
        AudioScript.audio.PlayBtnSound();
        isBtnEnable = false;
        dialogTextAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        dialogTextAnim.SetBool("IsShow", true);
        ShopDialogTalk("Your " + _itemName + " is full.");
        isBtnEnable = true;
    }

    /// <summary>
    /// Same tick-up effect as IeRobeSackAnim, but on the resource shop's own label and animator
    /// arrays, addressed by the same index.
    /// </summary>
    IEnumerator IeResourceShopRobeSackAnim(int index, int _amount)
    {
        txtResourceShopRobeSack[index].text = (_amount - 1).ToString();
        resourceShopRobeSackAnim[index].SetTrigger("Show");
        yield return new WaitForSeconds(0.2f);
        txtResourceShopRobeSack[index].text = _amount.ToString();
    }

    /// <summary>
    /// Opens the save-point panel from the screen position of _pos. The counter goes up first so
    /// that the tutorial check at the end sees 1 only on the first visit. The gate animator is kept
    /// so that IeCloseSaveGame can close that same gate.
    /// </summary>
    IEnumerator IeOpenSaveGame(Vector3 _pos, Animator _castleGate)
    {
        MainBuildingManager.manager.Player.CharacterInfo.CountComeToSavePlace++;
        isBtnEnable = false;
        if (isShowMinimap) CloseMinimap();
        tempSaveGameGateAnim = _castleGate;
        AudioScript.audio.FadeOutOtherAudioSource(MainBuildingManager.manager.AmbientSound);
        yield return new WaitForSeconds(0.3f);
        saveGameUI.SetActive(true);
        imgSaveGameNPCCharacter.sprite = saveGameNPCSprite;
        txtSaveGameDialogName.text = saveGameNPCName;
        // Viewport coordinates run 0 to 1, and subtracting half the canvas size centres them on
        // zero. On a 1920x1080 canvas, viewport (0.75, 0.5) becomes (480, 0).
        Vector3 sourcePos = Camera.main.WorldToViewportPoint(_pos);
        RectTransform canvasRect = thisCanvas.GetComponent<RectTransform>();
        Vector2 screenPos = new Vector2(sourcePos.x * canvasRect.sizeDelta.x - canvasRect.sizeDelta.x * .5f, sourcePos.y * canvasRect.sizeDelta.y - canvasRect.sizeDelta.y * .5f);
        saveGameUI.GetComponent<RectTransform>().anchoredPosition = screenPos;
        // Kept so the closing coroutine can shrink the panel back to this point; the inn panel
        // writes the same field, so only one of the two should be open at a time.
        tempSourcePos = screenPos;
        saveGameUIAnim.SetBool("IsShow", true);
        MainBuildingManager.manager.MenuStatus = "SaveGame";
        yield return new WaitForFixedUpdate();
        Transform saveGameUIPos = saveGameUI.transform;
        // Each frame the panel moves 10 * deltaTime of its remaining distance toward the centre,
        // about a sixth at 60 fps. The loop ends as soon as either the rounded x or the rounded y
        // reaches zero, because the two tests are joined with &&.
        while (Mathf.Round(saveGameUIPos.localPosition.x * 10) / 10 != 0 && Mathf.Round(saveGameUIPos.localPosition.y * 10) / 10 != 0)
        {
            saveGameUI.transform.localPosition = Vector3.Lerp(saveGameUIPos.transform.localPosition, new Vector3(0, 0, saveGameUIPos.transform.localPosition.z), 10 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        // The interface, dialog and character only appear once the panel has reached the centre,
        // and the main buttons come a second later; input is turned back on only after all of
        // that.
        saveGameInterface.SetActive(true);
        saveGameBlackScreenAnim.SetInteger("Fade", -1);
        txtSaveGameDialogText.text = string.Empty;
        saveGameDialogBoxAnim.SetBool("IsShow", true);
        saveGameCharacterAnim.SetBool("IsShow", true);
        yield return new WaitForSeconds(0.25f);
        saveGameDialogNameAnim.SetBool("IsShow", true);
        saveGameDialogTextAnim.SetBool("IsShow", true);
        SaveGameDialogTalk("Welcome home " + MainBuildingManager.manager.Player.CharacterInfo.PlayerName + ".");
        yield return new WaitForSeconds(1);
        saveGameMainButtonAnim.SetBool("IsShow", true);
        yield return new WaitForSeconds(0.1f);
        isBtnEnable = true;

        /*if first time interaction*/
        if (MainBuildingManager.manager.Player.CharacterInfo.CountComeToSavePlace == 1)
        {
            ShowTutorial(16);
        }
    }

    /// <summary>
    /// Steps the save-point UI down in reverse order, with MenuStatus going back to Play-Normal
    /// before the panel starts to shrink. The gate closes and its sound plays only after the shrink
    /// loop, and the panel is deactivated once the show/hide animation on layer 0 has reached its
    /// end.
    /// </summary>
    IEnumerator IeCloseSaveGame()
    {
        AudioScript.audio.PlayBtnSound();
        isBtnEnable = false;
        saveGameMainButtonAnim.SetBool("IsShow", false);
        SaveGameDialogTalk("Take care of yourself.");
        yield return new WaitForSeconds(0.75f);
        saveGameDialogNameAnim.SetBool("IsShow", false);
        saveGameDialogTextAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        saveGameDialogBoxAnim.SetBool("IsShow", false);
        saveGameCharacterAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        saveGameInterface.SetActive(false);
        MainBuildingManager.manager.MenuStatus = "Play-Normal";
        saveGameUIAnim.SetBool("IsShow", false);
        AudioScript.audio.FadeInOtherAudioSource(MainBuildingManager.manager.AmbientSound);
        // Lerps anchoredPosition back toward tempSourcePos at 5 * deltaTime per frame. As in the
        // opening loop, it stops when either rounded axis matches, not only when both do.
        while (Mathf.Round(saveGameUI.GetComponent<RectTransform>().anchoredPosition.x) != Mathf.Round(tempSourcePos.x) && Mathf.Round(saveGameUI.GetComponent<RectTransform>().anchoredPosition.y) != Mathf.Round(tempSourcePos.y))
        {
            saveGameUI.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(saveGameUI.GetComponent<RectTransform>().anchoredPosition, tempSourcePos, 5 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        tempSaveGameGateAnim.SetBool("IsOpen", false);
        AudioScript.audio.PlayGate();
        while (saveGameUIAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
        {
            yield return new WaitForEndOfFrame();
        }
        saveGameUI.SetActive(false);
        isBtnEnable = true;
    }

    /// <summary>
    /// Refreshes the slot contents while the dialog is still fading, so the slot panel already
    /// holds current data when it animates in half a second later.
    /// </summary>
    IEnumerator IeShowSlotSaveGame()
    {
        AudioScript.audio.PlayBtnSound();
        isBtnEnable = false;
        saveGameMainButtonAnim.SetBool("IsShow", false);
        SaveGameDialogTalk("Right this way.");
        yield return new WaitForSeconds(0.5f);
        SetSlotSaveGame();
        saveGameDialogNameAnim.SetBool("IsShow", false);
        saveGameDialogTextAnim.SetBool("IsShow", false);
        saveGameCharacterAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        saveGameDialogBoxAnim.SetBool("IsShow", false);
        saveGameSlotAnim.SetBool("IsShow", true);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
    }

    /// <summary>
    /// isBtnEnable goes back to true after the first 0.5 s, before the dialog and the main buttons
    /// return. The greeting is picked by PlayerGender; a value other than "Male" or "Female" brings
    /// the dialog back with no new line.
    /// </summary>
    IEnumerator IeHideSlotSaveGame()
    {
        AudioScript.audio.PlayBtnSound();
        isBtnEnable = false;
        saveGameSlotAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
        saveGameDialogBoxAnim.SetBool("IsShow", true);
        saveGameCharacterAnim.SetBool("IsShow", true);
        yield return new WaitForSeconds(0.5f);
        saveGameDialogNameAnim.SetBool("IsShow", true);
        saveGameDialogTextAnim.SetBool("IsShow", true);
        if (MainBuildingManager.manager.Player.CharacterInfo.PlayerGender == "Male") SaveGameDialogTalk("Is there anything you need sir?");
        else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerGender == "Female") SaveGameDialogTalk("Is there anything you need ma'am?");
        yield return new WaitForSeconds(1.5f);
        saveGameMainButtonAnim.SetBool("IsShow", true);
    }

    /// <summary>
    /// OnLoad tells whether the slot already holds data. An occupied slot stores tempSlot and asks
    /// for confirmation, and the actual save is done elsewhere; an empty slot is saved at once and
    /// goes straight to the OK button. Input is only blocked after the first 0.25 s wait.
    /// </summary>
    IEnumerator IeShowConfirmationSave(int _slot)
    {
        bool isAvailable = DatabaseManager.manager.OnLoad(_slot);
        saveGameBlackScreenAnim.SetInteger("Fade", 1);
        saveGameConfirmationUI.SetActive(true);
        saveGameBackgroundConfirm.SetBool("IsShow", true);
        yield return new WaitForSeconds(0.25f);
        isBtnEnable = false;
        MainBuildingManager.manager.MenuStatus = "SaveGame-Confirmation";
        if (isAvailable)
        {
            tempSlot = _slot;
            txtSaveGameQuestionText.text = "Do you want to save in this slot?";
            saveGameQuestionTextAnim.SetBool("IsShow", true);
            yield return new WaitForSeconds(1);
            saveGameTipsTextAnim.SetBool("IsShow", true);
            saveGameConfirmationButtonsAnim.SetBool("IsShow", true);
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            MainBuildingManager.manager.SaveGame(_slot);
            txtSaveGameQuestionText.text = "Your game has been saved.";
            saveGameQuestionTextAnim.SetBool("IsShow", true);
            yield return new WaitForSeconds(1);
            saveGameOkButtonAnim.SetBool("IsShow", true);
            yield return new WaitForSeconds(0.5f);
        }
        isBtnEnable = true;
    }

    /// <summary>
    /// Calls SetSlotSaveGame first so that a save made through the dialog shows in the slot list
    /// while the confirmation fades out. Both button groups are hidden because either one may be
    /// showing, depending on which branch opened the dialog.
    /// </summary>
    IEnumerator IeHideConfirmationSave()
    {
        isBtnEnable = false;
        MainBuildingManager.manager.MenuStatus = "SaveGame";
        SetSlotSaveGame();
        saveGameQuestionTextAnim.SetBool("IsShow", false);
        saveGameTipsTextAnim.SetBool("IsShow", false);
        saveGameConfirmationButtonsAnim.SetBool("IsShow", false);
        saveGameOkButtonAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.25f);
        saveGameBackgroundConfirm.SetBool("IsShow", false);
        saveGameBlackScreenAnim.SetInteger("Fade", 0);
        yield return new WaitForSeconds(0.5f);
        saveGameConfirmationUI.SetActive(false);
        isBtnEnable = true;
    }

    /// <summary>
    /// Swaps the confirmation question for the saved message in the dialog that is already open; it
    /// saves nothing itself.
    /// </summary>
    IEnumerator IeShowResultSave()
    {
        isBtnEnable = false;
        saveGameQuestionTextAnim.SetBool("IsShow", false);
        saveGameTipsTextAnim.SetBool("IsShow", false);
        saveGameConfirmationButtonsAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        txtSaveGameQuestionText.text = "Your data has been saved.";
        saveGameQuestionTextAnim.SetBool("IsShow", true);
        yield return new WaitForSeconds(1);
        saveGameOkButtonAnim.SetBool("IsShow", true);
        yield return new WaitForSeconds(0.5f);
        isBtnEnable = true;
    }

    /// <summary>
    /// Stops any typewriter coroutine still running before starting a new one, so two of them never
    /// append to the same label at once.
    /// </summary>
    void SaveGameDialogTalk(string _text)
    {
        if (enumSaveGameDialogTalk != null)
        {
            StopCoroutine(enumSaveGameDialogTalk);
        }
        enumSaveGameDialogTalk = IeSaveGameDialogTalk(_text);
        StartCoroutine(enumSaveGameDialogTalk);
    }

    /// <summary>
    /// Types one character at a time: 0.05 s after each '.', 0.02 s after any other character.
    /// "Thank you." takes 9 × 0.02 + 0.05 = 0.23 s, and an empty string just clears the label.
    /// </summary>
    IEnumerator IeSaveGameDialogTalk(string _text)
    {
        txtSaveGameDialogText.text = string.Empty;
        for (int i = 0; i < _text.Length; i++)
        {
            txtSaveGameDialogText.text += _text[i];
            if (_text[i] == '.') yield return new WaitForSeconds(.05f);
            else yield return new WaitForSeconds(.02f);
        }
    }

    /// <summary>
    /// Each slot index in objSaveData is passed to OnLoad as the slot number. The per-slot image
    /// and text arrays must be at least that long.
    /// </summary>
    void SetSlotSaveGame()
    {
        for (int a = 0; a < objSaveData.Length; a++)
        {
            // OnLoad has to come before reading DatabaseManager.manager.Character, because the
            // fields below are read from the character it leaves there for this slot.
            bool isAvailable = DatabaseManager.manager.OnLoad(a);
            if (isAvailable)
            {
                objSaveData[a].SetActive(true);
                imgSaveGameCharacterSprite[a].enabled = true;
                txtSaveGameCharacterName[a].enabled = true;
                txtSaveGameCharacterChapter[a].enabled = true;
                txtSaveGameCharacterLevel[a].enabled = true;
                txtSaveGameCharacterDate[a].enabled = true;
                CharacterClass cc = DatabaseManager.manager.Character;
                imgSaveGameCharacterSprite[a].sprite = PlayerSprite(cc.PlayerClass, cc.PlayerGender);
                txtSaveGameCharacterName[a].text = "Name\t\t: " + cc.PlayerName;
                txtSaveGameCharacterChapter[a].text = "Chapter\t: " + cc.Chapter.ToString();
                txtSaveGameCharacterLevel[a].text = "Level\t\t: " + cc.Level.ToString();
                // The duration is LastTimeCount in seconds, formatted by TimeCountFormat.
                txtSaveGameCharacterDate[a].text = "Date\t\t: " + cc.LastSaveDate + "\n\t\t\t\t(Duration : " + TimeCountFormat(cc.LastTimeCount) + ")";
            }
            else
            {
                // An empty slot stays active with bare labels and no portrait, so every slot keeps
                // the same layout.
                objSaveData[a].SetActive(true);
                imgSaveGameCharacterSprite[a].enabled = false;
                txtSaveGameCharacterName[a].enabled = true;
                txtSaveGameCharacterChapter[a].enabled = true;
                txtSaveGameCharacterLevel[a].enabled = true;
                txtSaveGameCharacterDate[a].enabled = true;
                txtSaveGameCharacterName[a].text = "Name\t\t: ";
                txtSaveGameCharacterChapter[a].text = "Chapter\t: ";
                txtSaveGameCharacterLevel[a].text = "Level\t\t: ";
                txtSaveGameCharacterDate[a].text = "Date\t\t: ";
            }
        }
    }

    /// <summary>
    /// Splits a count of seconds into days, hours and minutes, from largest to smallest. For
    /// example, 90061 gives "1 D, 1 h, 1 m, 1 s". The tests are strict, so a value that exactly
    /// equals a unit drops into the next smaller one: 3600 gives "60 m, 0 s" and 60 gives "60 s".
    /// </summary>
    string TimeCountFormat(int _value)
    {
        string result = string.Empty;
        int tempResult = 0;
        if (_value > 86400)
        {
            tempResult = Mathf.FloorToInt(_value / 86400f);
            result += tempResult + " D, ";
            _value -= (tempResult * 86400);
        }
        if (_value > 3600)
        {
            tempResult = Mathf.FloorToInt(_value / 3600f);
            result += tempResult + " h, ";
            _value -= (tempResult * 3600);
        }
        if (_value > 60)
        {
            tempResult = Mathf.FloorToInt(_value / 60f);
            result += tempResult + " m, ";
            _value -= (tempResult * 60);
        }
        result += _value + " s";
        return result;
    }

    /// <summary>
    /// Works like IeOpenSaveGame with the inn's objects and the same viewport-to-canvas maths and
    /// centring loop. It has no visit counter or gate, and the gold label is filled before the
    /// panel appears.
    /// </summary>
    IEnumerator IeOpenInnGame(Vector3 _pos)
    {
        if (isShowMinimap) CloseMinimap();
        AudioScript.audio.FadeOutOtherAudioSource(MainBuildingManager.manager.AmbientSound);
        yield return new WaitForSeconds(0.3f);
        innGameUI.SetActive(true);
        imgInnGameNPCCharacter.sprite = innGameNPCSprite;
        txtInnGameDialogName.text = innGameNPCName;
        txtInnMoney.text = MainBuildingManager.manager.Player.CharacterInfo.Gold.ToString();
        Vector3 sourcePos = Camera.main.WorldToViewportPoint(_pos);
        RectTransform canvasRect = thisCanvas.GetComponent<RectTransform>();
        Vector2 screenPos = new Vector2(sourcePos.x * canvasRect.sizeDelta.x - canvasRect.sizeDelta.x * .5f, sourcePos.y * canvasRect.sizeDelta.y - canvasRect.sizeDelta.y * .5f);
        innGameUI.GetComponent<RectTransform>().anchoredPosition = screenPos;
        tempSourcePos = screenPos;
        innGameUIAnim.SetBool("IsShow", true);
        MainBuildingManager.manager.MenuStatus = "InnGame";
        isBtnEnable = false;
        yield return new WaitForFixedUpdate();
        Transform innGameUIPos = innGameUI.transform;
        // Same loop as the save panel: 10 * deltaTime of the remaining distance per frame, ending
        // when either rounded axis reaches zero.
        while (Mathf.Round(innGameUIPos.localPosition.x * 10) / 10 != 0 && Mathf.Round(innGameUIPos.localPosition.y * 10) / 10 != 0)
        {
            innGameUI.transform.localPosition = Vector3.Lerp(innGameUIPos.transform.localPosition, new Vector3(0, 0, innGameUIPos.transform.localPosition.z), 10 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        // Input is turned back on as soon as the panel is centred, before the dialog and buttons
        // have finished appearing.
        isBtnEnable = true;
        innGameInterface.SetActive(true);
        innGameBlackScreenAnim.SetInteger("Fade", -1);
        txtInnGameDialogText.text = string.Empty;
        innGameDialogBoxAnim.SetBool("IsShow", true);
        innGameCharacterAnim.SetBool("IsShow", true);
        yield return new WaitForSeconds(0.25f);
        innGameDialogNameAnim.SetBool("IsShow", true);
        innGameDialogTextAnim.SetBool("IsShow", true);
        InnGameDialogTalk("Want some rest? Only for 50 Gold.");
        yield return new WaitForSeconds(1);
        innGameMainButtonAnim.SetBool("IsShow", true);
    }

    /// <summary>
    /// Input is turned off only after the dialog has faded out and stays off while the panel
    /// shrinks back to tempSourcePos. The bell plays and input returns before the show/hide
    /// animation finishes, and the panel is deactivated only after that.
    /// </summary>
    IEnumerator IeCloseInnGame()
    {
        AudioScript.audio.PlayBtnSound();
        innGameMainButtonAnim.SetBool("IsShow", false);
        InnGameDialogTalk("Take care of yourself.");
        yield return new WaitForSeconds(0.75f);
        innGameDialogNameAnim.SetBool("IsShow", false);
        innGameDialogTextAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        innGameDialogBoxAnim.SetBool("IsShow", false);
        innGameCharacterAnim.SetBool("IsShow", false);
        yield return new WaitForSeconds(0.5f);
        innGameInterface.SetActive(false);
        isBtnEnable = false;
        MainBuildingManager.manager.MenuStatus = "Play-Normal";
        innGameUIAnim.SetBool("IsShow", false);
        AudioScript.audio.FadeInOtherAudioSource(MainBuildingManager.manager.AmbientSound);
        while (Mathf.Round(innGameUI.GetComponent<RectTransform>().anchoredPosition.x) != Mathf.Round(tempSourcePos.x) && Mathf.Round(innGameUI.GetComponent<RectTransform>().anchoredPosition.y) != Mathf.Round(tempSourcePos.y))
        {
            innGameUI.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(innGameUI.GetComponent<RectTransform>().anchoredPosition, tempSourcePos, 5 * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        AudioScript.audio.PlayBell();
        isBtnEnable = true;
        while (innGameUIAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
        {
            yield return new WaitForEndOfFrame();
        }
        innGameUI.SetActive(false);
    }

    /// <summary>
    /// Costs 50 gold. The money label and the "-50" trigger update right after the deduction.
    /// Health is reset to MaxHealth while the black screen is fully shown (Fade 2), and the screen
    /// then fades back out (Fade 0).
    /// </summary>
    IEnumerator IeRestInInnGame()
    {
        isBtnEnable = false;
        AudioScript.audio.PlayBtnSound();
        if (MainBuildingManager.manager.Player.CharacterInfo.Gold >= 50)
        {
            MainBuildingManager.manager.Player.CharacterInfo.Gold -= 50;
            txtInnMoney.text = MainBuildingManager.manager.Player.CharacterInfo.Gold.ToString();
            txtInnLossMoney.text = "-50";
            innLossMoneyAnim.SetTrigger("Show");
            innGameMainButtonAnim.SetBool("IsShow", false);
            InnGameDialogTalk("Have a good rest.");
            yield return new WaitForSeconds(1);
            // The black screen is enabled and set to -1, and one frame passes before it is set to
            // 2.
            innGameBlackScreenAnim.gameObject.SetActive(true);
            innGameBlackScreenAnim.SetInteger("Fade", -1);
            yield return new WaitForEndOfFrame();
            innGameBlackScreenAnim.SetInteger("Fade", 2);
            yield return new WaitForSeconds(1);
            // An empty string clears the dialog label while the screen is black.
            InnGameDialogTalk(string.Empty);
            MainBuildingManager.manager.Player.CharacterInfo.Health = MainBuildingManager.manager.Player.CharacterInfo.MaxHealth;
            innGameBlackScreenAnim.SetInteger("Fade", 0);
            yield return new WaitForSeconds(1);
            innGameBlackScreenAnim.gameObject.SetActive(false);
            innGameMainButtonAnim.SetBool("IsShow", true);
            InnGameDialogTalk("Good day to you.");
            yield return new WaitForSeconds(1);
            InnGameDialogTalk("Still need some rest? 50 gold only.");
        }
        else
        {
            // The else branch still yields once, so input comes back one frame after the refusal
            // starts typing.
            InnGameDialogTalk("You don't have enough gold.");
            yield return null;
        }
        isBtnEnable = true;
    }

    /// <summary>
    /// Same stop-then-start guard as SaveGameDialogTalk, with its own enumerator field so the inn
    /// and save dialogs never cancel each other.
    /// </summary>
    void InnGameDialogTalk(string _text)
    {
        if (enumInnGameDialogTalk != null)
        {
            StopCoroutine(enumInnGameDialogTalk);
        }
        enumInnGameDialogTalk = IeInnGameDialogTalk(_text);
        StartCoroutine(enumInnGameDialogTalk);
    }

    /// <summary>
    /// Same typewriter timing as the save-point dialog: 0.05 s after '.' and 0.02 s after any other
    /// character.
    /// </summary>
    IEnumerator IeInnGameDialogTalk(string _text)
    {
        txtInnGameDialogText.text = string.Empty;
        for (int i = 0; i < _text.Length; i++)
        {
            txtInnGameDialogText.text += _text[i];
            if (_text[i] == '.') yield return new WaitForSeconds(.05f);
            else yield return new WaitForSeconds(.02f);
        }
    }

    /// <summary>
    /// Play-Attack counts the true entries in SkillUnlocked and passes the count to the shortcut
    /// animator, enables attacking and sets the attack icon for Swordman or Archer; any other class
    /// keeps the sprites it already has. Aim indicators are hidden.
    /// </summary>
    IEnumerator IeChangeMode(string _menuStatus)
    {
        if (_menuStatus == "Play-Attack")
        {
            int countSkillUnlocked = 0;
            for (int a = 0; a < MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked.Length; a++)
            {
                if (MainBuildingManager.manager.Player.CharacterInfo.SkillUnlocked[a]) countSkillUnlocked++;
            }
            shortcutAnim.SetInteger("SkillUnlocked", countSkillUnlocked);
            shortcutAnim.SetBool("IsShow", true);
            // The interact flag is read and cleared before the wait, then put back after 0.75 s,
            // so the interact button returns once the shortcut panel has finished appearing.
            bool isInteract = shortcutAnim.GetBool("IsInteract");
            shortcutAnim.SetBool("IsInteract", false);
            if (dialogUIObj.activeInHierarchy) StartCoroutine(HideDialogUI());
            MainBuildingManager.manager.Player.PlayerAttackScript.EnablePlayerAttack();
            if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Swordman") {
                rightStick.GetComponent<Image>().sprite = swordmanAttackIcon;
                for (int a = 0; a < imgAttackImageIcon.Length; a++) imgAttackImageIcon[a].sprite = swordmanAttackIcon;
            }
            else if (MainBuildingManager.manager.Player.CharacterInfo.PlayerClass == "Archer") {
                rightStick.GetComponent<Image>().sprite = archerAttackIcon;
                for (int a = 0; a < imgAttackImageIcon.Length; a++) imgAttackImageIcon[a].sprite = archerAttackIcon;
            }
            rightStick.transform.GetChild(0).GetComponent<Image>().enabled = false;
            for (int a = 0; a < shortcutJoystick.Length; a++)
            {
                imgAimShortcutSkill[a].transform.parent.gameObject.SetActive(false);
                imgAimShortcutIcon[a].gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(0.75f);
            if (isInteract)
            {
                shortcutAnim.SetBool("IsInteract", true);
            }

            // MenuStatus changes only if it still holds Play-Normal, so a menu opened during the
            // 0.75 s wait keeps its own status. The Play-Normal branch below uses the same guard
            // on Play-Attack after 0.5 s.
            if (MainBuildingManager.manager.MenuStatus == "Play-Normal") MainBuildingManager.manager.MenuStatus = "Play-Attack";
            rightStick.transform.localEulerAngles = Vector3.zero;
            for (int a = 0; a < shortcutJoystick.Length; a++)
            {
                shortcutJoystick[a].transform.localEulerAngles = Vector3.zero;
            }
        }
        else if (_menuStatus == "Play-Normal")
        {
            shortcutAnim.SetBool("IsShow", false);
            MainBuildingManager.manager.Player.PlayerAttackScript.DisablePlayerAttack();
            yield return new WaitForSeconds(0.5f);
            if (MainBuildingManager.manager.MenuStatus == "Play-Attack") MainBuildingManager.manager.MenuStatus = "Play-Normal";
        }
        yield return null;
    }

    /// <summary>
    /// Only acts when the shortcut panel is shown: it switches to Play-Normal, waits 0.5 s to match
    /// the Play-Normal branch's own wait, and switches back, which re-reads the skill count and
    /// class icon.
    /// </summary>
    IEnumerator IeRefreshMode()
    {
        if (shortcutAnim.GetBool("IsShow"))
        {
            ChangeMode("Play-Normal");
            yield return new WaitForSeconds(0.5f);
            ChangeMode("Play-Attack");
        }
        yield return null;
    }

    /// <summary>
    /// The status is saved into tempStatus only after the 1 s wait and after the minimap's status
    /// has been restored, so IeHideExitMenu puts back the status that was in place before the menu.
    /// </summary>
    IEnumerator IeShowExitMenu()
    {
        if (isShowMinimap)
        {
            // A magnified map paused the game, so the status it saved is put back first.
            if (minimapUIAnim.GetBool("IsMinimapV2")) MainBuildingManager.manager.MenuStatus = tempMenuStatus;
            CloseMinimap();
        }
        isBtnEnable = false;
        ExitObj.SetActive(true);
        blackScreenAnim.SetInteger("Fade", 1);
        ExitMenuAnim.SetBool("IsShow", true);
        yield return new WaitForSeconds(1);
        tempStatus = MainBuildingManager.manager.MenuStatus;
        MainBuildingManager.manager.MenuStatus = "ExitMenu";
        isBtnEnable = true;
    }

    /// <summary>
    /// Returns MenuStatus to the value IeShowExitMenu saved once the fade-out has finished.
    /// </summary>
    IEnumerator IeHideExitMenu()
    {
        isBtnEnable = false;
        ExitMenuAnim.SetBool("IsShow", false);
        blackScreenAnim.SetInteger("Fade", 0);
        yield return new WaitForSeconds(1);
        ExitObj.SetActive(false);
        MainBuildingManager.manager.MenuStatus = tempStatus;
        isBtnEnable = true;
    }

    /// <summary>
    /// Fades to white over 1 s and then hands control to MoveToMainMenu; nothing is restored here,
    /// because the scene is left.
    /// </summary>
    IEnumerator IeBackToMainMenu()
    {
        whiteScreenAnim.SetInteger("Fade", 2);
        yield return new WaitForSeconds(1);
        MainBuildingManager.manager.MoveToMainMenu();
    }
}
