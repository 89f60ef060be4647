/*
 * Drives the swordsman's basic sword attack and turns its hits into pushes through the shared
 * PlayerAttack component. OnTouchDrag hands the sword collider, pivot and slash animator to
 * PlayerAttack.Attack. SwordScript then reports each struck enemy back through the Hit methods,
 * and each of them applies the same push amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSwordmanAttackScript : MonoBehaviour
{
    [SerializeField] private PlayerAttack playerAtk;

    [SerializeField] private Animator slashAnim;
    
    [SerializeField] private Collider sword;
    
    [SerializeField] private Transform pivot;

    /// <summary>
    /// Push strength passed to PlayerAttack.HitEnemy for every target type; no damage value is
    /// passed alongside it here.
    /// </summary>
    private float pushEffectAmount = 0.5f;
    
    private int damage = 20;


    public Animator SlashAnim {
        get {
            return slashAnim;
        }
    }
    
    public Collider Sword {
        get {
            return sword;
        }
    }
    
    public Transform Pivot {
        get {
            return pivot;
        }
    }
    
    public int Damage {
        get {
            return damage;
        }
        set {
            damage = value;
        }
    }
    
    
    void Start() {
        // The sword collider starts disabled, so SwordScript's trigger receives nothing until
        // something enables it.
        sword.enabled = false;
    }
    
    void OnTouchDrag() {
        playerAtk.Attack(sword, pivot, slashAnim);
    }

    public void Hit(EnemyScript _enemy) {
        playerAtk.HitEnemy(_enemy, pushEffectAmount);
    }

    public void HitTerritoryEnemy(TerritoryEnemyScript _enemy) {
        playerAtk.HitEnemy(_enemy, pushEffectAmount);
    }
    
    public void HitDorzan(DorzanScript _dorzan) {
        playerAtk.HitEnemy(_dorzan, pushEffectAmount);
    }
    
    public void HitFireLord(FireLordScript _firelord) {
        playerAtk.HitEnemy(_firelord, pushEffectAmount);
    }
    
    public void HitDamien(DamienTrevilScript _damien) {
        playerAtk.HitEnemy(_damien, pushEffectAmount);
    }
}
