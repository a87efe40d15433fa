/// <summary>
/// Animation-event receiver of a walking hipster model. Its presence also lets the hipster walk
/// away in its death state (DeathState).
/// </summary>
public class HipsterBasicEvents : Hipster_Events_Empty
{
}
