/*
 * Counts down interval seconds of unpaused time and then fires the MimeStart trigger on the parent
 * StateMachine once; ResetInterval restarts the countdown and rearms the trigger. The countdown
 * halts while the enemy's damage is active and the wall is inactive. Projectile triggers other
 * than parabolic and vinyl ones play the hit sound through the sibling MimeWallEvents.
 */
using UnityEngine;

public class MimeWall : Pausable {
    public float interval;
    float cd;
    bool _isWallActive = false;
    public bool IsWallActive { get { return _isWallActive;} set{ _isWallActive = value;}}
    StateMachine sm;
    bool isDemageActive;
    
    readonly int start = Animator.StringToHash("MimeStart");

    /// <summary>
    /// Ensures the trigger fires once per interval; only ResetInterval clears it.
    /// </summary>
    bool setTrigger = false;

    public void ResetInterval()
    {
        cd = interval;
        setTrigger = false;
    }

    void Start()
    {
        cd = interval;
        _isWallActive = false;
        isDemageActive = false;
        sm = GetComponentInParent<StateMachine>();
        GetComponentInParent<EnemyHealth>().hitEvent += SwitchOffWall;
        EnemyDamage ed = GetComponentInParent<EnemyDamage>();
        ed.damageStartEvent += OnDamageStart;
        ed.damageStopEvent += OnDamageStop;
    }

	void OnDamageStart()
	{
		isDemageActive = true;
	}

	void OnDamageStop()
	{
		isDemageActive = false;
	}
	
    void Update()
    {
        if (paused) return;
        
        // While damage is active and the wall is down, the timer freezes rather than resetting.
        if (isDemageActive && !IsWallActive) return;
        if (cd > 0)
        {
            cd -= Time.deltaTime;
        }
        else
        {
            // After cd reaches zero this runs every frame until the wall is active, but setTrigger
            // lets the trigger fire only once.
            if (!IsWallActive)
            {
                SwitchOnWall();
            }
        }
    }
    
    public void SwitchOffWall(object caller)
    {
    }

    public void SwitchOnWall()
    {
        if (!setTrigger)
        {
            sm.SetTrigger(start);
            setTrigger = true;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The tag is compared as a string, and parabolic and vinyl projectiles are excluded from
        // the hit sound.
        if (col.tag == Tags.Projectile.ToString() && col.GetComponent<ProjectileParabolic>() == null && col.GetComponent<ProjectileVinyl>() == null)
        {
            transform.parent.GetComponentInChildren<MimeWallEvents>().OnHit(this);
        }
    }
}
