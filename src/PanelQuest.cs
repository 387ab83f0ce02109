/*
 * Shows a quest panel with four tabs, where each of four clickable elements selects one of four
 * content groups. Setup finds the tab elements and content groups in the loaded skin and starts
 * with tab 1 selected. Clicks pass from OnClick to ClickButton, which matches on the clicked
 * GameObject's name. The chosen element is enlarged, the other three are reset to normal size, and
 * only the matching content group stays active. The close button closes the panel and moves the
 * home scene to the capital.
 */
using UnityEngine;

public class PanelQuest : PanelBase
{
    /// <summary>
    /// The four content groups, found directly under the skin root; after any tab click exactly one
    /// is active.
    /// </summary>
    private Transform uiContent1;
    private Transform uiContent2;
    private Transform uiContent3;
    private Transform uiContent4;
    /// <summary>
    /// The four tab elements under Sprite/Panel; the selected one is scaled by 1.1 in x and y, with
    /// z kept at 1.
    /// </summary>
    private Transform uiElement1;
    private Transform uiElement2;
    private Transform uiElement3;
    private Transform uiElement4;

    public PanelQuest()
    {
    }

    protected override void OnInitSkin()
    {
        this.SetMainSkinPath("UI/Others/PanelQuest");
        base.OnInitSkin();

        // These are assigned after base.OnInitSkin returns, so they win over any values the base
        // call sets.
        _type = PanelType.PanelQuest;
        _showStyle = PanelMgr.PanelShowStyle.CenterScaleBigNomal;
    }

    protected override void OnInitDone()
    {
        base.OnInitDone();

        // InitUI reads skinTransform, so it runs after the base initialisation step.
        InitUI();
    }

    private void InitUI()
    {
        // Every path must exist in the skin: Find returns null for a missing child, and the
        // accesses below would then throw.
        uiContent1 = skinTransform.Find("Quests1");
        uiContent2 = skinTransform.Find("Quests2");
        uiContent3 = skinTransform.Find("Quests3");
        uiContent4 = skinTransform.Find("Quests4");
        uiElement1 = skinTransform.Find("Sprite/Panel/Element1");
        uiElement2 = skinTransform.Find("Sprite/Panel/Element2");
        uiElement3 = skinTransform.Find("Sprite/Panel/Element3");
        uiElement4 = skinTransform.Find("Sprite/Panel/Element4");

        // Only contents 2 to 4 are hidden here, so content 1 keeps its prefab active state and
        // elements 2 to 4 keep their prefab scale.
        uiElement1.localScale = new Vector3(1.1f, 1.1f, 1.0f);
        uiContent2.gameObject.SetActive(false);
        uiContent3.gameObject.SetActive(false);
        uiContent4.gameObject.SetActive(false);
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
        // Names that match no branch only produce this log line.
        Debug.Log("clicked "+click.name);
        if (click.name.Equals("BtnClose"))
        {
            this.Close();
            SceneHome.instance.MoveToCapital();
        }

        else if (click.name.Equals("Element1"))
        {
            // Each tab branch follows the same steps; for example, clicking Element3 leaves
            // Element3 at (1.1, 1.1, 1) and Quests3 as the only visible group.
            uiElement1.localScale = new Vector3(1.1f, 1.1f, 1.0f);
            uiElement2.localScale = Vector3.one;
            uiElement3.localScale = Vector3.one;
            uiElement4.localScale = Vector3.one;

            uiContent1.gameObject.SetActive(true);
            uiContent2.gameObject.SetActive(false);
            uiContent3.gameObject.SetActive(false);
            uiContent4.gameObject.SetActive(false);
        }
        else if (click.name.Equals("Element2"))
        {
            uiElement2.localScale = new Vector3(1.1f, 1.1f, 1.0f);
            uiElement1.localScale = Vector3.one;
            uiElement3.localScale = Vector3.one;
            uiElement4.localScale = Vector3.one;

            uiContent2.gameObject.SetActive(true);
            uiContent1.gameObject.SetActive(false);
            uiContent3.gameObject.SetActive(false);
            uiContent4.gameObject.SetActive(false);
        }
        else if (click.name.Equals("Element3"))
        {
            uiElement3.localScale = new Vector3(1.1f, 1.1f, 1.0f);
            uiElement2.localScale = Vector3.one;
            uiElement1.localScale = Vector3.one;
            uiElement4.localScale = Vector3.one;

            uiContent3.gameObject.SetActive(true);
            uiContent2.gameObject.SetActive(false);
            uiContent1.gameObject.SetActive(false);
            uiContent4.gameObject.SetActive(false);
        }
        else if (click.name.Equals("Element4"))
        {
            uiElement4.localScale = new Vector3(1.1f, 1.1f, 1.0f);
            uiElement2.localScale = Vector3.one;
            uiElement3.localScale = Vector3.one;
            uiElement1.localScale = Vector3.one;

            uiContent4.gameObject.SetActive(true);
            uiContent2.gameObject.SetActive(false);
            uiContent3.gameObject.SetActive(false);
            uiContent1.gameObject.SetActive(false);
        }
    }
}
