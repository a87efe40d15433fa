using UnityEngine;

/// <summary>
/// What an enemy is and what is being done to it: its type, the column it has reached, the state
/// flags powers set on it, and the move modifiers that scale its walk.
/// </summary>
public class EnemyStats : MonoBehaviour
{
    public delegate void ModifierHandler(object caller, ModifiedState state);

    /// <summary>
    /// Raised for every AppendModifier on moveModifier.
    /// </summary>
    public event ModifierHandler modifierAppended;

    public EnemyTypes type;

    /// <summary>
    /// Column reached, counted in tiles from the right edge of the field (EnemyMove writes it).
    /// </summary>
    public int currentColumn;

    public ModifiedState modifiedState;
    public MoveModifier moveModifier = new MoveModifier();
    public HipsterBodyParts hipsterBodyParts;

    void Awake()
    {
        moveModifier.stats = this;
    }

    internal void RaiseModifierAppended(ModifiedState state)
    {
        if (modifierAppended != null)
            modifierAppended(this, state);
    }
}
