/// <summary>
/// A record thrown along its row; MimeWall does not stop it.
/// </summary>
public class ProjectileVinyl : Projectile
{
}
