/*
 * Shows details of the selected skill button and lets the player buy that tier. InitPanel moves
 * the highlight from the previous button, fills the labels and picks one of three buy states.
 * OnBuyPressed sets the tree's skill value, refreshes the button chain and the panel, spawns a
 * particle effect and saves. SkillsIndex, stored by InitPanel, decides which of the three skill
 * values is written.
 */
using UnityEngine;

public class SkillsInfoPanel : MonoBehaviour {

    public UILabel Name;
    public UILabel Description;
    public UILabel Flavor;
    public UILabel BuyLabel;
    public UIButton BuyButton;
    public GameObject InfoParent;
    public SpriteRenderer Image;
    public UILabel CurrentPoints;
    public UILabel HelpText;
    public int SkillIndex;

    public SkillsButton CurrentButton
    {
        get;
        set;
    }
    public ParticleSystem BuyParticle;
    public void Awake()
    {
        CurrentPoints.text = Singleton<GlobalData>.Instance.Skills.CalculateUnusedSkillPoints().ToString();
    }

    /// <summary>
    /// Redraws the current selection with its stored index; does nothing if no button has been
    /// chosen yet.
    /// </summary>
    public void ResetPanel()
    {
        if (CurrentButton != null)
        {
            InitPanel(CurrentButton, SkillIndex);
        }
    }
    public void InitPanel(SkillsButton button, int skillIndex)
    {
        if (button == null)
        {
            return;
        }
        if (CurrentButton != null)
        {
            CurrentButton.DeselectButton();
        }

        CurrentButton = button;

        CurrentButton.SelectButton();

        SkillsData data = button.Data;
        Name.text = data.Name;
        Description.text = data.Description;
        Flavor.text = data.Flavor;
        Image.sprite = data.Image;

        HelpText.gameObject.SetActive(false);
        SkillIndex =  skillIndex;
        // Unlocked tiers show ACTIVE with no button. Ready tiers can be learned once unused points
        // reach the tier's Level. Any other tier stays disabled until the tier before it is owned.
        if (data.Unlocked)
        {
            BuyButton.gameObject.SetActive(false);
            BuyLabel.text = "ACTIVE";
        }
        else if (data.ReadyToUnlock)
        {

            BuyButton.gameObject.SetActive(true);
            if (Singleton<GlobalData>.Instance.Skills.CalculateUnusedSkillPoints() >= data.Level)
            {
                BuyButton.isEnabled = true;
                BuyLabel.text = "LEARN";

            }
            else
            {
                BuyLabel.text = "NEED MORE POINTS";
                BuyButton.isEnabled = false;
            }
        }
        else
        {
            BuyButton.gameObject.SetActive(true);
            BuyButton.isEnabled = false;

            BuyLabel.text = "REQUIRES PREVIOUS SKILL";
        }

        CurrentPoints.text = Singleton<GlobalData>.Instance.Skills.CalculateUnusedSkillPoints().ToString();
        InfoParent.SetActive(true);
    }

    public void OnBuyPressed()
    {


        // Buying sets the tree's skill value to the tier's Level rather than adding to it, so
        // CalculateUnusedSkillPoints then charges that level's cumulative cost. For example,
        // Smarts going from 2 to 3 moves the used points from 3 to 6.
        if (Singleton<GlobalData>.Instance.Skills.CalculateUnusedSkillPoints() >= CurrentButton.Data.Level)
        {

            if (CurrentButton.Data.ReadyToUnlock)
            {
                if (SkillIndex == 0)
                {
                    Singleton<GlobalData>.Instance.Skills.SmartsSkills = CurrentButton.Data.Level;

                    // ReInitButton refreshes this button and every later one, so the following
                    // tier becomes ready to unlock.
                    CurrentButton.ReInitButton(Singleton<GlobalData>.Instance.Skills.SmartsSkills);
                }
                else if (SkillIndex == 1)
                {
                    Singleton<GlobalData>.Instance.Skills.StrengthSkills = CurrentButton.Data.Level;

                    CurrentButton.ReInitButton(Singleton<GlobalData>.Instance.Skills.StrengthSkills);
                }
                else if (SkillIndex == 2)
                {
                    Singleton<GlobalData>.Instance.Skills.QuicknessSkills = CurrentButton.Data.Level;

                    CurrentButton.ReInitButton(Singleton<GlobalData>.Instance.Skills.QuicknessSkills);
                }
                // Redraws the panel, so the bought tier now shows ACTIVE and the point count
                // drops.
                InitPanel(CurrentButton, SkillIndex);
                ParticleSystem particle = Instantiate(BuyParticle, CurrentButton.transform.position, Quaternion.identity) as ParticleSystem;
                particle.renderer.sortingLayerID = 7;
                Singleton<GlobalData>.Instance.SaveStatsData();
            }
        }

    
        
    }
}
