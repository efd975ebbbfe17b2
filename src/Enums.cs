/// <summary>
/// Game-wide enums for UI animations, shop item kinds, sound effects, update timing, upgrades and
/// weapon states.
/// </summary>
public enum AnimationType {
    SlideInFromBelow,
    SlideInFromAbove,
    SlideInFromLeft,
    SlideInFromRight,
    Scale,
    Linear
}

public enum ItemType {
    Shoe,
    Uniform,
    Football
}
public enum SFX_TYPE {
    Kick,
    Best,
    Perfect,
    Whistle,
    Collect,
    Swipe
}
public enum UpdateMode {
    Update,
    FixedUpdate,
    LateUpdate
}

public enum UpgrageTypes
{
    Bounciness,
    Strength,
    Friction
}

public enum Weapon
{
    /// <summary>
    /// Weapon values are set explicitly, so RELAX is 8 rather than 1.
    /// </summary>
    UNARMED = 0,
    RELAX = 0x8
}
