using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Shop screen for shoes, uniforms and footballs. It tracks the open shop type and the scrolled
/// item, and saves the chosen item per type in PlayerPrefs.
/// </summary>
public class Shop : Singleton<Shop>
{
    [SerializeField] Text nameText;

    [SerializeField] Text coinsText;

    [SerializeField] Button unlockButton;

    [SerializeField] Button selectButton;

    [SerializeField] List<Item> shoes = new List<Item>();

    [SerializeField] List<Item> uniforms = new List<Item>();

    [SerializeField] List<Item> footballs = new List<Item>();

    [SerializeField] AnimatePosition lockModel;

    // Unlock Buttons to open shops for different purchases.
    [SerializeField] Button[] iapButtons;

    // Different shops (Shoes, Uniform, Ball etc.)
    [SerializeField] GameObject[] shops;

    private ItemType type;
    private int currentIndex;

    // OnSelect gets shoe id, uniform id and ball id and make model wear them according to the ids.
    public Action<int,int,int> OnItemSelected;

    Dictionary<ItemType, List<Item>> items = new Dictionary<ItemType, List<Item>>();

    public bool UnlockAll
    {
        // Only a stored value of exactly 1 counts as unlocked. A missing key reads as 0.
        get { return PlayerPrefs.GetInt("UA") == 1; }

        set
        {
            PlayerPrefs.SetInt("UA", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Saved selections default to 0 when no key exists yet. The items map is filled after this
    /// call, so handlers must not look up shop items here.
    /// </summary>
    private void Start()
    {
        // Update the model to wear the selected shoe, uniform and ball.
        if (OnItemSelected != null)
            OnItemSelected(LastSelectedShoe, LastSelectedUniform, LastSelectedBall);

        // Store dictionary of all the types with their shops.
        items[ItemType.Shoe] = shoes;
        items[ItemType.Uniform] = uniforms;
        items[ItemType.Football] = footballs;
    }

    public void OpenShop(ItemType type)
    {
        // Diable all the purchase option togather and open only selected one.
        foreach(Button btn in iapButtons)
        {
            btn.gameObject.SetActive(false);
        }

        foreach (GameObject go in shops)
        {
            go.SetActive(false);
        }

        this.type = type;
        // shops and iapButtons are indexed by the ItemType value, so their order must match the
        // enum.
        shops[(int)type].SetActive(true);

        // The purchase button is always shown, but it can only be clicked while at least one item
        // in this shop is still locked.
        bool state = false;

        Button iapButton = iapButtons[(int)type];

        foreach(Item item in items[type])
        {
            if(item.Locked)
            {
                state = true;
                break;
            }
        }

        iapButton.gameObject.SetActive(true);

        iapButton.interactable = state;
    }
    
    // Get the saved lastly selected values.
    public int LastSelectedShoe
    {
        get { return PlayerPrefs.GetInt("LastSelectedS"); }
        set { PlayerPrefs.SetInt("LastSelectedS", value); }
    }

    public int LastSelectedUniform
    {
        get { return PlayerPrefs.GetInt("LastSelectedU"); }
        set { PlayerPrefs.SetInt("LastSelectedU", value); }
    }

    public int LastSelectedBall
    {
        get { return PlayerPrefs.GetInt("LastSelectedB"); }
        set { PlayerPrefs.SetInt("LastSelectedB", value); }
    }

    // Update Buttons and model after scrolling.
    public void ItemScrolled(Item item)
    {
        // currentIndex later indexes items[type], so an item's id must equal its position in its
        // list.
        currentIndex = item.id;
        nameText.text = item.name + "";
        coinsText.text = "" + item.coinsRequired;

        // is locked?
        selectButton.interactable = !item.Locked;

        // Can we unlock the item with current coins available?
        unlockButton.interactable = item.UnlockPossible;

        // Dislay the lock effect over the model locked or unlock the locked model.
        lockModel.ToggleLock(item.Locked);
    }

    public void OnUnlockAll()
    {
        UnlockAll = true;

        // Unlock all the items one by one.
        foreach (Item item in shoes)
            item.Locked = false;

        foreach (Item item in uniforms)
            item.Locked = false;

        foreach (Item item in footballs)
            item.Locked = false;

        // Re-read from the list so the panel shows the now-unlocked state of the item in view.
        ItemScrolled(items[type][currentIndex]);
    }

    public void OnUnlockPurchased()
    {
        // Unlock all the items in current selected shop and refresh the shop data.
        List<Item> list = items[type];

        foreach(Item item in list)
        {
            item.Locked = false;
        }

        ItemScrolled(items[type][currentIndex]);

        // Disable the purchase button.
        iapButtons[(int)type].interactable = false;
    }

    /// <summary>
    /// Does nothing when coins are short. On success it unlocks the item and also selects it.
    /// </summary>
    public void TryUnlock()
    {
        // Try Unlocking the item with Coins.
        Item item = items[type][currentIndex];
        print("Item: " + item.name);

        // Check if we have enough coins for it.
        if (Stats.Instance.Coins >= item.coinsRequired)
        {
            // Deduct coins
            Stats.Instance.Coins -= item.coinsRequired;

            // unlock the item
            item.Locked = false;

            // Refresh the UI
            ItemScrolled(item);

            // Select the item
            Select();
        }
    }

    // Update the selected values for item and invoke the action to wear the items for our model.
    public void Select()
    {
        // Any type other than Shoe or Uniform is saved as the ball selection.
        if (type == ItemType.Shoe)
            LastSelectedShoe = currentIndex;

        else if (type == ItemType.Uniform)
            LastSelectedUniform = currentIndex;

        else
            LastSelectedBall = currentIndex;

        // Listeners always get all three saved ids, not just the one that changed.
        if (OnItemSelected != null)
            OnItemSelected(LastSelectedShoe, LastSelectedUniform, LastSelectedBall);
    }

    // Listener
    public void OnUnlockSuccess(Product product)
    {
        // The product is ignored. Whatever shop type is open at this moment gets unlocked.
        OnUnlockPurchased();
    }

    // Unlock failed - facilitated by IAP Manager
    public void OnUnlockFailure(Product product, PurchaseFailureReason reason)
    {
    }
}
