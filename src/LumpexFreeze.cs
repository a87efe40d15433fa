/*
 * Engaged on a tower, it disables every GenericShoot child except the one named WeaponSpecial for
 * duration seconds, then re-enables them and destroys itself. It refuses to engage if the tower's
 * special is already active. If the special begins while the tower is frozen, cd drops to zero and
 * the freeze ends on the next unpaused frame.
 */
using UnityEngine;

public class LumpexFreeze : Powerup {
    public float duration;
    float cd;
    GenericShoot[] gss;
    TowerSpecial ts;

    void Start()
    {
        cd = duration;
    }

    void Update()
    {
        // Pausing stops the countdown, so paused time does not count toward duration.
        if (paused) return;

        if (cd > 0)
        {
            cd -= Time.deltaTime;
        }
        else
        {
            // gss is filled in Engage, so Update relies on Engage having run first.
            foreach (GenericShoot gs in gss)
                if( gs.name !="WeaponSpecial" )
                    gs.enabled = true;

            Destroy(gameObject);
        }
    }

	public override bool Engage (GameObject go, Vector3 goPos)
	{
		gss = go.GetComponentsInChildren<GenericShoot>();

		ts = go.GetComponent<TowerSpecial>();
		// Subscribed before the early return; ts is already set, so OnDestroy removes the
		// subscription on both paths.
		ts.specialBeginEvent += OnSpecialBegin;
		
		if (ts.SpecialActivated){
			Destroy(gameObject);
			return false;
		}

		transform.SetParent(go.transform, false);
		Vector3 position = go.transform.position;
		// Moving one unit lower on z places the effect in front of the tower.
		position.z -= 1; 
		transform.position = position;

		// The base result is returned, but the shooters are disabled whatever it is.
		bool engage =  base.Engage (go, goPos);
		foreach(GenericShoot gs in gss)
			if( gs.name !="WeaponSpecial" )
				gs.enabled = false;

		return engage;
	}

	void OnSpecialBegin(Object caller)
	{
		cd = 0;
	}

	void OnDestroy()
	{
		if (ts != null)
			ts.specialBeginEvent -= OnSpecialBegin;
	}
}
