/*
 * Holds the archer's normal-attack setup. When OnTouchDrag is invoked, it fires through
 * PlayerAttack.Attack with the pivot, arrow prefab, parent, a fixed force of 5 and the crosshair.
 * The getters expose the same values read-only.
 */
using UnityEngine;

public class PlayerArcherAttackScript : MonoBehaviour {

    [SerializeField] PlayerAttack playerAtk;
    [SerializeField] GameObject arrow;
    [SerializeField] Transform pivot;
    [SerializeField] Transform parent;
    [SerializeField] Transform crosshair;

    float force = 5f;

    public GameObject Arrow { get { return arrow; } }
    public Transform Pivot { get { return pivot; } }
    public Transform Parent { get { return parent; } }
    public Transform Crosshair { get { return crosshair; } }
    public float Force { get { return force; } }

    void OnTouchDrag() {
        playerAtk.Attack(pivot, arrow, parent, force, crosshair);
    }

}
