/*
 * Enumerations for menu screens, card kinds and spell parts; where present, the trailing COUNT
 * member equals the number of real values.
 */
using UnityEngine;

public enum MenuState
{
    MainMenu,
    Settings,
    Credits,
    HowToPlay
}

public enum CardType { Element, Shape, Cast }

public enum CastEnum { Instant, Lingering, Trap, Charged, COUNT }

public enum ElementEnum { Fire, Water, Acid, Lightning, COUNT }

public enum ShapeEnum { Circle, Beam, Wall, Point, COUNT }

/// <summary>
/// StatusEffect casts these values to int to index arrays, starting at 0 for Burning.
/// </summary>
public enum StatusEffectEnum { Burning = 0, Soaked, Corroding, Shocked, COUNT }
