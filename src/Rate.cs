/*
 * Runs a rating prompt. A choice never to be asked again is stored in PlayerPrefs under "Never",
 * where 1 means set and a missing key reads as not set.
 */
using UnityEngine;

public class Rate : MonoBehaviour
{
    [SerializeField] EasyAnimate helpingPanel;
    [SerializeField] EasyAnimate animation;

    void Awake()
    {
        // Overwrites any inspector value with this object's own EasyAnimate.
        animation = GetComponent<EasyAnimate>();
    }

    public bool Never {
        get { return PlayerPrefs.GetInt("Never") == 1; }
        set { PlayerPrefs.SetInt("Never", value ? 1 : 0); }
    }

    public void RateButtonClicked(bool happy) {
        if(happy) {
            // Only a happy answer opens the store page, and both answers animate the popup.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.kickoff");
        }
        animation.Animate();
    }

    public void NeverAskAgain() {
        Never = true;
        helpingPanel.Animate();
    }

    public void ShowPopup() {
        animation.Animate();
    }

    public void ShowEnjoyingPopUp() {
        if(Never) return;
        helpingPanel.Animate();
    }
}
