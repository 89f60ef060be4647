/*
 * Drives a dialog panel and a minimap panel as coroutines, switching their states through Animator
 * bool parameters. The first dialog call while the panel is hidden opens it, sets MenuStatus to
 * "Pause" and holds isBtnEnable false for 0.25 s while the show animation runs, then types the
 * text one character at a time. isDoneDialogText turns true once the whole text is on screen, and
 * isSkipDialogText cuts the typing short. HideDialogUI reverses the opening and sets MenuStatus to
 * "Play-Normal". Each IeShowMinimap call moves the minimap one step through hidden, shown and
 * enlarged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public partial class MainBuildingUIScript : MonoBehaviour
{
    private IEnumerator ShowDialogUI(bool _isShowDialogName, string _name, string _text)
    {
        // Cleared first so the done flag stays false for the whole reveal, including the 0.25 s
        // opening wait.
        isDoneDialogText = false;
        txtInteractDialogText.text = string.Empty;

        // The panel is opened and the game paused only when it is hidden; a call while it is open
        // just retypes the text and keeps the name and camera target.
        if (!dialogUIObj.activeInHierarchy)
        {
            ///Open dialog
            dialogUIObj.SetActive(true);
            dialogUIAnim.SetBool("IsTextOnly", !_isShowDialogName);
            txtInteractDialogName.text = _name;
            dialogUIAnim.SetBool("IsShow", true);
            MainBuildingManager.manager.MenuStatus = "Pause";
            isBtnEnable = false;
            MainBuildingManager.manager.CameraManager.SetTarget(MainBuildingManager.manager.Player.transform, 0f, -1f);
            yield return new WaitForSeconds(0.25f);
            isBtnEnable = true;
        }

        // Punctuation waits 0.05 s and every other character 0.01 s, so "Hi." takes 0.01 + 0.01 +
        // 0.05 = 0.07 s plus frame rounding.
        for (int i = 0; i < _text.Length; i++)
        {
            txtInteractDialogText.text += _text[i];
            if (_text[i] == '.' || _text[i] == '?' || _text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            // Skip is checked after each character's wait, and it is reset here so the next dialog
            // line is not skipped as well.
            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtInteractDialogText.text = _text;
                break;
            }
        }

        isDoneDialogText = true;
        yield return null;
    }

    /// <summary>
    /// Works like the three-argument version but writes to txtDialogText and txtDialogName, and
    /// passes the given positions to SetTarget instead of 0 and -1.
    /// </summary>
    private IEnumerator ShowDialogUI(bool _isShowDialogName, string _name, string _text, float _xPos, float _yPos)
    {
        isDoneDialogText = false;
        txtDialogText.text = string.Empty;

        if (!dialogUIObj.activeInHierarchy)
        {
            ///Open dialog
            dialogUIObj.SetActive(true);
            dialogUIAnim.SetBool("IsTextOnly", !_isShowDialogName);
            txtDialogName.text = _name;
            dialogUIAnim.SetBool("IsShow", true);
            MainBuildingManager.manager.MenuStatus = "Pause";
            isBtnEnable = false;
            MainBuildingManager.manager.CameraManager.SetTarget(MainBuildingManager.manager.Player.transform,
                _xPos, _yPos);
            yield return new WaitForSeconds(0.25f);
            isBtnEnable = true;
        }

        for (int i = 0; i < _text.Length; i++)
        {
            txtDialogText.text += _text[i];
            if (_text[i] == '.' || _text[i] == '?' || _text[i] == '!')
            {
                yield return new WaitForSeconds(0.05f);
            }
            else
            {
                yield return new WaitForSeconds(0.01f);
            }

            if (isSkipDialogText)
            {
                isSkipDialogText = false;
                txtDialogText.text = _text;
                break;
            }
        }

        isDoneDialogText = true;
        yield return null;
    }

    private IEnumerator HideDialogUI()
    {
        // The panel is deactivated only after 0.25 s, so the close animation can play first.
        dialogUIAnim.SetBool("IsShow", false);
        MainBuildingManager.manager.CameraManager.SetTarget(MainBuildingManager.manager.Player.transform);
        yield return new WaitForSeconds(0.25f);
        dialogUIObj.SetActive(false);
        MainBuildingManager.manager.MenuStatus = "Play-Normal";
    }

    private IEnumerator IeShowMinimap()
    {
        // The states cycle: hidden, then shown (IsMinimap), then enlarged (IsMinimapV2, which
        // pauses the game), then back to hidden.
        if (!isShowMinimap)
        {
            minimapUIObj.SetActive(true);
            minimapUIAnim.SetBool("IsMinimap", true);
            isShowMinimap = true;
        }
        else if (isShowMinimap)
        {
            if (minimapUIAnim.GetBool("IsMinimap") && !minimapUIAnim.GetBool("IsMinimapV2"))
            {
                minimapUIAnim.SetBool("IsMinimapV2", true);
                isBtnEnable = false;
                // Saved so that closing from the enlarged state restores the status that was
                // active before the pause.
                tempMenuStatus = MainBuildingManager.manager.MenuStatus;
                MainBuildingManager.manager.MenuStatus = "Pause";
                yield return new WaitForSeconds(0.25f);
                isBtnEnable = true;
            }
            else if (minimapUIAnim.GetBool("IsMinimap") && minimapUIAnim.GetBool("IsMinimapV2"))
            {
                // Deactivation waits 0.25 s for the hide animation, and then the saved status is
                // restored.
                minimapUIAnim.SetBool("IsMinimap", false);
                minimapUIAnim.SetBool("IsMinimapV2", false);
                isShowMinimap = false;
                yield return new WaitForSeconds(0.25f);
                minimapUIObj.SetActive(false);
                MainBuildingManager.manager.MenuStatus = tempMenuStatus;
            }
        }

        yield return null;
    }

    ///Event
    private void CloseMinimap()
    {
        // Hides the minimap at once with no animation wait; MenuStatus is left as it is.
        minimapUIAnim.SetBool("IsMinimap", false);
        minimapUIAnim.SetBool("IsMinimapV2", false);
        isShowMinimap = false;
        minimapUIObj.SetActive(false);
    }
}
