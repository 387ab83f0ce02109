/*
 * Shows the new-game panel, scaled in from the center; its buttons either close it or open an
 * external store page in the browser.
 */
using UnityEngine;

public class PanelNewGame : PanelBase
{
	Timer timer;
	protected override void OnInitSkin()
	{
		SetMainSkinPath("NewUI/Common/PanelNewGame");
		_showStyle = PanelMgr.PanelShowStyle.CenterScaleBigNomal;
		_type = PanelType.PanelNewGame;
		base.OnInitSkin();
	}
	protected override void OnInitDone()
	{
		base.OnInitDone();

		InitUI();
	}

	void InitUI()
	{
		
	}

	protected override void OnClick(GameObject click)
	{
		base.OnClick(click);

		ClickButton(click);
	}

	void ClickButton(GameObject click)
	{
		Log.Debug("click " + click.name);

		if (click.name == "BtnClose") 
		{
            // Close is ignored while a victory panel is registered with the panel manager, so this
            // panel stays open as long as that one exists.
            if (!PanelMgr.Instance.panels.ContainsKey(PanelType.PanelVictory))
            {
				Close();			
            }
		}
        else if (click.name == "BtnGetStandard")
        {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fullgame");
        }
        else if (click.name == "BtnGetFull")
        {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fullgame");
        }
	}
}
