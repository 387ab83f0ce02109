/*
 * Drives the options panel: on open it highlights the stored language, then OnClick forwards each
 * button press to ClickButton, which dispatches on the clicked object's name. A language pick is
 * held in curLanguage and compared with the stored config language when BtnClose is pressed, where
 * a differing pick is applied and a tip is shown. The restore and debug-reset buttons open a
 * confirm tip whose OnConfirm event is bound to RestorePurchases or ResetData.
 */
using UnityEngine;

public class PanelOptionMenu : PanelBase
{
	Timer timer;
	string curLanguage;
	/// <summary>
	/// Set once a chosen language differs from the config at the time of the click. Nothing here
	/// clears it, so on close it is checked together with a fresh comparison.
	/// </summary>
	bool isLanChanged;
	protected override void OnInitSkin()
	{
		SetMainSkinPath("NewUI/Common/PanelOptionMenu");
		_showStyle = PanelMgr.PanelShowStyle.CenterScaleBigNomal;
		_type = PanelType.PanelOptionMenu;
		base.OnInitSkin();
	}
	protected override void OnInitDone()
	{
		base.OnInitDone();

		InitUI();
	}

	void InitUI()
	{
        // Painting with the stored language leaves isLanChanged false, because the comparison in
        // ChangeLanguage finds the two equal.
        curLanguage = DBMgr.instance.gameConfig.language;
		ChangeLanguage(curLanguage);

        if (GlobalDefine.mode == GameMode.RELEASE)
        {
			// Release builds hide the Chinese button, leaving only English selectable from this
			// panel.
			skinTransform.Find("Language/BtnChinese").gameObject.SetActive(false);
        }
	}

	void ShowLanguage(string cur)
	{
        if (cur == "en")
        {
			skinTransform.Find("Language/BtnEnglish/Background").gameObject.SetActive(true);
        }
        else if (cur == "cn")
        {
			skinTransform.Find("Language/BtnChinese/Background").gameObject.SetActive(true);
        }
	}

	/// <summary>
	/// Toggles the two button backgrounds and tints the chosen label green (RGB 0.25, 1, 0) while
	/// the other label turns white. Values other than "en" or "cn" only update isLanChanged.
	/// </summary>
	void ChangeLanguage(string lan)
	{
        if (DBMgr.instance.gameConfig.language != lan)
        {
			isLanChanged = true;	
        }

        if (lan == "en")
        {
			curLanguage = "en";
			skinTransform.Find("Language/BtnEnglish/Background").gameObject.SetActive(true);
			skinTransform.Find("Language/BtnChinese/Background").gameObject.SetActive(false);
			skinTransform.Find("Language/BtnEnglish/Label").GetComponent<UILabel>().color = new Color(0.25f,1f,0f,1f);
			skinTransform.Find("Language/BtnChinese/Label").GetComponent<UILabel>().color = Color.white;
        }
        else if (lan == "cn")
        {
			curLanguage = "cn";
			// Unlike "en", choosing "cn" calls ChangeLan straight away instead of waiting for
			// BtnClose.
			DBMgr.instance.gameConfig.ChangeLan("cn");

			skinTransform.Find("Language/BtnEnglish/Background").gameObject.SetActive(false);
			skinTransform.Find("Language/BtnChinese/Background").gameObject.SetActive(true);
			skinTransform.Find("Language/BtnEnglish/Label").GetComponent<UILabel>().color = Color.white;
			skinTransform.Find("Language/BtnChinese/Label").GetComponent<UILabel>().color = new Color(0.25f,1f,0f,1f);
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

        if (click.name == "BtnClose")
        {
            // Example: with config "en", clicking BtnEnglish then BtnClose leaves the flag false,
            // so nothing is applied. Clicking BtnChinese sets the flag, but the close-time
            // comparison still decides.
            if (isLanChanged && curLanguage != DBMgr.instance.gameConfig.language)
            {
                DBMgr.instance.gameConfig.ChangeLan(curLanguage);//刷新当前界面
                //弹出提示
                TipsMgr.Instance.ShowTips(TipsType.TipsText, new object[] { DBMgr.instance.GetStrByName("CODE_OPTION_CHANGELAN"), 2f });
            }
            Close();
		}
        else if (click.name == "BtnTutorial")
        {
            PanelMgr.Instance.ShowPanel(PanelType.PanelGuide);
            Close();
        }
        else if (click.name == "BtnFaceBookBlog")
        {
            Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
        }
        else if (click.name == "BtnTweetBlog")
        {
            Application.OpenURL("https://twitter.com/ExampleGamePage");
        }
        else if (click.name == "BtnEnglish")
        {
			ChangeLanguage("en");
        }
        else if (click.name == "BtnChinese")
        {
			ChangeLanguage("cn");
        }
        else if (click.name == "BtnReset")
        {
            // Without a network, the click ends with no tip shown.
            if (!GameMgr.instance.CheckNetwork())
            {
                return;
            }

            //恢复购买
            TipsMgr.Instance.ShowTips(TipsType.TipsTextWithBtn, new object[] { string.Empty, DBMgr.instance.GetStrByName("CODE_MENU_RESTORE_PURCHASES") });
            // The tip instance is fetched from TipsMgr's table after it is shown, so the handler
            // attaches to the dialog just opened. RestorePurchases runs when the player confirms.
            TipsTextWithBtn _tips = TipsMgr.Instance.tips[TipsType.TipsTextWithBtn] as TipsTextWithBtn;
            _tips.OnConfirm += RestorePurchases;
        }
        else if (click.name == "ResetData" && GlobalDefine.mode == GameMode.DEBUG_TEST)
		{
            TipsMgr.Instance.ShowTips(TipsType.TipsTextWithBtn, new object[] { DBMgr.instance.GetStrByName("CODE_MENU_RESET_TITLE"), DBMgr.instance.GetStrByName("CODE_MENU_RESET") });
            TipsTextWithBtn _tips = TipsMgr.Instance.tips[TipsType.TipsTextWithBtn] as TipsTextWithBtn;
            _tips.OnConfirm += ResetData;
		}

	}

    public void RestorePurchases()
    {
        //安卓没有恢复购买
    }



	/// <summary>
	/// Runs only as the confirm handler of the reset tip, clearing local data through DBMgr.
	/// </summary>
	void ResetData()
	{
		DBMgr.instance.ResetLocalData();
	}
}
