/*
 * On touch during "Play-Normal" only, opens the build-status panel with this tower's icon, costs,
 * name, health, max health and damage. The repair requirements are fetched fresh from
 * DatabaseManager by tower type.
 */
using UnityEngine;

public class TowerStatusButtonScript : MonoBehaviour
{
    [SerializeField]
    private TowerScript tower;
    [SerializeField]
    private SpriteRenderer buildingIcon;

    private void OnTouchDown()
    {
        ShowBuildStatus();
    }

    private void ShowBuildStatus()
    {
        if (InGameManager.manager != null)
        {
            if (InGameManager.manager.MenuStatus == "Play-Normal")
            {
                InGameManager.manager.UIManager.ShowBuildStatusUI(buildingIcon.sprite, tower.CurrentRequirementList, tower.CurrentRequirementAmount, tower.TowerName, tower.Health, tower.MaxHealth, tower.Damage, DatabaseManager.manager.GetTowerRepairmentList(tower.TypeTowerByName()), DatabaseManager.manager.GetTowerRepairmentAmount(tower.TypeTowerByName()), tower.gameObject);
            }
        }
    }
}
