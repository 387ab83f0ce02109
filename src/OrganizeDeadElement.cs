/*
 * Keeps a fallen country and its fall time for the timeline, and shows the country's image on this
 * object's sprite.
 */
using UnityEngine;

/// <summary>
/// 组织界面时间条上被推翻的国家
/// </summary>
public class OrganizeDeadElement : MonoBehaviour
{
    public float deadTime;
    public CountryModel countryData;

    public void Init(float time, CountryModel country)
    {
        deadTime = time;
        countryData = country;
        GetComponent<UISprite>().spriteName = country.templateData.image;
    }
}
