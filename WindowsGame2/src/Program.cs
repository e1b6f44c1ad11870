namespace WindowsGame2
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // The using block disposes the game after Run returns, which happens when the window
            // closes.
            using (ScreenManager game = new ScreenManager())
            {
                game.Run();
            }
        }
    }
}
