/*
 * Holds the inspector-assigned character sprites, animator controllers, tower prefabs and tower
 * images, plus fixed tower build cost tables, and exposes them through getters that
 * DatabaseManager reads.
 */
using UnityEngine;

public class GetCharacterAssetsScript : MonoBehaviour
{
	[SerializeField] Sprite swordmanMaleSprite;
	[SerializeField] Sprite swordmanFemaleSprite;
	[SerializeField] Sprite archerMaleSprite;
	[SerializeField] Sprite archerFemaleSprite;

	[SerializeField] RuntimeAnimatorController swordmanMaleAnim;
	[SerializeField] RuntimeAnimatorController swordmanFemaleAnim;
	[SerializeField] RuntimeAnimatorController archerMaleAnim;
	[SerializeField] RuntimeAnimatorController archerFemaleAnim;

	/// <summary>
	/// The row index is the tower type, and each name pairs with the same position in
	/// towerRequirementAmount: type 0 costs 30 Stone and 10 Wood, and type 1 costs 50 Stone and 30
	/// Metal.
	/// </summary>
	string[][] towerRequirementList=new string[2][]{
		new string[]{"Stone","Wood"},
		new string[]{"Stone","Metal"}
	};
	int[][] towerRequirementAmount=new int[2][]{
		new int[]{30,10},
		new int[]{50,30}
	};


	/// <summary>
	/// DatabaseManager indexes this by tower type, so the order here must match type ids 0 and 1.
	/// </summary>
	[SerializeField] GameObject[] listTower;
	[SerializeField] Sprite[] towerImage;


	#region properties
	public Sprite SwordmanMaleSprite {
		get{ return swordmanMaleSprite;}
	}

	public Sprite SwordmanFemaleSprite {
		get{ return swordmanFemaleSprite;}
	}

	public Sprite ArcherMaleSprite {
		get{ return archerMaleSprite;}
	}

	public Sprite ArcherFemaleSprite {
		get{ return archerFemaleSprite;}
	}

	public RuntimeAnimatorController SwordmanMaleAnim {
		get{ return swordmanMaleAnim;}
	}

	public RuntimeAnimatorController SwordmanFemaleAnim {
		get{ return swordmanFemaleAnim;}
	}

	public RuntimeAnimatorController ArcherMaleAnim {
		get{ return archerMaleAnim;}
	}

	public RuntimeAnimatorController ArcherFemaleAnim {
		get{ return archerFemaleAnim;}
	}

	/// <summary>
	/// These properties return the arrays themselves, so callers can change their contents.
	/// </summary>
	public GameObject[] ListTower {
		get{ return listTower;}
	}

	public string[][] TowerRequirementList {
		get{ return towerRequirementList;}
	}

	public int[][] TowerRequirementAmount {
		get{ return towerRequirementAmount;}
	}

	public Sprite[] TowerImage {
		get{ return towerImage;}
	}
	#endregion
}
