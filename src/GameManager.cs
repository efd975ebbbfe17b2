/*
 * Acts as the shared hub for menu flow. Play and Home start a two-second coroutine that raises
 * their event every frame with a ratio from 0 to 1 while the fade materials blend their
 * transparency. Reset goes through the Fader instead, and the string properties only forward text
 * to the UI. Listeners elsewhere key their work off that ratio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class GameManager : Singleton<GameManager> {

    [SerializeField] UIManager UI;

    // Delegates
    public event Action Initialize;
    public event Action ResetButtonPressed;
    public event Action<float> PlayButtonPressed;
    public event Action<float> HomeButtonPressed;

    public string CoinsCounter {
        set { UI.CoinsCounter = value; }
    }

    public string EarningCounter {
        set { UI.EarningText = value; }
    }

    public string ObjectiveText {
        set { UI.ObjectiveText = value; }
    }

    public string HighScoreText {
        set { UI.HighScoreText = value; }
    }

    [SerializeField] Material[] materialsToFade;
    Coroutine fadeRoutine;

    void Awake() {
        FadeMeter(1, 0);
    }

    public void ToggleNotificationBadges(bool state) {
        UI.ToggleNotificationBadges(state);
    }

    public void Play() {
        
        SoundManager.Instance.PlayOneShot(SFX_TYPE.Whistle, 1);
        
        // Cancels any Play or Home transition still running, so only one raises its event at a
        // time.
        StopAllCoroutines();
        StartCoroutine(OnButtonPressed(PlayButtonPressed));

        // TimesPlayed is incremented after this check, so the tutorial opens only when the stored
        // count was zero or below.
        if(Stats.Instance.TimesPlayed <= 0) {
            UI.Tutorial(true);
        }

        Stats.Instance.TimesPlayed++;
    }

    public void ShowTutorial() {
        UI.Tutorial(true);
    }

    public void Home() {
        StopAllCoroutines();
        StartCoroutine(OnButtonPressed(HomeButtonPressed));
    }

    public void Reset() {

        Stats.Instance.TimesPlayed++;
        // The event's current delegate is passed, so only listeners subscribed at this moment are
        // included.
        Fader.Instance.Flash(0.5f, 2, ResetButtonPressed);
    }

    public void ToggleAudioIcons(bool music, bool sfx) {
        UI.ToggleAudioIcons(music, sfx);
    }

    public void OnRemoveAdsSuccess(Product product) {
        AdManager.Instance.RemoveAds = true;
        UI.OnPurchaseSuccess();
    }

    public void OnRemoveAdsFailure(Product product, PurchaseFailureReason reason) {

    }

    public void OnUnlockAllSuccess(Product product) {
        AdManager.Instance.RemoveAds = true;
        Shop.Instance.OnUnlockAll();
        UI.OnPurchaseSuccess();
    }

    public void OnUnlockAllFailure(Product product, PurchaseFailureReason reason) {

    }

    IEnumerator OnButtonPressed(Action<float> ActionToPerform) {
        float limit = 2f, elapsed = 0f;
        // Play fades the materials from 0 to 1 and any other action fades them from 1 to 0. The
        // test compares the passed delegate value with PlayButtonPressed.
        int fadeFrom = ActionToPerform == PlayButtonPressed ? 0 : 1;
        int fadeTo = ActionToPerform == PlayButtonPressed ? 1 : 0;
        FadeMeter(fadeFrom, fadeTo);
        while (elapsed <= limit) {
            // Unscaled time keeps the transition running even at a time scale of zero. The final
            // pass pushes elapsed past 2, so listeners always receive a last ratio of 1.
            elapsed += Time.unscaledDeltaTime;
            if(ActionToPerform != null) ActionToPerform(Mathf.Clamp01(elapsed / limit));
            yield return null;
        }
    }

    void FadeMeter(float from, float to) {
        // Stops a fade that is still running, so two fades never write the same materials.
        if(fadeRoutine != null) StopCoroutine(fadeRoutine);
        fadeRoutine = StartCoroutine(FadeOverTime(from, to));
    }

    IEnumerator FadeOverTime(float from, float to) {
        // A half-second blend on scaled time, written to the _Transparency float of every listed
        // material.
        float limit = 0.5f, elapsed = 0;
        
            while (elapsed <= limit) {
                elapsed += Time.deltaTime;

                foreach (Material material in materialsToFade) {
                    material.SetFloat("_Transparency", Mathf.Lerp(from, to, Mathf.Clamp01(elapsed / limit)));
                }

                yield return null;
            }
    }
}
