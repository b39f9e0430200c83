/*
 * Holds shared game enums and callback delegate types. They cover achievements, matching event and
 * state sets for the hero, zombies, boom box, radio, fades and the in-game flow, and options for
 * bullets, GUI layout, animation mixing and sound effects.
 */
using UnityEngine;

/// <summary>
/// Every member has an explicit value. Unity stores serialized enum fields by number, so changing a
/// value remaps saved data, while reordering the lines does not.
/// </summary>
public enum Achievements
{
    ZombieBoom = 0,
    Zombicidal = 1,
    SeriousDJ = 2,
    NinjaRap = 3,
    BeQuickOrBeDead = 4,
    DemolitionMan = 5,
    MasterNinja = 6,
    FearOfTheDark = 7,
    HeartOfDJ = 8,
}

public enum AnimationMixOptions
{
    Additive = 0,
    BlendingWithMixingTransform = 1,
}

public enum BeatEvents
{
    Play = 0,
    Mix = 1,
    Advertise = 2,
}

public enum BeatResults
{
    Excellent = 0,
    Good = 1,
    Fail = 2,
}

public enum BoomBoxEvents
{
    Tune = 0,
    Sound = 1,
}

public enum BoomBoxStates
{
    Tuned = 0,
    Tuning = 1,
}

public enum BulletBehaviorOptions
{
    Straight = 0,
    StraightRotateTowards = 1,
    StraightRotatingZ = 2,
    Sin = 3,
}

/// <summary>
/// This predicate takes no arguments, and the caller decides what a true result means.
/// </summary>
public delegate bool CheckFlagCallback();

public delegate void ElapsedEventHandler();

public enum FadeStates
{
    In = 0,
    Out = 1,
    FadingOut = 2,
    FadingIn = 3,
}

public delegate void GameObjectCallback(GameObject target);

public enum GuiAlignmentOptions
{
    TopLeft = 0,
    TopRight = 1,
    BottomLeft = 2,
    BottomRight = 3,
    CenterHorizontalTop = 4,
    CenterHorizontalBottom = 5,
    CenterVerticalLeft = 6,
    CenterVerticalRight = 7,
}

public enum HeroEvents
{
    Advance = 0,
    Stop = 1,
    Attacked = 2,
}

public enum HeroStates
{
    Idle = 0,
    Walk = 1,
    Death = 2,
}

/// <summary>
/// There are four events but only three states in InGameStates, and no state matches Pause.
/// </summary>
public enum InGameEvents
{
    Restart = 0,
    Play = 1,
    Lose = 2,
    Pause = 3,
}

public enum InGameStates
{
    Restarting = 0,
    Playing = 1,
    GameOver = 2,
}

/// <summary>
/// The values run from 0 to 10 without gaps, so they can index an eleven-entry array directly.
/// </summary>
public enum InstantSfxNames
{
    ExcellentWaveImpact = 0,
    GoodWaveImpact = 1,
    BadWaveImpact = 2,
    SilentWaveImpact = 3,
    NoisyWaveImpact = 4,
    BatteryPick = 5,
    ExtinguisherPick = 6,
    ExtinguisherSpread = 7,
    EnergyDrinkPick = 8,
    DeathBlood = 9,
    ZombieExplosion = 10,
}

public enum MouseButtons
{
    Left = 0,
    Right = 1,
    Middle = 2,
}

/// <summary>
/// None is zero, which is the default for an unset field of this type.
/// </summary>
public enum ParticleEvent
{
    None = 0,
    Attack = 1,
    UI = 2,
}

public enum PlayModeOption
{
    Once = 0,
    Looped = 1,
    ClampForever = 2,
}

public delegate void PositionCallback(Vector3 position);

public enum RadioStationStates
{
    Playing = 0,
    Mixing = 1,
    Advertising = 2,
}

public delegate void SimpleCallback();

public enum SlideAppearOptions
{
    Down = 0,
    Up = 1,
    Left = 2,
    Right = 3,
    FadeIn = 4,
}

public enum ZombieEvents
{
    Molest = 0,
    AnimationEnd = 1,
    Reach = 2,
    Please = 3,
    Stun = 4,
    Recover = 5,
    EnergyOff = 6,
}

public enum ZombieStates
{
    Annoyed = 0,
    Alert = 1,
    Engage = 2,
    Attack = 3,
    Stunned = 4,
    Trance = 5,
    Exploding = 6,
}
