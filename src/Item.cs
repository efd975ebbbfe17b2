/*
 * Represents a shop item whose lock state lives in PlayerPrefs and which animates its scale and
 * spin when selected. The key is the type name followed by the id, so an id of 3 appends 3 to the
 * type name. A stored 0, which is also what a missing key reads as, means locked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Item : MonoBehaviour {
    [SerializeField] bool defaultItem;
    [SerializeField] Vector2 scaleLimits = new Vector2(0.5f, 1f);
    [SerializeField] ItemType type;

    [Header("Item Values")]
    public int id;
    public string name;
    public int coinsRequired;
    

    public bool UnlockPossible { get {
            return coinsRequired <= Stats.Instance.Coins && Locked;
        }
    }

    public bool Locked { 
        get {
            return PlayerPrefs.GetInt(type.ToString() + id) == 0;
        }

        set {
            // Unlocking stores 1 and sets the price to zero.
            PlayerPrefs.SetInt(type.ToString() + id, value ? 0 : 1);

            if(!value) coinsRequired = 0;
        }
    }

    void Awake() {
        // Default items are unlocked on every Awake, and unlocked items cost nothing.
        if(defaultItem) Locked = false;
        if(!Locked) coinsRequired = 0;
    }

    public void OnItemSelected() {
        StopAllCoroutines();
        StartCoroutine(ToggleSelectionAnimation(true));
    }

    public void OnItemDeselected() {
        StopAllCoroutines();
        StartCoroutine(ToggleSelectionAnimation(false));
    }

    void OnUnlock() {
        print("Item unlocked");
    }

    IEnumerator ToggleSelectionAnimation(bool selected) {
        float ratio = 0, limit = 1f, elapsed = 0;
        // Selection shrinks toward scaleLimits.x and deselection grows toward scaleLimits.y over
        // one second, each step blending from the current scale.
        float scaleTo = selected ? scaleLimits.x : scaleLimits.y;
        while (elapsed <= limit) {
            elapsed += Time.deltaTime;
            ratio = Mathf.Clamp01(elapsed / limit);
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * scaleTo, ratio);

            if(!selected) transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(Vector3.zero), ratio);
            
            yield return null;
        }

        // A selected item then spins 5 degrees per frame until the next select or deselect stops
        // the coroutine.
        if(selected) while (true) {
            transform.rotation *= Quaternion.Euler(Vector3.up * 5f);
            yield return null;
        }
    }
}
