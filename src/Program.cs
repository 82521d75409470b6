/*
 * Runs Game1 with the touch screen component added, so mouse presses reach its touch input.
 */
namespace SimpleSleepWP7
{
    public static class Program
    {
        static void Main()
        {
            using (Game1 game = new Game1())
            {
                game.Components.Add(new TouchScreen(game));
                game.Run();
            }
        }
    }
}
