// Stand-in de AutoUpdater.NET (mise à jour automatique) : il ne trouve aucune mise à jour.
using System.Globalization;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        public static CultureInfo CurrentCulture;

        public static void Start(string appCast)
        {
        }
    }
}
