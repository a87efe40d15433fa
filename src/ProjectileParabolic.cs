using UnityEngine;

/// <summary>
/// Flies in an arc of the given height from where it is engaged to the target position and ends
/// there; MimeWall lets it pass over.
/// </summary>
public class ProjectileParabolic : Projectile
{
    public float height = 1f;

    Vector3 start;
    float flight;

    protected override void Init()
    {
        start = transform.position;
    }

    protected override void CalcPosition()
    {
        Vector3 d = targetPosition - start;
        d.z = 0;
        float length = d.magnitude;
        flight += movementSpeed * Time.deltaTime;
        float t = length > 0 ? Mathf.Min(flight / length, 1f) : 1f;

        Vector3 p = start + d * t;
        // Highest at the middle of the flight, for example height 1 at t 0.5.
        p.y += 4 * height * t * (1 - t);
        transform.position = p;

        if (t >= 1)
            Arrive();
    }
}
