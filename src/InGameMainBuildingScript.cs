/*
 * Tracks a main building's health from 1000 down to 0 and eases its health bar toward the current
 * fraction each frame. At 0 it sets the in-game menu status to GameOver and shows the game-over
 * screen. Entering the building goes through the UI manager, and only while its buttons are
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMainBuildingScript : MonoBehaviour {

    [SerializeField] int indexMainBuilding;
    [SerializeField] Image healthBar;

    int health;
    int maxHealth = 1000;

    void Start() {
        health = maxHealth;
    }

    void Update() {
        if(healthBar != null) {
            // The factor 10·deltaTime closes about a sixth of the gap per frame at 60 fps. For
            // example, a fill of 1.0 heading to 0.9 becomes about 0.983.
            healthBar.fillAmount = Mathf.Lerp(healthBar.fillAmount, (float)health / maxHealth, 10f * Time.deltaTime);
        }
    }

    public void DecreaseHealth(int _amount) {
        health -= _amount;
        if(health < 0) {
            health = 0;
        }
        // Every call that leaves health at 0 repeats both game-over calls, including hits after it
        // already reached 0.
        if(health == 0) {
            InGameManager.manager.MenuStatus = "GameOver";
            InGameManager.manager.UIManager.ShowGameOver();
        }
    }

    void EnterMainBuilding() {
        if(InGameManager.manager.UIManager.IsBtnEnable) {
            AudioScript.audio.PlayGate();
            InGameManager.manager.UIManager.EnterMainBuilding(indexMainBuilding);
        }
    }

}
