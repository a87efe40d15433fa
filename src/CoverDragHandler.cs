/*
 * Moves this object to follow the pointer smoothly and keeps the parent Binoculars camera in step.
 * Pointer down and drag only record the target screen point and mark the position stale.
 * FixedUpdate then SmoothDamps toward the world point under that screen point and calls
 * UpdateCamera each step until the object stops moving. Init, run from Start, centers the object
 * on screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CoverDragHandler: MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler
{
    /// <summary>
    /// Screen position of the object, taken at pointer down or in Init. Its z is the depth used to
    /// map pointer positions back to world space.
    /// </summary>
    Vector3 _screenPoint;
    Vector3 _curScreenPoint;
    Vector3 _curPosition;
    Vector3 _velocity = Vector3.zero;

    public float SmoothTime;
    public Camera camera_attached;

    private Binoculars binoculars;

    /// <summary>
    /// False while the object is still easing toward _curScreenPoint.
    /// </summary>
    private bool posValid = false;

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        _curScreenPoint = new Vector3(eventData.position.x, eventData.position.y, _screenPoint.z);
        posValid = false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _screenPoint = camera_attached.WorldToScreenPoint(gameObject.transform.position);
        _curScreenPoint = new Vector3(eventData.position.x, eventData.position.y, _screenPoint.z);
        _curPosition = camera_attached.ScreenToWorldPoint(_curScreenPoint);
        posValid = false;
    }
    
    public void Init()
    {
        binoculars = GetComponentInParent<Binoculars>();

        _screenPoint = camera_attached.WorldToScreenPoint(gameObject.transform.position);
        _curScreenPoint = new Vector3(Screen.width / 2f, Screen.height / 2f, _screenPoint.z);
        _curPosition = camera_attached.ScreenToWorldPoint(_curScreenPoint);
        transform.position = _curPosition;
        var local_pos = transform.localPosition;
        local_pos.y = -0.5f;
        local_pos.z = 0f;
        transform.localPosition = local_pos;
        binoculars.UpdateCamera();

        posValid = true;
    }

    void Start()
    {
        Init();
    }

    void FixedUpdate()
    {
        if (!posValid)
        {
            var oldPos = transform.position;
            _curPosition = camera_attached.ScreenToWorldPoint(_curScreenPoint);
            transform.position = Vector3.SmoothDamp(transform.position, _curPosition, ref _velocity, SmoothTime);
            binoculars.UpdateCamera();
            // Near-zero movement this step means SmoothDamp has settled, so updates stop until the
            // next pointer input.
            if (Mathf.Approximately(0, (oldPos - transform.position).magnitude))
            {
                posValid = true;
            }
        }
    }
}
