using UnityEngine;

public enum EnemyType { Flesh, Fire, Water, Metal, Explosive, COUNT }

/// <summary>
/// The first four values mirror the status effects. The rest are plain element damage.
/// </summary>
public enum DamageStatusType { Burn, Soak, Corrode, Shock, Fire, Water, Lightning, Acid, COUNT }
