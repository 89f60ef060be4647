/*
 * Places towers on build spots and rebuilds saved towers when the scene starts.
 * ChoosePlaceableBuild stores a spot in placeableBuildingPos, points the camera at it and opens
 * the build menu. PutTower then spawns the chosen prefab there, records it in the player's
 * CharacterClass and clears the stored spot. Start waits one frame before restoring towers from
 * that record, and SetBuildPlace toggles the show animation on every build spot.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(PlayerScript))]
public class PlayerBuildControlScript : MonoBehaviour
{
    private PlayerScript player;
    private GameObject placeableBuildingPos;

    public GameObject PlaceableBuildingPos { get{ return placeableBuildingPos; } } 
    [SerializeField]  
    Transform towersPosition;
    [SerializeField]  
    GameObject[] ListTowerObj;
    [SerializeField]
    GameObject[] towerBuildPlace;


    /// <summary>
    /// The player reference is taken before the yield. Restoring runs at the end of the first
    /// frame, and only when an in-game manager exists.
    /// </summary>
    IEnumerator Start()
    {
        player = GetComponent<PlayerScript>();

        yield return new WaitForEndOfFrame();

        if(InGameManager.manager != null)
            SetTowerFromDatabase();
    }

    public void ChoosePlaceableBuild(GameObject other)
    {
        if(InGameManager.manager.UIManager.IsBtnEnable && InGameManager.manager.MenuStatus == "Play-Normal")
        {
            placeableBuildingPos = other.gameObject;
            InGameManager.manager.CameraManager.SetTarget(other.transform, 3f ,0f);
            InGameManager.manager.UIManager.BuildMenu();
        }
    }

    /// <summary>
    /// ChoosePlaceableBuild must have stored a spot first, because the position is read from it
    /// here and the stored spot is cleared at the end.
    /// </summary>
    public void PutTower(GameObject _tower)
    {        
        player.Status = "PutTower";
        CharacterClass characterClass = player.CharacterInfo;

        Vector3 towerSize = placeableBuildingPos.transform.position;
        towerSize.z +=0.7f;
        GameObject tower = Instantiate(_tower, towerSize, Quaternion.identity);
        tower.transform.SetParent(towersPosition);
        InGameManager.manager.CameraManager.SetTarget(tower.transform);
        tower.GetComponent<TowerScript>().PlaceableTower = placeableBuildingPos;
        tower.transform.localEulerAngles = new Vector3(0,0,0);

        // The ID comes from the number of towers already recorded; for example, three recorded
        // entries give Tower3.
        tower.GetComponent<TowerScript>().TowerID = "Tower" + characterClass.TotalTowerType.Count.ToString();
        characterClass.AddTower(tower.GetComponent<TowerScript>().TowerID, tower.GetComponent<TowerScript>().TypeTowerByName(), 
                                tower.GetComponent<TowerScript>().PlaceableTower.name, tower.GetComponent<TowerScript>().Health, 
                                tower.GetComponent<TowerScript>().IsReady);

        placeableBuildingPos = null;
    }

    void SetTowerFromDatabase()
    {
        CharacterClass characterClass = player.CharacterInfo;

        if(characterClass != null)
        {
            for(int i = 0; i < characterClass.TotalTowerType.Count; i++)
            {
                // Only entries of type 0 are rebuilt, always from the first prefab, and each spot
                // is looked up by its saved GameObject name.
                if(characterClass.TotalTowerType[i] == 0)
                {
                    GameObject towerPlacePos = GameObject.Find(characterClass.TotalTowerPlaceName[i]);

                    Vector3 towerSize = towerPlacePos.transform.position;
                    // This uses the same 0.7 z offset as PutTower, so a restored tower stands
                    // where a newly placed one would.
                    towerSize.z +=0.7f;
                    GameObject tower = Instantiate(ListTowerObj[0], towerSize, Quaternion.identity);
                    tower.transform.SetParent(towersPosition);
                    tower.transform.localEulerAngles = new Vector3(0,0,0);

                    tower.GetComponent<TowerScript>().PlaceableTower = towerPlacePos;

                    tower.GetComponent<TowerScript>().SetTowerStatus(characterClass.TotalTowerID[i], 
                                                                     characterClass.TotalTowerHealth[i],
                                                                     characterClass.TotalTowerReady[i]);
                }
            }
        }
    }

    public void SetBuildPlace(bool _isActive)
    {
        for(int i = 0; i < towerBuildPlace.Length; i++)
        {
            towerBuildPlace[i].GetComponent<Animator>().SetBool("IsShow", _isActive);
        }
    }
}
