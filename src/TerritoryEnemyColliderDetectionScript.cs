/*
 * Holds serialized references to one territory enemy and three character scripts, each exposed
 * through a read-only property so code that finds this component can reach them. Nothing here
 * assigns them at runtime.
 */
using UnityEngine;

public class TerritoryEnemyColliderDetectionScript : MonoBehaviour
{
    [SerializeField]
    TerritoryEnemyScript enemy;
    [SerializeField]
    DorzanScript dorzan;
    [SerializeField]
    FireLordScript firelord;
    [SerializeField]
    DamienTrevilScript damien;

    public TerritoryEnemyScript Enemy
    {
        get { return enemy; }
    }

    public DorzanScript Dorzan
    {
        get { return dorzan; }
    }

    public FireLordScript FireLord
    {
        get { return firelord; }
    }

    public DamienTrevilScript Damien
    {
        get { return damien; }
    }
}
