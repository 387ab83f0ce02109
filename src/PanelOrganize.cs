/*
 * Builds and runs a panel, opened while the game is paused, that shows the player's buildings and
 * their two skills, player stats, a time bar with markers, a minimap of the current scenario's
 * countries and an achievement list. OnInitDone pauses the game and hides the main map. InitData
 * then prepares the minimap and achievement rows from DBMgr and GameMgr data. InitUI runs 0.1
 * seconds later and fills the building list in a coroutine, after which the detail and player
 * widgets are looked up and filled. ClickButton routes clicks by GameObject name, unlocks skills
 * and refreshes the views. BtnBack shows the map again and resumes the game only if it was running
 * when the panel opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PanelOrganize : PanelBase
{
	private GameObject buildingPrefab;
	private Transform buildingScrollView;
	private UISprite sprDetailIconBuilding;
	private UISprite sprDetailIconSkill1;
	private UISprite sprDetailIconSkill2;
	private UISprite sprDetailIconSkillLock1;
	private UISprite sprDetailIconSkillLock2;
	private UILabel lblDetailNameSkill1;
	private UILabel lblDetailNameSkill2;
	private UILabel lblDetailDescSkill1;
	private UILabel lblDetailDescSkill2;
	private Transform uiUnlockSkill1;
	private Transform uiUnlockSkill2;
	private UILabel lblUnlockPriceSkill1;
	private UILabel lblUnlockPriceSkill2;
	private UISprite sprDetailLockSkill1;
	private UISprite sprDetailLockSkill2;

	private UILabel lblPlayerPoint;
	private UILabel lblPlayerStability;
	private UILabel lblPlayerProgress;
	private UILabel lblCounterValue;
	private UISprite sliderPlayerStability;
	private UISprite sliderPlayerProgress;
	private UISprite sliderPlayerCounterValue;
	private UILabel lblLeftCountryCount;

	private Transform uiMapOpen;
	private Transform uiMapClose;
	private Transform uiAchieveOpen;
	private Transform uiAchieveClose;
	private GameObject prefabAchieveElement;

	private PlayerModel playerData;
	/// <summary>
	/// Row whose detail is shown. Its background tint is cleared while selected and set back to
	/// white when another row is chosen, and the Skill1/Skill2 clicks act on its building.
	/// </summary>
	private OrganizeBuildingElement selectedBuilding;
	/// <summary>
	/// Filled by InitBuildingScroll in buildingList order; its first entry becomes the initial
	/// selection.
	/// </summary>
	private List<OrganizeBuildingElement> buildingElementList;
	/// <summary>
	/// Pause state captured before this panel pauses the game, so BtnBack resumes play only when
	/// the game was running beforehand.
	/// </summary>
	private bool isPaused;
	/// <summary>
	/// Achievements for the current scenario id, set in InitTitle and read by InitAchievementList.
	/// </summary>
	private Dictionary<uint, AchievementModel> achievementDic;

	//缩放组件
	public List<UITexture> litMapList = new List<UITexture>();
	private GameObject mapMoveGo;

	//地图图片数组
	public UITexture[] europeanMapG;
	public UITexture[] europeanMapW;
	public UITexture[] americasMapW;
	private UITexture mapTexture;      //区域底图  

	//国家信息配置表
	private List<CountryTemplate> countryTemplate = new List<CountryTemplate>();
	//成就数据配置表
	private List<AchievementModel> achievementTemplate = new List<AchievementModel>();
	//成就模板
	private List<AchievementTemplate> achievements = new List<AchievementTemplate>();
	//剧本列表
	private List<ScenarioModel> scenarioModels = new List<ScenarioModel>();
	//成就按钮
	private GameObject AchievementBtt;
	/// <summary>
	/// Sum of num over the scenario's achievements, and the part of that sum from completed ones,
	/// shown together as "now/total".
	/// </summary>
	private uint totalStar;
	private uint nowStar;
	//星星数量
	private UILabel starLabel;
	private List<GameObject> AchievementList = new List<GameObject>();

	public PanelOrganize()
	{
	}

	protected override void OnInitSkin()
	{
		SetMainSkinPath("NewUI/Common/PanelOrganize");
		_type = PanelType.PanelOrganize;
		base.OnInitSkin();
	}

	protected override void OnInitDone()
	{
		base.OnInitDone();
		InitData();
	
		// Invoke delays InitUI by 0.1 seconds, so until then the building list, detail widgets and
		// player widgets are unset.
		Invoke("InitUI", 0.1f);
	}

	private void InitData ()
	{
		playerData = GameMgr.instance.playerData;
		// Read before PauseGame so the pause state from before the panel opened is kept.
		isPaused = GameMgr.instance.gameData.isPaused;
		GameMgr.instance.PauseGame();
		MapMgr.instance.HideMap();

		// Scenario ids are offset by 10000, so id 10004 gives index 4, which CountMapShow treats
		// as the Americas map. The index points into the scenarioModels list, so
		// ParseConfiguration must run before the sorting, map and achievement steps, and MapStart
		// must run before CountMapShow.
		int scenarioIndex = (int)GameMgr.instance.gameData.scenarioId - 10000;
		//地图展示
		MapStart();
		//读表赋值
		ParseConfiguration();
		//整理成就数据
		SortAchievementTemplate(scenarioIndex);
		//按照index显示图片
		CountMapShow(scenarioIndex);
		//显示成就
		AchievementBttShow(scenarioIndex);
		AchievementShow(scenarioIndex);

		//判断缩放组件
		if (mapMoveGo.GetComponent<MapsShows>() == null)
		{
			// Added only when missing, so the map object never holds a second MapsShows.
			mapMoveGo.AddComponent<MapsShows>();
		}
	}

	private void InitUI()
	{
		// Runs as a coroutine so rows appear one at a time, while InitTitle and ShowTimeBar run
		// right away.
		StartCoroutine(InitBuildingScroll());
		InitTitle();
		ShowTimeBar();
	}

	private void InitTitle()
	{
		skinTransform.Find("PanelTittle/ScenarioIcon").GetComponent<UISprite>().spriteName = DBMgr.instance.mScenarioData.mScenarioTemplate.medal;

		uiMapOpen = skinTransform.Find("PanelTittle/PanelMapOpen");
		uiMapClose = skinTransform.Find("PanelTittle/PanelMapClose");
		uiAchieveOpen = skinTransform.Find("PanelTittle/PanelAchieveOpen");
		uiAchieveClose = skinTransform.Find("PanelTittle/PanelAchieveClose");
		prefabAchieveElement = skinTransform.Find("PanelTittle/PanelAchieveOpen/SVPanel/Element1").gameObject;
		// Keyed by scenarioId, whereas the achievement rows built in InitData use the scenario's
		// typeId.
		achievementDic = DBMgr.instance.userData.achievementList[GameMgr.instance.gameData.scenarioId];
		uiMapOpen.gameObject.SetActive(true);
		uiAchieveOpen.gameObject.SetActive(true);
		uiAchieveClose.gameObject.SetActive(true);

		uiMapClose.gameObject.SetActive(false);
		// Starts with the map view expanded and the achievement view scaled to zero; ShowMapInfo
		// and ShowAchieveInfo tween between these two states.
		uiAchieveOpen.localScale = Vector3.zero;
		uiMapOpen.localScale = Vector3.one;
	}

	private void ShowTimeBar()
	{
		UISprite barNow = skinTransform.Find("PanelTime/NowTime").GetComponent<UISprite>();
		Transform traNow = skinTransform.Find("PanelTime/NowTime/Now");
		GameObject goPrefab = skinTransform.Find("PanelTime/NowTime/DeadCountry1").gameObject;
		// The template marker is hidden and cloned once per progress entry.
		goPrefab.SetActive(false);
		// Remaining time in days, split into 365-day years; the int cast applies to left before
		// the division, so a left of 800 gives 2 years and 70 days.
		float left = GameMgr.instance.gameData.gameFinishTime - GameMgr.instance.gameData.gameTime;
		int leftYear = (int)left / 365;
		int leftDay = (int)left % 365;
		skinTransform.Find("PanelTime/ScenarioTime/Label").GetComponent<UILabel>().text = DBMgr.instance.GetStrByName("CODE_HOME_LEFTTIME") + leftYear + DBMgr.instance.GetStrByName("CODE_ORGANIZE_YEAR") + leftDay + DBMgr.instance.GetStrByName("CODE_ORGANIZE_DAY");
		// The elapsed fraction fills the bar and places the Now marker along 630 units. With a
		// finish time of 3650 and 800 left, the fraction is about 0.78 and the marker y is about
		// 493.
		barNow.fillAmount = 1 - left / GameMgr.instance.gameData.gameFinishTime;
		traNow.transform.localPosition = new Vector3(0, (1 - left / GameMgr.instance.gameData.gameFinishTime) * 630, 0);

		foreach (KeyValuePair<float, CountryModel> kv in GameMgr.instance.playerData.progress)
		{
			GameObject go = GameObject.Instantiate(goPrefab);
			go.transform.SetParent(goPrefab.transform.parent);
			go.transform.localScale = Vector3.one;
			// Each entry's float key is a time placed on the same 630-unit scale, so its marker
			// lines up with the Now marker.
			go.transform.localPosition = new Vector3(goPrefab.transform.localPosition.x, kv.Key / GameMgr.instance.gameData.gameFinishTime * 630, 0);
			go.SetActive(true);
			go.name = "DeadCountry";
			OrganizeDeadElement element = go.AddComponent<OrganizeDeadElement>();
			element.Init(kv.Key, kv.Value);
		}
	}

	/// <summary>
	/// Stacks one row per achievement 90 units apart and labels the header with completed num over
	/// total num. It needs prefabAchieveElement and achievementDic from InitTitle.
	/// </summary>
	private void InitAchievementList()
	{
		Transform trans = skinTransform.Find("PanelTittle/PanelAchieveOpen/SVPanel");
		Vector3 temp = prefabAchieveElement.transform.localPosition;
		int i = 0;
		uint albumGet = 0;
		uint albumCount = 0;
		foreach (AchievementModel achieve in achievementDic.Values)
		{
			GameObject go = GameObject.Instantiate(prefabAchieveElement);
			go.transform.SetParent(trans);
			go.transform.localPosition = new Vector3(temp.x, temp.y - 90 * i, temp.z);
			go.transform.localScale = Vector3.one;

			go.name = "AchievementElement";
			go.SetActive(true);

			go.GetComponent<UISprite>().spriteName = achieve.templateData.icon;
			go.transform.Find("Name").GetComponent<UILabel>().text = achieve.templateData.name;
			go.transform.Find("Desc").GetComponent<UILabel>().text = achieve.templateData.desc;

			albumCount += achieve.templateData.num;
			if (achieve.isComplete)
			{
				go.transform.Find("Done/Label").gameObject.SetActive(false);
				go.transform.Find("Done").GetComponent<UISprite>().spriteName = "image_citycapital";
				albumGet = albumGet + achieve.templateData.num;
			}
			else
			{
				go.transform.Find("Done/Label").GetComponent<UILabel>().text = "x" + achieve.templateData.num;
				go.transform.Find("Done").GetComponent<UISprite>().spriteName = "image_citycapitaldark";
			}
			i++;
		}

		skinTransform.Find("PanelTittle/PanelAchieveOpen/Tittle/Sprite/Num").GetComponent<UILabel>().text = albumGet + "/" + albumCount;
	}

	private void ShowMapInfo()
	{
		uiMapClose.gameObject.SetActive(false);
		uiAchieveClose.gameObject.SetActive(true);
		// Both tweens take 0.3 seconds; the Close objects are toggled at once, before the tweens
		// finish.
		uiMapOpen.DOScale(1, 0.3f);
		uiAchieveOpen.DOScale(0, 0.3f);
	}

	private void ShowAchieveInfo()
	{
		uiMapClose.gameObject.SetActive(true);
		uiAchieveClose.gameObject.SetActive(false);
		uiMapOpen.DOScale(0, 0.3f);
		uiAchieveOpen.DOScale(1, 0.3f);
	}

	/// <summary>
	/// 在协程中初始化建筑
	/// </summary>
	private IEnumerator InitBuildingScroll()
	{
		buildingElementList = new List<OrganizeBuildingElement>();

		buildingPrefab = skinTransform.Find("PanelBuildings/SVPanel/Building1").gameObject;
		buildingScrollView = skinTransform.Find("PanelBuildings/SVPanel");
		// The template is hidden so only clones show; each clone sits 90 units lower per index.
		buildingPrefab.SetActive(false);

		for (int i = 0; i < GameMgr.instance.playerData.buildingList.Count; i++)
		{
			GameObject go = GameObject.Instantiate(buildingPrefab);
			go.transform.SetParent(buildingScrollView);
			go.transform.localPosition = new Vector3(buildingPrefab.transform.localPosition.x, buildingPrefab.transform.localPosition.y - i * 90, 0);
			go.transform.localScale = Vector3.one;
			// ClickButton matches the name "BuildingElement" to route row clicks, so the two must
			// stay the same.
			go.name = "BuildingElement";
			go.SetActive(true);
			UIEventListener listener = UIEventListener.Get(go);
			// Rows get ClickButton directly through NGUI's UIEventListener rather than through
			// OnClick.
			listener.onClick += ClickButton;

			OrganizeBuildingElement element = go.AddComponent<OrganizeBuildingElement>();
			element.Init(GameMgr.instance.playerData.buildingList[i]);
			buildingElementList.Add(element);
			// Waits 0.05 seconds per row, so 10 buildings take about half a second before the
			// detail appears.
			yield return new WaitForSeconds(0.05f);
		}

		// Detail and player widgets are looked up only after all rows exist. InitDetailInfo
		// selects the first row, so buildingList needs at least one entry.
		InitDetailInfo();
		InitPlayerInfo();
		yield return null;
	}

	private void InitPlayerInfo()
	{
		lblPlayerPoint = skinTransform.Find("PanelBuildings/Point/PointIcon/Num").GetComponent<UILabel>();
		lblPlayerProgress = skinTransform.Find("PanelLeft/PanelDownSection/Progress/Label").GetComponent<UILabel>();

		lblCounterValue = skinTransform.Find("PanelLeft/PanelRightSection/Attention/Num").GetComponent<UILabel>();
		sliderPlayerStability = skinTransform.Find("PanelLeft/PanelRightSection/Texture8").GetComponent<UISprite>();
		sliderPlayerProgress = skinTransform.Find("PanelLeft/PanelDownSection/Texture11").GetComponent<UISprite>();
		sliderPlayerCounterValue = skinTransform.Find("PanelLeft/PanelRightSection/Texture7").GetComponent<UISprite>();
		lblLeftCountryCount = skinTransform.Find("PanelTittle/PanelMapOpen/XPanel/Remain/Num").GetComponent<UILabel>();

		ShowPlayerInfo();
	}

	private void InitDetailInfo()
	{
		sprDetailIconBuilding = skinTransform.Find("PanelBuildings/BuildingInfo/Icon").GetComponent<UISprite>();
		sprDetailIconSkill1 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill1/BgUnLock").GetComponent<UISprite>();
		sprDetailIconSkill2 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill2/BgUnLock").GetComponent<UISprite>();
		sprDetailIconSkillLock1 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill1/BgLock").GetComponent<UISprite>();
		sprDetailIconSkillLock2 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill2/BgLock").GetComponent<UISprite>();
		lblDetailNameSkill1 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill1/Name/Label").GetComponent<UILabel>();
		lblDetailNameSkill2 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill2/Name/Label").GetComponent<UILabel>();
		lblDetailDescSkill1 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill1/Label").GetComponent<UILabel>();
		lblDetailDescSkill2 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill2/Label").GetComponent<UILabel>();
		uiUnlockSkill1 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill1/Unlock");
		uiUnlockSkill2 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill2/Unlock");
		lblUnlockPriceSkill1 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill1/Unlock/Label").GetComponent<UILabel>();
		lblUnlockPriceSkill2 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill2/Unlock/Label").GetComponent<UILabel>();
		sprDetailLockSkill1 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill1/Lock").GetComponent<UISprite>();
		sprDetailLockSkill2 = skinTransform.Find("PanelBuildings/BuildingInfo/Skill2/Lock").GetComponent<UISprite>();

		ShowBuildingDetail(buildingElementList[0]);
	}

	private void ShowPlayerInfo()
	{
		lblPlayerPoint.text = playerData.actionPoint.ToString();
		// Percent of countries in progress; 3 of 12 gives "25%".
		lblPlayerProgress.text = (playerData.progress.Count * 100.0f / GameMgr.instance.mCountryList.Count).ToString() + "%";
		lblCounterValue.text = playerData.counter.ToString();
		// Stability is measured against the scenario's cultComplete value.
		sliderPlayerStability.fillAmount = playerData.stability / DBMgr.instance.mScenarioData.mScenarioTemplate.cultComplete;
		sliderPlayerProgress.fillAmount = playerData.progress.Count / (float)GameMgr.instance.mCountryList.Count;
		// The counter is read out of 100 and clamped, so 150 fills the bar fully.
		sliderPlayerCounterValue.fillAmount = Mathf.Clamp(playerData.counter / 100.0f, 0, 1);
		// Countries not yet in progress.
		lblLeftCountryCount.text = (GameMgr.instance.mCountryList.Count - playerData.progress.Count).ToString();
	}

	private void ShowBuildingDetail(OrganizeBuildingElement element)
	{
		BuildingModel building = element.buildingData;

		// Clears the tint of the previous selection before tinting the new one.
		if (selectedBuilding != null)
		{
			selectedBuilding.transform.Find("Background/Color").GetComponent<UISprite>().color = Color.white;
		}
		selectedBuilding = element;
		element.transform.Find("Background/Color").GetComponent<UISprite>().color = Color.clear;

		// Expects each building to have at least two skills; only the first two are shown.
		SkillModel skill1 = building.skillList[0];
		SkillModel skill2 = building.skillList[1];

		sprDetailIconBuilding.spriteName = building.templateData.icon;

		// An enabled skill shows its icon and hides the lock and price. A disabled one shows the
		// lock, the lock background and the unlock price taken from enableCost.
		if (skill1.isEnabled)
		{
			sprDetailIconSkill1.gameObject.SetActive(true);
			sprDetailIconSkillLock1.gameObject.SetActive(false);
			sprDetailIconSkill1.spriteName = skill1.templateData.skillIcon;
			sprDetailLockSkill1.gameObject.SetActive(false);
			uiUnlockSkill1.gameObject.SetActive(false);
		}
		else
		{
			sprDetailIconSkill1.gameObject.SetActive(false);
			sprDetailLockSkill1.gameObject.SetActive(true);
			sprDetailIconSkillLock1.gameObject.SetActive(true);
			uiUnlockSkill1.gameObject.SetActive(true);
			lblUnlockPriceSkill1.text = skill1.enableCost.ToString();
		}
		lblDetailNameSkill1.text = skill1.templateData.skillName;
		// Joins skillResult, skillAttention and duration on three lines, each behind a fixed
		// Chinese caption.
		lblDetailDescSkill1.text = "效果 " + skill1.templateData.skillResult + "\n警戒 " + skill1.templateData.skillAttention + "\n耗时 " + skill1.templateData.duration;


		if (skill2.isEnabled)
		{
			sprDetailIconSkill2.gameObject.SetActive(true);
			sprDetailIconSkillLock2.gameObject.SetActive(false);
			sprDetailIconSkill2.spriteName = skill2.templateData.skillIcon;
			sprDetailLockSkill2.gameObject.SetActive(false);
			uiUnlockSkill2.gameObject.SetActive(false);
		}
		else
		{
			sprDetailIconSkill2.gameObject.SetActive(false);
			sprDetailLockSkill2.gameObject.SetActive(true);
			sprDetailIconSkillLock2.gameObject.SetActive(true);
			uiUnlockSkill2.gameObject.SetActive(true);
			lblUnlockPriceSkill2.text = skill2.enableCost.ToString();
		}
		lblDetailNameSkill2.text = skill2.templateData.skillName;
		lblDetailDescSkill2.text = "效果 " + skill2.templateData.skillResult + "\n警戒 " + skill2.templateData.skillAttention + "\n耗时 " + skill2.templateData.duration;


	}

	protected override void OnClick(GameObject click)
	{
		// Panel-level clicks go through base handling first, then through the same name dispatch
		// used by the building rows.
		base.OnClick(click);
		ClickButton(click);
	}

	private void ClickButton(GameObject click)
	{
		Log.Debug("click " + click.name);
		// Press feedback: scales to 0.9 over 0.1 seconds, then back to 1.
		click.transform.DOScale(0.9f, 0.1f).OnComplete(() =>
		{
			click.transform.DOScale(1f, 0.1f);
		});

		// Dispatch compares the clicked object's name, so names in the skin and in
		// InitBuildingScroll decide which branch runs.
		if (click.name == "BtnBack")
		{
			if (!isPaused)
			{
				GameMgr.instance.RestoreGame();
			}
			MapMgr.instance.ShowMap();
			Close();
		}
		else if (click.name == "BuildingElement")
		{
			ShowBuildingDetail(click.GetComponent<OrganizeBuildingElement>());
		}
		else if (click.name == "Skill1")
		{
			// The argument 0 or 1 selects the skill slot. The detail and player views are
			// refreshed only when UnLockSkill returns true, so they reflect the change.
			if (selectedBuilding.buildingData.UnLockSkill(0))
			{
				ShowBuildingDetail(selectedBuilding);
				ShowPlayerInfo();
			}
		}
		else if (click.name == "Skill2")
		{
			if (selectedBuilding.buildingData.UnLockSkill(1))
			{
				ShowBuildingDetail(selectedBuilding);
				ShowPlayerInfo();
			}
		}
		else if (click.name == "Map")
		{
			ShowMapInfo();
		}
		else if (click.name == "Achieve")
		{
			ShowAchieveInfo();
		}
	}


	/// <summary>
	/// 显示地图	
	/// </summary>
	private void MapStart()
	{
		mapTexture = skinTransform.Find("PanelTittle/PanelMapOpen/Map").GetComponent<UITexture>();
		mapMoveGo = skinTransform.Find("PanelTittle/PanelMapOpen/XPanel/Line2").gameObject;
		// Passing true to GetComponentsInChildren includes inactive children, so hidden textures
		// are collected too.
		europeanMapG = skinTransform.Find("PanelTittle/PanelMapOpen/EuropeanMapG").GetComponentsInChildren<UITexture>(true);
		europeanMapW = skinTransform.Find("PanelTittle/PanelMapOpen/EuropeanMapW").GetComponentsInChildren<UITexture>(true);
		americasMapW = skinTransform.Find("PanelTittle/PanelMapOpen/AmericasMapW").GetComponentsInChildren<UITexture>(true);
		// Grey European layers are shown and both lit layer sets are hidden.
		for (int i = 0; i < europeanMapG.Length; i++)
		{
			europeanMapG[i].gameObject.SetActive(true);
		}

		for (int i = 0; i < europeanMapW.Length; i++)
		{
			europeanMapW[i].gameObject.SetActive(false);
			europeanMapW[i].alpha = 1;
		}

		for (int i = 0; i < americasMapW.Length; i++)
		{
			americasMapW[i].gameObject.SetActive(false);
			americasMapW[i].alpha = 1;
		}

	}




	/// <summary>
	/// 国家开启
	/// </summary>
	private void CountMapShow(int index)
	{
		// The minimap background is loaded through PoolMgr using the scenario's minimapImage name.
		Texture2D currentMap = PoolMgr.instance.Load<Texture2D>("maps/minimap/map/" + scenarioModels[index].mScenarioTemplate.minimapImage, false);
		mapTexture.mainTexture = currentMap;

		// Resets every layer, hiding the lit ones at alpha 0, before marking the scenario's
		// countries.
		for (int i = 0; i < europeanMapG.Length; i++)
		{
			europeanMapG[i].gameObject.SetActive(true);
		}

		for (int i = 0; i < europeanMapW.Length; i++)
		{
			europeanMapW[i].gameObject.SetActive(false);
			europeanMapW[i].alpha = 0;
		}

		for (int i = 0; i < americasMapW.Length; i++)
		{
			americasMapW[i].gameObject.SetActive(false);
			americasMapW[i].alpha = 0;
		}

		// Both lists are rebuilt on every call.
		countryTemplate.Clear();
		litMapList.Clear();
		//判断当前地区开启哪些国家
			foreach (CountryTemplate t in scenarioModels[index].mCountryTemplates.Values)
			{
				countryTemplate.Add(t);
			}

		// Matches by texture name: a country whose minimapCountry equals the name of the grey
		// texture at position j lights europeanMapW[j], so the grey and lit children must be in
		// the same order.
		if (index != 4)   //欧洲地图显示
		{
			for (int i = 0; i < countryTemplate.Count; i++)
			{
				for (int j = 0; j < europeanMapG.Length; j++)
				{
					if (countryTemplate[i].minimapCountry == europeanMapG[j].name)
				{
					//灰色地图不显示，亮色地图显示
					europeanMapG[j].gameObject.SetActive(false);
					europeanMapW[j].gameObject.SetActive(true);
					europeanMapW[j].alpha = 0;
					// Lit textures keep alpha 0 and are gathered in litMapList.
					litMapList.Add(europeanMapW[j]);
				}
				}
			}
		}
		else if(index == 4)
		{
			// Index 4 hides every European grey layer and lights only the matching Americas
			// textures.
			for (int i = 0; i < europeanMapG.Length; i++)
			{
				europeanMapG[i].gameObject.SetActive(false);

			}
			litMapList.Clear();
			for (int i = 0; i < countryTemplate.Count; i++)
			{
				for (int j = 0; j < americasMapW.Length; j++)
				{
					if (countryTemplate[i].minimapCountry == americasMapW[j].name)
				{
					//灰色地图不显示，亮色地图显示
					americasMapW[j].gameObject.SetActive(true);
					americasMapW[j].alpha = 0;
						litMapList.Add(americasMapW[j]);
					}
				}
			}
		}
	}






	private void ParseConfiguration()
	{
		// Copies scenarios in dictionary enumeration order, and scenarioIndex indexes into this
		// list.
		foreach (ScenarioModel scenario in DBMgr.instance.scenarioModels.Values)
		{
			scenarioModels.Add(scenario);
		}
	}
	/// <summary>
	/// 整理成就
	/// </summary>
	private void SortAchievementTemplate(int index)
	{
		achievementTemplate.Clear();
		// Only the entry whose key equals the scenario's typeId is copied.
		foreach (KeyValuePair<uint, Dictionary<uint, AchievementModel>> p in DBMgr.instance.userData.achievementList)
		{
			//找到当前剧本对应类型的成就
			if (p.Key == scenarioModels[index].mScenarioTemplate.typeId)
			{
				foreach (AchievementModel am in DBMgr.instance.userData.achievementList[scenarioModels[index].mScenarioTemplate.typeId].Values)
				{
					achievementTemplate.Add(am);
				}
			}
		}
		//重新排序
		for (int i = 0; i < achievementTemplate.Count; i++)
		{
			// Each pass swaps any completed entry with the one after it, so completed entries
			// drift toward the end. After Count passes every completed entry follows the
			// incomplete ones, which keep their relative order: [done A, open B, done C, open D]
			// ends as B, D and then the two done entries.
			for (int j = 0; j < achievementTemplate.Count - 1; j++)
			{
				if (achievementTemplate[j].isComplete)
				{
					AchievementModel temp = achievementTemplate[j];
					achievementTemplate[j] = achievementTemplate[j + 1];
					achievementTemplate[j + 1] = temp;
				}
			}
		}
	}


	/// <summary>
	/// 创建成就按钮
	/// </summary>
	private void AchievementBttShow(int index)
	{
		starLabel = skinTransform.Find("PanelTittle/PanelAchieveOpen/Tittle/Sprite/Num").GetComponent<UILabel>();

		AchievementBtt = skinTransform.Find("PanelTittle/PanelAchieveOpen/SVPanel/Element1").gameObject;
		// Makes one clone per achievement of the scenario's type, placed at x -157 and stepping
		// down 90 units from y 65; Element1 itself is left in place.
		for (int i = 0; i < DBMgr.instance.userData.achievementList[scenarioModels[index].mScenarioTemplate.typeId].Count; i++)
		{
			GameObject go = GameObject.Instantiate(AchievementBtt);
			go.transform.parent = AchievementBtt.transform.parent;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3(-157, 65 - i * 90);

			AchievementList.Add(go);

		}
	}

	private void AchievementShow(int index)
	{

		for (int i = 0; i < AchievementList.Count; i++)
		{
			
				AchievementList[i].SetActive(false);
		}
		for (int i = 0; i < AchievementList.Count; i++)
		{
			AchievementList[i].SetActive(true);
		}
		totalStar = 0;
		// Total num over all of the scenario's achievements.
		for (int i = 0; i < achievementTemplate.Count; i++)
		{
			totalStar += achievementTemplate[i].templateData.num;
		}

		// Row i shows achievementTemplate[i]. Both counts come from the same achievementList
		// entry, so their lengths match.
		for (int i = 0; i < AchievementList.Count; i++)
		{
			AchievementList[i].SetActive(true);
			AchievementList[i].transform.Find("Check").gameObject.SetActive(false);
			AchievementList[i].transform.Find("Done").gameObject.SetActive(false);
			// Completed rows show Check and a name and description prefixed with an NGUI color
			// tag. Open rows show Done instead.
			if (achievementTemplate[i].isComplete)
			{
				AchievementList[i].transform.Find("Check").gameObject.SetActive(true);
				AchievementList[i].transform.Find("Name").GetComponent<UILabel>().text = "[12EE00FF]" + achievementTemplate[i].templateData.name;
				AchievementList[i].transform.Find("Desc").GetComponent<UILabel>().text = "[12EE00FF]" + achievementTemplate[i].templateData.desc;
				nowStar += achievementTemplate[i].templateData.num;
			}
			else
			{
				AchievementList[i].transform.Find("Name").GetComponent<UILabel>().text = achievementTemplate[i].templateData.name;
				AchievementList[i].transform.Find("Done").gameObject.SetActive(true);
				AchievementList[i].transform.Find("Desc").GetComponent<UILabel>().text = achievementTemplate[i].templateData.desc;

			}
			// Every row's Done label shows its num, whether or not Done is visible.
			AchievementList[i].transform.Find("Done/Label").GetComponent<UILabel>().text = achievementTemplate[i].templateData.num.ToString();

			AchievementList[i].GetComponent<UISprite>().spriteName = achievementTemplate[i].templateData.icon;

		}

		// For example, nums 1, 2 and 3 with only the 2 completed gives "2/6".
		starLabel.text = nowStar + "/" + totalStar.ToString();
	}

}
