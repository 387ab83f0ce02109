/*
 * Shows a settings panel that asks for confirmation before exiting the game. Clicks pass from
 * OnClick to ClickButton, which matches on the clicked GameObject's name: cancel just closes the
 * panel, and confirm calls the game manager's exit with code 0 and then closes.
 */
using UnityEngine;

public class PanelSetting : PanelBase
{
    public PanelSetting()
    {
    }

    protected override void OnInitSkin()
    {
        this.SetMainSkinPath("UI/Others/PanelSetting");
        base.OnInitSkin();

        _type = PanelType.PanelSetting;
        _showStyle = PanelMgr.PanelShowStyle.CenterScaleBigNomal;
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();

        InitData();
    }

    private void InitData()
    {

    }

    protected override void OnClick(GameObject click)
    {
        base.OnClick(click);

        ClickButton(click);
    }

    public void ClickButton(GameObject click)
    {
        Debug.Log("clicked " + click.name);
        if (click.name.Equals("BtnClose"))
        {

        }

        else if (click.name.Equals("BtnCancel"))
        {
            this.Close();
        }


        else if (click.name.Equals("BtnConfirm"))
        {
            // Close runs only after ExitGame returns.
            GameMgr.instance.ExitGame(0);
            this.Close();
        }
    }
}
