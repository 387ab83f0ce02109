/*
 * Shows the result of a skill cast on a country. It pauses the game if it is running, fills the
 * skill icon and name, damage and attention labels and two fill bars, then schedules the UI
 * effect, the buff with its map effect, and the close. The bool in args chooses a short 3.2 s run
 * with the visible parts hidden, or a 7.1 s run with them shown and a sound played. InitData must
 * run before InitUI so the panel knows whether it owns the pause when OnTimer resumes the game.
 */
using UnityEngine;

public class PanelShotRed : PanelBase
{
    private Timer timer;
    private SkillModel skillData;
    private BuffModel buff;
    private CountryModel countryData;

    /// <summary>
    /// True only when this panel paused the game itself; OnTimer resumes the game only in that
    /// case.
    /// </summary>
    private bool paused;

    public PanelShotRed()
    {

    }

    protected override void OnInitSkin()
    {
        this.SetMainSkinPath("NewUI/Common/PanelShotRed");
        _showStyle = PanelMgr.PanelShowStyle.Custom;
        _type = PanelType.PanelShotRed;
        base.OnInitSkin();
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();

        InitData();
        InitUI();
    }

    void InitData()
    {
        // If the game was already paused, paused stays false and the existing pause is left alone
        // on close.
        if (!GameMgr.instance.gameData.isPaused)
        {
            GameMgr.instance.PauseGame();
            paused = true;
        }
    }

    void InitUI()
    {
        // Args must hold the show flag, the SkillModel and the CountryModel in that order; with
        // fewer, the panel closes without scheduling anything.
        if (this.args.Length < 3)
        {
            Log.Error("PanelShotBlue 参数不足");
            Close();
            return;
        }
        bool isShowPanel = (bool)args[0];
        skillData = (SkillModel)args[1];
        countryData = (CountryModel)args[2];
        // Without the panel, the steps run at 0.1, 3.1 and 3.2 s; the timer is 0.1 s after the map
        // effect so the buff is made before closing.
        if (!isShowPanel)
        {
            skinTransform.Find("PanelBg").gameObject.SetActive(false);
            skinTransform.Find("PanelTexture").gameObject.SetActive(false);
            skinTransform.Find("PanelShow").gameObject.SetActive(false);
            Invoke("ShowUIEffect", 0.1f);
            Invoke("ShowMapEffect", 3.1f);
            timer = new Timer(OnTimer, 3.2f, true);
        }
        else
        {
            // With the panel shown, the steps move to 4.0, 7.0 and 7.1 s, and the sound starts
            // immediately.
            Invoke("ShowUIEffect", 4.0f);
            Invoke("ShowMapEffect", 7.0f);
            timer = new Timer(OnTimer, 7.1f, true);
            SoundMgr.instance.PlayClip(skinTransform.gameObject, "sound_skillshotblue", 1f, false);
        }
        skinTransform.Find("PanelShow/PanelSkill/Icon").GetComponent<UISprite>().spriteName = skillData.templateData.skillIcon;
        skinTransform.Find("PanelShow/PanelSkill/Name").GetComponent<UILabel>().text = skillData.templateData.skillName;
        float damge = countryData.GetFinalDamage(skillData);
        // The damage is truncated by the int cast, e.g. 7.9 shows as "-7".
        skinTransform.Find("PanelShow/PanelTwoKing/LabelComplete").GetComponent<UILabel>().text = "-" + (int)damge;
        skinTransform.Find("PanelShow/PanelTwoKing/LabelAttention").GetComponent<UILabel>().text = "+" + skillData.templateData.skillAttention.ToString();
        // Stability bar is current over maximum; the attention bar below is inverted, so it is
        // empty at maximum attention.
        skinTransform.Find("PanelShow/PanelTwoKing/Complete").GetComponent<UISprite>().fillAmount = countryData.stability / countryData.GetMaxStability();
        skinTransform.Find("PanelShow/PanelTwoKing/Attention").GetComponent<UISprite>().fillAmount = 1 - countryData.attention / countryData.GetMaxAttention();
    }

    void ShowUIEffect()
    {
        // Skips the effect when the template holds "0".
        if (this.skillData.templateData.uiEffect != "0")
        {
            PanelCity.instance.CreateUIEffect(skillData.templateData.uiEffect,3f,this.skillData.templateData.sound);
        }
    }

    void ShowMapEffect()
    {
        // A null buff only skips the map effect; skill info and the using-skill flag are still
        // handled.
        buff = countryData.CreateBuff(skillData);
        if (buff != null)
        {
            buff.ShowMapEffect(skillData.templateData.effect);
        }
        if (PanelCity.instance != null)
        {
            PanelCity.instance.ShowSkillInfo(skillData);
            PanelCity.instance.isUsingSkill = false;
        }
    }

    public void OnTimer()
    {
        // Destroys the timer from InitUI, then resumes the game only if this panel paused it, then
        // closes.
        timer.Destroy();
        PanelCity.instance.isUsingSkill = false;
        if (paused)
        {
            GameMgr.instance.RestoreGame();
        }
        Close();
    }

    /// <summary>
    /// Logs the clicked name; BtnConfirm does nothing.
    /// </summary>
    void ClickButton(GameObject click)
    {
        Log.Debug("click " + click.name);
        if (click.name == "BtnConfirm")
        {

        }
    }
}
