using System;
using UnityEngine;

/// <summary>
/// game object that is invoked/accesed when user upgrades abilities
/// </summary>
public class UpgradeSystem : Singleton<UpgradeSystem>
{
    #region public
    /// <summary>
    /// bounce power
    /// </summary>
    [ExposeProperty]
    public float Bounciness
    {
        get => bounciness.Value;
        set
        {
            bounciness.Value = value;
            // Each upgrade raises the price by the increment with the fraction cut off: 100 at
            // 0.25 becomes 125. At low prices the raise can round down to 0.
            bounciness.Price += (int)(bounciness.Price * priceIncrement);
        } 
    }
    /// <summary>
    /// stregths power
    /// </summary>
    [ExposeProperty]
    public float Strength
    {
        get => strength.Value;
        set
        {
            strength.Value = value;
            strength.Price += (int)(strength.Price * priceIncrement);
        } 
    }
    /// <summary>
    /// friction amount to act against ball
    /// </summary>
    [ExposeProperty]
    public float Friction
    {
        get => friction.Value;
        set
        {
            friction.Value = value;
            friction.Price += (int)(friction.Price * priceIncrement);
        } 
    }
    /// <summary>
    /// Event: fires when our upgrades are set in place
    /// </summary>
    public event Action<Upgradeable,Upgradeable, Upgradeable> OnUpgrade;
    /// <summary>
    /// Event: fires when our upgrades are enabled
    /// </summary>
    public event Action<float, float, float> OnUpgradeSystemInitialized;
    /// <summary>
    /// gets the next upgrade price for an specific upgradeable
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetPrice(UpgrageTypes type) => 
        GetUpgradeable(type).Price;
    /// <summary>
    /// gets the upgradeable
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Upgradeable GetUpgradeable(UpgrageTypes type)
    {
        switch (type)
        {
            case UpgrageTypes.Bounciness: return bounciness;
            case UpgrageTypes.Friction: return friction;       
            case UpgrageTypes.Strength: return strength;
            default: break;
        }
        return null;
    }
    /// <summary>
    /// checks whether the given coins can afford any upgrade
    /// </summary>
    /// <param name="coins"></param>
    public bool UpgradePossible(int coins)
    {
        bool possible = false;
        System.Array values = Enum.GetValues(typeof(UpgrageTypes));
        foreach (var value in values)
        {
            // True as soon as any single upgrade can be afforded.
            if ((coins) >= GetPrice((UpgrageTypes)value))
            {
                possible = true;
                break;
            }
        }
        return possible;
    }
    /// <summary>
    /// if the player has unlocked neccesary amount of coins we can upgrade him
    /// </summary>
    public void TryUpgradeAbility(UpgrageTypes type, bool free = false)
    {
        int cost = GetPrice(type);
        //if we cant afford it exit
        if (Stats.Instance.Coins < cost && !free)
            return;
        //modify amount of coins depending on ability
        if(!free)
            Stats.Instance.Coins -= cost;
        //little trick to choose which ability to upgrade
        switch (type)
        {
            // Going through the property setter is what raises the price too.
            case UpgrageTypes.Bounciness: Bounciness += 10; break;
            case UpgrageTypes.Friction: Friction += 10; break;
            case UpgrageTypes.Strength: Strength += 10; break;
            default: break;
        }
        // Listeners get the upgrades in strength, friction, bounciness order.
        OnUpgrade?.Invoke(strength, friction, bounciness);
    }
    #endregion

    #region private
    Upgradeable strength = new Upgradeable(UpgrageTypes.Strength.ToString(),0);
    /// <summary>
    /// Friction starts at 0.5 while the others start at 0.
    /// </summary>
    Upgradeable friction = new Upgradeable(UpgrageTypes.Friction.ToString(),.5f);
    Upgradeable bounciness = new Upgradeable(UpgrageTypes.Bounciness.ToString(),0);
    [SerializeField,Range(0,1)] float priceIncrement;
    float GetUpgradeableProperty(UpgrageTypes type)
    {
        switch (type)
        {
            case UpgrageTypes.Bounciness: return Bounciness;
            case UpgrageTypes.Friction: return Friction;
            case UpgrageTypes.Strength: return Strength;
        }
        return 0;
    }
    #endregion
    #region Message Handler
    private void OnEnable()
    {
        // Reading the properties fills in any missing default values in PlayerPrefs.
        OnUpgradeSystemInitialized?.Invoke(Strength, Friction, Bounciness);
    }
    #endregion
}

/// <summary>
/// a type that exposes and stores the properties of an scriptable object (may be useful for future upgrade types)
/// </summary>
[Serializable]
public class Upgradeable
{
    public Upgradeable(string key, float defaultValue = 0)
    {
        this.key = key;
        this.defaultValue = defaultValue;
    }
    public float Value
    {
        get
        {
            // The default is written on first read, so later reads always come from storage.
            if (!PlayerPrefs.HasKey(key)) Value = defaultValue;
            return PlayerPrefs.GetFloat(key);
        }
        set => PlayerPrefs.SetFloat(key, value);
    }
    public int Price
    {
        get
        {
            // Every ability's price starts at 100.
            if (!PlayerPrefs.HasKey(key + "-Price")) Price = 100;
            return PlayerPrefs.GetInt(key + "-Price");
        }
        set
        {
            PlayerPrefs.SetInt(key + "-Price", value);
        }
    }
    string key;
    float defaultValue;
}
