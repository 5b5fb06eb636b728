/*
 * Runs the in-room computer panel, which has Help, News and Analyze tabs and sits over a dark
 * overlay. Show fills the Analyze tab from the dweller the papers panel currently holds before
 * activating, so the tab reflects whoever is being processed. LoadColonyStats copies a colony's
 * figures into the text fields and asks ColonyMaintainer for the news feed. LoadDwellerStats
 * toggles the found and not-found titles and writes a dweller's name and generated analysis.
 */
using UnityEngine;
using UnityEngine.UI;

public class PCController : MonoBehaviour {
    [SerializeField]
    public enum PCTabs {
        Help, News, Analyze
    }

    [SerializeField] GameObject darkOverlay;
    [SerializeField] PapersController papers;
    [SerializeField] GameObject HelpPanel;
    [SerializeField] GameObject NewsPanel;
    [SerializeField] GameObject AnalyzePanel;

    [SerializeField] Text colonyName;
    [SerializeField] Text populationValue;
    [SerializeField] Text foodProductionValue;
    [SerializeField] Text foodUsageValue;
    [SerializeField] Text goodsProductionValue;
    [SerializeField] Text goodsUsageValue;
    [SerializeField] Text happinessValue;
    [SerializeField] Text happinessFoodValue;
    [SerializeField] Text happinessGoodsValue;
    [SerializeField] Text happinessPeopleValue;
    [SerializeField] Text happinessEventsValue;
    [SerializeField] Text newsFeed;
    [SerializeField] InputField analyzeInput;
    [SerializeField] Text foundTitle;
    [SerializeField] Text notFoundTitle;
    [SerializeField] Text debugAnalyze;

    public void Show() {
        LoadDwellerStats(papers.CurrentDweller);
        gameObject.SetActive(true);
        darkOverlay.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
        darkOverlay.SetActive(false);
    }

    /// <summary>
    /// This overload lets callers pass a tab index, which maps in enum order to 0 Help, 1 News and
    /// 2 Analyze. Any other number leaves all three panels off.
    /// </summary>
    public void SwitchTab(int newTabId) {
        SwitchTab((PCTabs) newTabId);
    }

    public void SwitchTab(PCTabs newTab) {
        HelpPanel.SetActive(newTab == PCTabs.Help);
        NewsPanel.SetActive(newTab == PCTabs.News);
        AnalyzePanel.SetActive(newTab == PCTabs.Analyze);
    }

    public void LoadColonyStats(ColonyEntity colony) {
        colonyName.text = colony.name;
        populationValue.text = colony.Population.ToString();
        foodProductionValue.text = colony.FoodProduction.ToString();
        foodUsageValue.text = colony.FoodUsage.ToString();
        goodsProductionValue.text = colony.GoodsProduction.ToString();
        goodsUsageValue.text = colony.GoodsUsage.ToString();
        happinessValue.text = colony.Happiness.ToString() + "%";
        // Positive values get an explicit plus sign, while zero and negatives print as they are: 5
        // shows "+5%", -3 shows "-3%" and 0 shows "0%".
        happinessFoodValue.text = (colony.FoodHappiness > 0 ? "+" : string.Empty) + colony.FoodHappiness.ToString() + "%";
        happinessGoodsValue.text = (colony.GoodsHappiness > 0 ? "+" : string.Empty) + colony.GoodsHappiness.ToString() + "%";
        happinessPeopleValue.text = (colony.PeopleHappiness > 0 ? "+" : string.Empty) + colony.PeopleHappiness.ToString() + "%";
        happinessEventsValue.text = (colony.happinessEventModifier > 0 ? "+" : string.Empty) + colony.happinessEventModifier.ToString() + "%";
        newsFeed.text = ColonyMaintainer.Instance.CreateNewsFeed();
    }

    /// <summary>
    /// A null dweller shows the not-found title and clears both fields. Otherwise the input gets
    /// "first last" and the analysis text.
    /// </summary>
    public void LoadDwellerStats(DwellerEntity dweller) {
        foundTitle.gameObject.SetActive(dweller != null);
        notFoundTitle.gameObject.SetActive(dweller == null);
        if (dweller == null) {
            analyzeInput.text = string.Empty;
            debugAnalyze.text = string.Empty;
        } else {
            analyzeInput.text = dweller.firstName + " " + dweller.lastName;
            debugAnalyze.text = dweller.GenerateAnalysis();
        }
    }
}
