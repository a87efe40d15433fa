/*
 * Popup gravity values, each given an explicit integer kept as written.
 */
namespace GooglePlayGames.BasicApi {
    public enum Gravity : int {
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,
    }
}
