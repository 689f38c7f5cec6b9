/*
 * One monitor's bounds as ScreenHelper reads them, in screen pixels.
 */
namespace PokerSpotFree
{
    public class ScreenInfo
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
