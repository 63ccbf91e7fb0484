/*
 * Enumerates popup placement options; each member carries an explicit fixed numeric value.
 */
namespace GooglePlayGames.BasicApi
{
    public enum Gravity
    {
        TOP = 0x30, // Gravity.TOP
        BOTTOM = 0x50, // Gravity.BOTTOM
        LEFT = 0x03, //Gravity.LEFT,
        RIGHT = 0x05, // Gravity.RIGHT,
        CENTER_HORIZONTAL = 0x01, // Gravity.CENTER_HORIZONTAL,
    }
}
