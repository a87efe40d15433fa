/*
 * Base for pickups that drift toward a Destination and are collected by a tap, by a trigger
 * contact, or automatically after a short delay. Collecting spawns a flying copy marked clicked,
 * which heads for TargetCounter at speedFly and replaces the original. When that copy arrives, it
 * calls IncreaseResource and destroys itself. An unclicked pickup that reaches its Destination
 * triggers a falling animation. With hasLifeSpan set, it starts flashing once the lifespan runs
 * out.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class Collectable : Pausable, IPointerDownHandler, ICollectable
{

    public int worth;
    public bool hasAutoCollectDelay;
    public bool hasLifeSpan;
    public float lifeSpan;
    private float cd;
    private Vector2 destination;
    public float speed;
    public float speedFly;
    protected Transform targetCounter;
    public bool clicked;
    public bool onDestination0;
    public bool soundPlayed;

    public GameObject flyingCollectablePrefab;

    public GameObject CoffeeCounter;

    public abstract void IncreaseResource();

    public int Worth
    {
        get
        {
            return worth;
        }
    }

void Start()
    {
        soundPlayed = false;
        onDestination0 = false;
        if (hasAutoCollectDelay)
        {
            // The int overload gives 0 or 1, so auto-collect waits zero or one second. When both
            // flags are set, this delay takes the shared cd instead of lifeSpan.
            cd = Random.Range(0, 2);
        }
        else if (hasLifeSpan == true)
        {
            cd = lifeSpan;
        }

        CoffeeCounter = GameObject.Find("Coffee_Destination");

        if(gameObject.name.Contains("Flying"))
        {
        Vector3 temp = transform.position;
        temp.z = - 200f;
        transform.position = temp;
        }
    }

    void Update()
    {
        if (paused == true)
        {
            return;
        }
        if (clicked == false && onDestination0 == false)
        {
            if (hasLifeSpan == true)
            {
                if (cd > 0.0f)
                {
                    cd -= Time.deltaTime;
                }
                else
                {
                    GetComponent<Flashing>().enabled = true;
                }
            }
            if (hasAutoCollectDelay)
            {
                if (cd > 0.0f)
                {
                    cd -= Time.deltaTime;
                }
                else
                {
					UIHandler();
                }
            }
        }
        Vector2 pos = transform.position;
        Vector2 offset = Destination - pos;        
        // Snaps to Destination when this frame's step would overshoot. At speed 2 and 0.016 s
        // frames the step is 0.032, so any remaining distance under that counts as arrival.
        if (speed * Time.deltaTime > offset.magnitude)
        {
            transform.position = new Vector3(Destination.x, Destination.y, transform.position.z);
            if (clicked)
            {
				IncreaseResource();
                Destroy(gameObject);
            }
            else
            {
                // While an unclicked pickup stays at its Destination, this flag is set again every
                // frame, so the falling trigger is also set every frame.
                onDestination0 = true;
            }
        }
        else
        {
            Vector2 posTemp = pos + offset.normalized * speed * Time.deltaTime;
            transform.position = new Vector3(posTemp.x, posTemp.y, transform.position.z);
        }

        if (onDestination0 == true)
        {
            onDestination0 = false;
            Animator an = GetComponent<Animator>();
            if (an)
            {
                an.SetTrigger("Start_Falling");
            }
            if (soundPlayed == false)
            {
                soundPlayed = true;
            }
        }

    }


	public void UIHandler()
	{
        // Without a flying prefab nothing happens and the pickup stays. The flying copy, not this
        // object, later adds the resource.
        if (flyingCollectablePrefab != null)
        {
            GameObject flyingCopy = Instantiate(flyingCollectablePrefab);
            flyingCopy.transform.position = transform.position;
            Collectable coll = flyingCopy.GetComponent<Collectable>();
            coll.speed = speedFly;
            coll.Destination = new Vector2(TargetCounter.transform.position.x, TargetCounter.transform.position.y);
            coll.clicked = true;
            Destroy(gameObject);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Singleton<UIEventManager>.Instance.OnPointerDown(this, eventData);
        UIHandler();
    }

    /// <summary>
    /// Any 2D trigger contact collects the pickup, the same as a tap does.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        UIHandler();
    }

    public Vector2 Destination
    {
        get
        {
            return destination;
        }
        set
        {
            destination = value;
        }
    }

    public virtual Transform TargetCounter
    {
        get
        {
            return targetCounter;
        }
        set
        {
            targetCounter = value;
        }
    }
}
