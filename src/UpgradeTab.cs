using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// this class encapsulates the user tabs events
/// </summary>
public class UpgradeTab : MonoBehaviour
{
    public UpgrageTypes type;
    [SerializeField] Text descriptionText, requirementText;
    [SerializeField] string preDescription;
    public void UpdateUI(string description, string requirement)
    {
        requirementText.text = requirement;
        // The tab text goes after the value, for example "20% " followed by the tab text.
        descriptionText.text = description + " " + preDescription;
    }
}
