namespace SelteRa
{
#if WINDOWS || XBOX
    static class Program
    {
        static GameMain game;
        public static GameMain Game
        {
            get
            {
                return game;
            }
        }
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (game = new GameMain())
            {
                game.Run();
            }
        }
    }
#endif
}
