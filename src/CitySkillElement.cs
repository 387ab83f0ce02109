/*
 * Displays one city skill as a slot of child sprites. Init finds those sprites by name, sets the
 * icon and the group background, then draws the cooldown. Country value-update events passed to
 * OnReceiveData add or remove a pooled "Buff" effect child, based on the country's plus check.
 * OnDestroy detaches that handler from the country's event.
 */
using UnityEngine;

public class CitySkillElement : MonoBehaviour {
    public SkillModel skillData;
    UISprite sprIcon;
    UISprite sprCd;
    UISprite sprCover;
    UISprite sprGroupBg;
    public GameObject elementGo;

    public CountryModel country;

    public void Init(SkillModel data ,GameObject go)
    {
        skillData = data;
        elementGo = go;

        // Children named Icon, Cover2, Cover1 and Background2 must exist, or Find returns null and
        // GetComponent throws.
        sprIcon = transform.Find ("Icon").GetComponent<UISprite> ();
        sprCd = transform.Find ("Cover2").GetComponent<UISprite> ();
        sprCover = transform.Find ("Cover1").GetComponent<UISprite> ();
        sprGroupBg = transform.Find ("Background2").GetComponent<UISprite> ();
		if (data.isEnabled)
        {
            sprIcon.spriteName = skillData.templateData.skillIcon;
            // Group values other than 1, 2 or 3 leave the background sprite as the prefab set it.
            if (data.group == 1)
            {
                sprGroupBg.spriteName = "icon_city_build_bg_basis";
            }
            else if (data.group == 2)
            {
                sprGroupBg.spriteName = "icon_city_build_bg_economic";
            }
            else if(data.group == 3)
            {
                sprGroupBg.spriteName = "icon_city_build_bg_army";
            }            
        }
        else
        {
            // Disabled skills show the icon name with an "_unlock" suffix and keep the default
            // group background.
            sprIcon.spriteName = skillData.templateData.skillIcon + "_unlock";
        }
        
        ShowCd();
	}

    public void ShowCd()
    {
        if (skillData.isCd)
        {
            float cd = skillData.templateData.skillCd;
            float finishTime = skillData.cdFinishTime;
            sprCd.gameObject.SetActive(true);
            sprCover.gameObject.SetActive(true);
            // The fill is the share of cooldown still left; for example, cd 10, finish time 50 and
            // game time 46 give 0.4.
            sprCd.fillAmount = (finishTime - GameMgr.instance.gameData.gameTime) / cd;
        }
        else
        {
            sprCd.gameObject.SetActive(false);
            sprCover.gameObject.SetActive(false);
        }
    }

    public void OnReceiveData(object obj, ValueUpdateEvenArgs args)
    {
        if (args.key == EventMessage.Event_Resistance_Change)
        {
            OnResistanceChange();
        }
    }

    public void OnResistanceChange()
    {
        if (country.CheckPlusResult(skillData))
        {
            // The child named "Buff" serves as the marker, so repeated events never stack a second
            // effect.
            if (transform.Find("Buff") != null)
            {
                return;
            }

            GameObject buffGo = PoolMgr.instance.Load<GameObject>("Effect/UI/effect_panelcity_skill_buff", false);
            GameObject clone = GameObject.Instantiate(buffGo);
            clone.transform.SetParent(transform);
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localScale = new Vector3(360, 360, 1);
            clone.name = "Buff";
        }
        else
        {
            if (transform.Find("Buff") == null)
            {
                return;
            }

            Destroy(transform.Find("Buff").gameObject);
            
        }
    }

    public void OnDestroy()
    {
        country.ValueUpdateEvent -= OnReceiveData;
    }
}
