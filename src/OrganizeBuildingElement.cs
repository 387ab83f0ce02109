/*
 * Binds a building to its row and shows the template's icon and name; the Icon and Name children
 * must exist, or Init throws.
 */
using UnityEngine;

/// <summary>
/// 组织界面的建筑
/// </summary>
public class OrganizeBuildingElement : MonoBehaviour
{
    public BuildingModel buildingData;

    public void Init(BuildingModel building)
    {
        buildingData = building;
        transform.Find("Icon").GetComponent<UISprite>().spriteName = building.templateData.icon;
        transform.Find("Name").GetComponent<UILabel>().text = building.templateData.name;
    }
}
