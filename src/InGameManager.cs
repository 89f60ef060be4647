using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// InGame(Play)씬의 전반적인 것을 처리해 주는 스크립트
public class InGameManager : MonoBehaviour
{
    /// <summary>
    /// Static handle shared by UI scripts, which read MenuStatus through it every frame.
    /// </summary>
    public static InGameManager manager; // 싱글톤 오브젝트를 만들기 위함
    private DatabaseManager database; // 게임 실행 동안 필요한 정보를 저장하고 있는 오브젝트

    [SerializeField]
    private InGameUIScript uiManager; // InGame 씬에서 보여지는 모든 UI를 담당하는 스크립트

    [SerializeField]
    private CameraScript cameraManager; // InGame 씬에 가상 시점을 제공해 주는 스크립트

    [SerializeField]
    private PlayerScript player; // InGame 씬에서 보여지는 플레이어(주인공)

    [SerializeField]
    private AudioSource[] ambientSounds; // 배경음

    [SerializeField]
    private SpawnEnemyScript[] enemyScript; // 적을 소환하기 위한 스크립트들 - 일정 거리에서 처치했을 때 다른 거리로 가면서 진행되는 건에 대해서만

    [SerializeField]
    private SpawnEnemyTerritorialScript[] territoryEnemyScript; // 일정 영역에서 처치했을 때 다시 스폰되어 다시 싸울 수 있는 건에 대해서만

    [SerializeField]
    private GameObject[] storyObjectChapter1; // 스토리 목표를 수행하기 위해 움직일 수 있는 오브젝트들

    [SerializeField]
    private NPCScript[] npc; // 스토리 이외의 내용을 수행하는 NPC

    [SerializeField]
    private StoryNPCScript[] storyNPC; // 특정 스토리 목표를 수행할 때 필요한 NPC - 해당 NPC는 스토리가 끝나면 비활성화됨

    /// <summary>
    /// Menu-state code. Buttons test it either exactly ("Play-Normal", "Pause", "ExitMenu") or by
    /// substring ("Play", "Pause"), so renaming a state changes which buttons respond.
    /// </summary>
    private string menuStatus = "Play-Normal"; // 현재 씬 안에서 보여지는 메뉴 타입을 알려 주는 코드

    /// <summary>
    /// Read by MoveToMainBuilding; when false, entering a building is refused.
    /// </summary>
    private bool isAvailableMoveScene = true; // 씬 이동이 가능한지 보여 주는 변수

    // UIManager 프로퍼티
    public InGameUIScript UIManager
    {
        get {
            return uiManager;
        }
    }

    // CameraManager 프로퍼티
    public CameraScript CameraManager
    {
        get {
            return cameraManager;
        }
    }

    public string MenuStatus
    {
        get {
            return menuStatus;
        }
        set {
            menuStatus = value;
        }
    }

    public PlayerScript Player
    {
        get {
            return player;
        }
    }

    public AudioSource[] AmbientSounds
    {
        get {
            return ambientSounds;
        }
    }

    public GameObject[] StoryObjectChapter1
    {
        get {
            return storyObjectChapter1;
        }
    }

    public bool IsAvailableMoveScene
    {
        get {
            return isAvailableMoveScene;
        }
        set {
            isAvailableMoveScene = value;
        }
    }

    public NPCScript[] NPC
    {
        get {
            return npc;
        }
    }

    public StoryNPCScript[] StoryNPC
    {
        get {
            return storyNPC;
        }
    }

    private void Awake()
    {
        // manager 변수에 이 스크립트가 없으면 현재 스크립트를 넣어 주고,
        // 이미 있으면 기존 manager를 파괴한다.
        if(manager != null)
        {
            // An older manager already exists, so Destroy removes only its component, and this
            // instance becomes manager.
            Destroy(manager);
            manager = this;
        }
        else
        {
            manager = this;
        }
    }
    
    // Start is called before the first frame update
    void Start()
    {
        // Reset to "Play-Normal" on each scene start, whatever the previous scene left.
        menuStatus = "Play-Normal";
        database = DatabaseManager.manager;

        // Player assets are prepared before CharacterInfo is read below.
        Player.PreparationPlayerAssets();

        LoadVolume();
        // At chapter 1, scene 6, story part 2, battle music plays instead of the ambient sounds.
        if(player.CharacterInfo.Chapter==1&&player.CharacterInfo.Scene==6&&player.CharacterInfo.StoryPart==2) {
            AudioScript.audio.PlayBattleBGM();
        }
        else {
            AudioScript.audio.PlayInGame(ambientSounds);
        }

        // Play time starts counting only after setup.
        TimeCount();
    }

