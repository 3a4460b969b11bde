/*
 * Process-wide static state for the player's options, score and server identity, read and written
 * across pages.
 */
namespace FormsWithCocosSharp
{
    static class profile
    {
        public static string backgroundPic = "1";
        public static bool isMusic = true;
        public static bool isSound = true;
        public static int score = 0;
        public static string pseudo = "";
        public static string secure = "";
        public static string id = "";
    }
}
