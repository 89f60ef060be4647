/*
 * Handles a tower's on-screen parts: the build confirmation, the durability bar and the floating
 * damage numbers. Confirming deducts the build costs, returns the camera to the player, shows the
 * tower and, after 0.5 seconds, activates it through TowerScript.InitiateThisBuilding. ActiveTower
 * does the same without cost or delay. Cancelling resets the player and menu status and removes
 * the tower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TowerUIScript : MonoBehaviour
{
    [SerializeField]
    private TowerScript tower;
    [SerializeField]
    private Animator towerSprite;
    [SerializeField]
    private GameObject towerDurabilityUI;
    [SerializeField]
    private Transform healthBar;
    [SerializeField]
    private Text[] damageTakenText;

    // confirmation ui
    [SerializeField]
    private GameObject confirmationUI;

    // start
    void Start()
    {
        // A new tower starts in confirmation mode, with the durability bar hidden until it is
        // built.
        confirmationUI.SetActive(true);
        towerDurabilityUI.SetActive(false);
    }

    // get set
    public GameObject ConfirmationUI { get { return confirmationUI; } }

    // ui
    public void ConfirmBuildTower()

    {
        // Does nothing while the UI manager's buttons are disabled, so a disabled confirm cannot
        // charge resources.
        if (InGameManager.manager.UIManager.IsBtnEnable)
        {
            // play sound
            AudioScript.audio.PlayBuildSound();
            // decrease resource
            DecreasePlayerResource();

            // set camera target to player
            InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);

            StartCoroutine(IeShowTower());
        }

    }

    /// <summary>
    /// Restore path: shows the tower and activates it at once, with no resource cost and no delay.
    /// </summary>
    public void ActiveTower()
    {
        towerSprite.SetTrigger("Show");
        confirmationUI.SetActive(false);
        towerDurabilityUI.SetActive(true);
        tower.InitiateThisBuilding();
    }

    public void CancelBuildTower()
    {
        if (InGameManager.manager.UIManager.IsBtnEnable)
        {
            AudioScript.audio.PlayBtnSound();
            InGameManager.manager.CameraManager.SetTarget(InGameManager.manager.Player.transform);
            InGameManager.manager.Player.Status = "Normal";
            InGameManager.manager.MenuStatus = "Play-Normal";

            // Removal also frees the placeholder spot for another build.
            tower.DestroyThisBuilding();
        }

    }

    // ienumerator
    IEnumerator IeShowTower()
    {
        InGameManager.manager.Player.Status = "Normal";
        InGameManager.manager.MenuStatus = "Play-Normal";

        // show building
        towerSprite.SetTrigger("Show");
        confirmationUI.SetActive(false);

        // The durability bar and the shooting loop start only after this 0.5 second wait.
        yield return new WaitForSeconds(0.5f);

        towerDurabilityUI.SetActive(true);

        // initiate tower
        tower.InitiateThisBuilding();
    }

    // change health bar
    public void ChangeHealthBar(float _health)
    {
        Vector3 defHealth = healthBar.localScale;
        // The bar moves a fraction of the way to the target each call. It is called from
        // FixedUpdate, so for example a step of 0.02 gives a factor of 0.2, and a scale of 1
        // heading to 0.5 becomes 0.9.
        defHealth.x = Mathf.Lerp(defHealth.x, _health, Time.deltaTime * 10);
        healthBar.localScale = defHealth;
    }

    // decrease player resource
    void DecreasePlayerResource()
    {
        // Walks the parallel cost arrays, so entry i's name and amount are deducted together.
        for (int i = 0; i < tower.CurrentRequirementList.Length; i++)
        {
            InGameManager.manager.Player.DecreaseResource(tower.CurrentRequirementList[i], tower.CurrentRequirementAmount[i]);
        }
    }

    /// <summary>
    /// Uses the first text not already in its "DamageTakenCtrl-Show" state. As many numbers as
    /// there are texts can show at once; if all are busy, the hit is not shown.
    /// </summary>
    public void ShowDamageTaken(int _damage)
    {
        for (int i = 0; i < damageTakenText.Length; i++)
        {
            if (damageTakenText[i] != null)
            {
                if (!damageTakenText[i].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DamageTakenCtrl-Show"))
                {
                    damageTakenText[i].text = _damage.ToString();
                    damageTakenText[i].GetComponent<Animator>().SetTrigger("Show");

                    break;
                }
            }

        }
    }
}
