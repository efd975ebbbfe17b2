/*
 * Draws a full-screen overlay tinted by color on every GUI pass. It animates that color toward
 * white and then back to clear, and calls the optional callback at the white peak. Flash stops any
 * running fade before starting a new one, so the new fade begins from whatever color is current.
 * The static Instance finds the scene's Fader on first use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fader : MonoBehaviour {

    private static Fader instance;
    public static Fader Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<Fader>();
            }
            return instance;
        }
    }

    [SerializeField]
    Texture2D overlayTexture;

    Color color;

    public void Flash (float inTime = 0.5f, float outTime = 2f, System.Action OnBlackOut = null)
    {
        StopAllCoroutines();
        StartCoroutine(FlashOverTime (inTime, outTime, OnBlackOut));
    }

    IEnumerator FlashOverTime (float inTime, float outTime, System.Action OnBlackOut = null)
    {
        float elapsed = 0.0f;
        float ratio = 0;

        while (elapsed < inTime) {

            elapsed += Time.deltaTime;
            ratio = Mathf.Clamp01 (elapsed / inTime);
            color = Color.Lerp (color, Color.white, ratio);
            yield return null;
        }

        if (OnBlackOut != null)
            OnBlackOut();

        elapsed = 0;
        ratio = 0;
        // The target is all zeros, so a ratio of 1 yields exactly clear, which ends the loop once
        // elapsed reaches outTime.
        while (!color.Equals(Color.clear)) {
            elapsed += Time.deltaTime;
            ratio = Mathf.Clamp01 (elapsed / outTime);
            color = Color.Lerp (color, Color.clear, ratio);
            yield return null;
        }
    }

    void OnGUI() 
    {
        GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), overlayTexture, ScaleMode.StretchToFill, true, 0, color, 0, 0);
    }
}
