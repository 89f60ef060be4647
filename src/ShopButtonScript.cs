/*
 * Forwards a touch to the linked MainBuildingButtonScript along with this object's position. The
 * inspector-set shop type picks the weapon, armor or, for Item, the potion shop handler.
 */
using UnityEngine;

public class ShopButtonScript : MonoBehaviour
{
    [SerializeField]private MainBuildingButtonScript btnScript;
    private enum shopType
    {
        Weapon,
        Armor,
        Item
    }
    [SerializeField]private shopType thisShopType;

    private void OnTouchDown()
    {
        ClickThis();
    }

    void ClickThis()
    {
        if (thisShopType == shopType.Weapon)
        {
            btnScript.ClickWeaponShop(transform.position);
        }
        else if (thisShopType == shopType.Armor)
        {
            btnScript.ClickArmorShop(transform.position);
        }
        else if (thisShopType == shopType.Item)
        {
            btnScript.ClickPotionShop(transform.position);
        }
    }
}
