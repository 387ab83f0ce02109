/*
 * Runs the in-game pause menu. On init it records whether the game was already paused and then
 * pauses it. Each button click plays a short press animation before acting. The save, replay and
 * main-menu buttons hide the panel and open a confirm dialog: its confirm callbacks run the chosen
 * action, and its cancel callback shows the panel again. Closing resumes the game only if it was
 * running when the menu opened.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PanelMenu : PanelBase
{
	Timer timer;
	bool isPaused;
	protected override void OnInitSkin()
	{
		SetMainSkinPath("NewUI/Common/PanelMenu");
		_showStyle = PanelMgr.PanelShowStyle.Custom;
		_type = PanelType.PanelMenu;
		base.OnInitSkin();
	}
	protected override void OnInitDone()
	{
		base.OnInitDone();

		InitUI();
	}

	void InitUI()
	{
		// The pause state is read before PauseGame, so it reflects the game as it was before the
		// menu opened.
		isPaused = GameMgr.instance.gameData.isPaused;
		{
			GameMgr.instance.PauseGame();
		}
	}

	protected override void OnClick(GameObject click)
	{
		base.OnClick(click);

		ClickButton(click);
	}

	void ClickButton(GameObject click)
	{
		Log.Debug("click " + click.name);

		// Shrinks the clicked button to 0.9 scale over 0.1 seconds, then returns it to full size
		// over another 0.1 seconds.
		click.transform.DOScale(0.9f,0.1f).OnComplete(()=>{
			click.transform.DOScale(1f,0.1f);
		});
       
		if (click.name == "BtnClose") 
		{
			if (!isPaused)
			{
				GameMgr.instance.RestoreGame();
			}
			Close();
		}
        else if (click.name == "BtnSaving")
        {
			Hide();
			// Hide rather than Close keeps this panel and its captured pause state alive, so a
			// cancel in the dialog can bring it back through Show.
			TipsMgr.Instance.ShowTips(TipsType.TipsTextWithBtn,new object[]{string.Empty,DBMgr.instance.GetStrByName("CODE_MENU_IF_SAVE")});
			(TipsMgr.Instance.tips[TipsType.TipsTextWithBtn] as TipsTextWithBtn).OnConfirm += SaveAndQuit;
			(TipsMgr.Instance.tips[TipsType.TipsTextWithBtn] as TipsTextWithBtn).OnCancel += Show;
        }
        else if (click.name == "BtnReplay") 
		{
			Hide();
			TipsMgr.Instance.ShowTips(TipsType.TipsTextWithBtn,new object[]{DBMgr.instance.GetStrByName("CODE_MENU_RESTART"),DBMgr.instance.GetStrByName("CODE_MENU_IF_RESTART")}); 
			(TipsMgr.Instance.tips[TipsType.TipsTextWithBtn] as TipsTextWithBtn).OnConfirm += RestartGame;
			(TipsMgr.Instance.tips[TipsType.TipsTextWithBtn] as TipsTextWithBtn).OnConfirm += Close;
			(TipsMgr.Instance.tips[TipsType.TipsTextWithBtn] as TipsTextWithBtn).OnCancel += Show;
        }
        else if (click.name == "BtnMainMenu") 
		{
			Hide();
			TipsMgr.Instance.ShowTips(TipsType.TipsTextWithBtn,new object[]{DBMgr.instance.GetStrByName("CODE_MENU_EXITGAME"),DBMgr.instance.GetStrByName("CODE_MENU_IF_EXITGAME")});
			(TipsMgr.Instance.tips[TipsType.TipsTextWithBtn] as TipsTextWithBtn).OnConfirm += ExitGame;
			(TipsMgr.Instance.tips[TipsType.TipsTextWithBtn] as TipsTextWithBtn).OnConfirm += Close;
			(TipsMgr.Instance.tips[TipsType.TipsTextWithBtn] as TipsTextWithBtn).OnCancel += Show;
        }
	}

	public void RestartGame()
	{
		//重开的时候从全局表里取当前数据 不用像进游戏时取本地场景数据了
		uint scenarioTypeId = DBMgr.instance.mScenarioData.mScenarioTemplate.typeId;
		int level = GameMgr.instance.gameData.level;
		// Collects the type ids of the player's current buildings, so the restarted game gets the
		// same building set along with the current scenario and level.
		List<uint> buildingIds = new List<uint>();
		foreach(var item in GameMgr.instance.playerData.buildingList)
		{
			buildingIds.Add(item.typeId);
		}

		StartCoroutine(GameMgr.instance.CreateNewGame(scenarioTypeId,level,buildingIds));
		Close();
	}

	public void ClosePanel()
	{
		SceneMgr.instance.SwitchScene(SceneType.SceneLogin);
		Close();
	}

	public void Show()
	{
		skinTransform.gameObject.SetActive(true);
	}

	public void Hide()
	{
		skinTransform.gameObject.SetActive(false);
	}

	public void ExitGame()
	{
		GameMgr.instance.ExitGame();
	}

	public void SaveAndQuit()
	{
		// Saving runs before ExitGame so progress is written before leaving the game.
		GameMgr.instance.SaveGame();
		GameMgr.instance.ExitGame();
		Close();
	}
}
