/*
 * Holds references to the UI texts and image for a tower's name, health, damage, attack speed,
 * type and picture. It exposes them read-only so other scripts can fill them in.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerPlayerStatusUserInterfaceScript : MonoBehaviour
{
    [SerializeField]
    private Text towerName;
    [SerializeField]
    private Text towerHealth;
    [SerializeField]
    private Text towerDamage;
    [SerializeField]
    private Text towerAttackSpeed;
    [SerializeField]
    private Text towerType;
    [SerializeField]
    private Image towerImg;

    // get set
    public Text TowerName { get { return towerName; } }
    public Text TowerHealth { get { return towerHealth; } }
    public Text TowerDamage { get { return towerDamage; } }
    public Text TowerAttackSpeed { get { return towerAttackSpeed; } }
    public Text TowerType { get { return towerType; } }
    public Image TowerImg { get { return towerImg; } }
}