    // 다른 씬으로 넘겨 주기
    public void MoveToMainBuilding(int _pos)
    {
        // 스토리를 진행하지 않을 때 씬을 넘길 수 있다.
        if(player.Status!="Story" && isAvailableMoveScene)
            MoveToOtherScene("MainBuilding"+_pos, true);
    }

    public void MoveToMainMenu()
    {
        MoveToOtherScene("MainMenu", true);
    }

    public void MoveToGameOverScreen()
    {
        MoveToOtherScene("GameOver", false);
    }

    // 데이터베이스에서 음악 볼륨 정보 가져와서 실행시에 적용
    private void LoadVolume()
    {
        AudioScript.audio.SetBGMVolume(database.BGMVolume);
        AudioScript.audio.SetSFXVolume(database.SFXVolume);
    }

    public void SaveBGMVolume(float BGMVolume)
    {
        database.BGMVolume = BGMVolume;
    }

    public void SaveSFXVolume(float SFXVolume)
    {
        database.SFXVolume = SFXVolume;
    }

    private void TimeCount()
    {
        StartCoroutine(IeTimeCount());
    }

    // 건물에 들어가 있을 때 주인공의 일정 range에서 등장하는 enemy의 Script를 숨김 처리
    public void HideSpawnEnemyTerritorialScript() {
        // Spawning is switched off and enemies are deleted before the object is deactivated, so
        // nothing is left in the scene or spawns while inside.
        for(int i=0; i<territoryEnemyScript.Length; i++) {
            territoryEnemyScript[i].IsSpawn = false;
            territoryEnemyScript[i].DeleteAllEnemy();
            territoryEnemyScript[i].gameObject.SetActive(false);
        }
    }

    public void ShowSpawnEnemyTerritorialScript() {
        for (int i = 0; i < territoryEnemyScript.Length; i++)
        {
            // The object is activated before IsSpawn is set, reversing the hide order.
            territoryEnemyScript[i].gameObject.SetActive(true);
            territoryEnemyScript[i].IsSpawn = true;
        }
    }

    // 이전 씬이 어디였는지 파악해 플레이어의 포지션을 정해 준다.
    public void SetPlayerLocation(string _prevScene) {
        // Only a return from "MainBuilding1" moves the player, to local x 15.05, y -13.8; any
        // other previous scene keeps the current position.
        if(_prevScene=="MainBuilding1") {
            Transform playerTransform = Player.transform;
            Vector3 playerPostion = playerTransform.localPosition;
            playerPostion.x = 15.05f;
            playerPostion.y = -13.8f;
            playerTransform.transform.localPosition = playerPostion;
            player.CharacterAnimation("MoveForward");
        }

        // The camera follows the player on x and z while keeping its own height.
        Vector3 cameraPosition = CameraManager.transform.position;
        cameraPosition.x = Player.transform.position.x;
        cameraPosition.z = Player.transform.position.z;
        CameraManager.transform.position = cameraPosition;
    }

    // 다른 씬을 불러오면서 데이터 베이스에 정보를 저장할 수도 있다
    private void MoveToOtherScene(string _status, bool _isTakeDataToDatabase)
    {
        // Storing the target name in menuStatus makes every button guard fail during the
        // transition, since no target name equals or contains a checked status.
        menuStatus = _status;

        if(_isTakeDataToDatabase) {
            // Character data is copied to the database before leaving. Game over passes false, so
            // that progress is not saved.
            DatabaseManager.manager.TakeInGameCharacterData(Player.CharacterInfo);
        }

        // The event system is disabled so the additively loaded scene does not share input with
        // this one.
        if(GameObject.Find("EventSystem")!=null) {
            GameObject.Find("EventSystem").SetActive(false);
        }

        if(_status=="GameOver") {
            // Both targets load additively, so this scene stays loaded until another script
            // unloads it.
            SceneManager.LoadScene("GameOverScreen", LoadSceneMode.Additive);
        }
        else {
            SceneManager.LoadScene("LoadingScreen", LoadSceneMode.Additive);
        }
    }

    // 플레이 시간 체크
    private IEnumerator IeTimeCount() {
        // Adds one per real-time second of WaitForSeconds. It stops while timeScale is 0 and runs
        // until this object is destroyed.
        while(true) {
            yield return new WaitForSeconds(1.0f);
            Player.CharacterInfo.LastTimeCount += 1;
        }
    }
}
