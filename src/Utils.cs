/*
 * The program's name and web site, as the windows show them.
 */
namespace Obsalin
{
    public static class Utils
    {
        public static string AppName = "ObsaLin Desktop";
        public static string AppWebsite = "";
    }
}
