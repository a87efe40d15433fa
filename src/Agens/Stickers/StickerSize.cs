/*
 * Declares a serializable three-value size enum: Small, Medium and Large.
 */
namespace Agens.Stickers
{
    [System.Serializable]
    public enum StickerSize
    {
        Small,
        Medium,
        Large
    }
}
