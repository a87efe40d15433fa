using UnityEngine;

public abstract class Powerup : Engageable
{

    /// <summary>
    /// succeeded tells listeners whether the power actually applied to the target.
    /// </summary>
    public delegate void EngagedEventHandler(bool succeeded);

    public event EngagedEventHandler engagedEvent;

    protected GameObject target;

    /// <summary>
    /// Only stores the target; subclasses decide success.
    /// </summary>
    public override bool Engage(GameObject go, Vector3 goPos)
    {
        this.target = go;
        return true;
    }

    /// <summary>
    /// Reports the first result only: a timed power reports from PowerupWithDuration.Engage and
    /// again from its own Engage.
    /// </summary>
    public void RaiseEngagedEvent(bool succeeded)
    {
        EngagedEventHandler handler = engagedEvent;
        engagedEvent = null;
        if (handler != null)
            handler(succeeded);
    }

}
