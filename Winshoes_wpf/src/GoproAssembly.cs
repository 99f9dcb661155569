using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace GoproAssembly
{
    public enum nomdecommande
    {
        ENREGISTRER,
        ABON_MODE_VIDEO,
        CAMERASDCARDDELETE
    }

    /// <summary>
    /// Les commandes HTTP de la caméra, jointe par son wifi à l'adresse 10.5.5.9. La caméra demande
    /// à chaque commande son mot de passe wifi (gopromdp).
    /// </summary>
    public static class GoproCommandList
    {
        public static string GoprocommandToString(nomdecommande lacommande)
        {
            string lemdp = Uri.EscapeDataString(Winshoes_wpf.Properties.Settings.Default.gopromdp ?? "");
            switch (lacommande)
            {
                case nomdecommande.ENREGISTRER:
                    return "http://10.5.5.9/bacpac/SH?t=" + lemdp + "&p=%01";
                case nomdecommande.ABON_MODE_VIDEO:
                    // arrêt de l'enregistrement, la caméra reste en mode vidéo
                    return "http://10.5.5.9/bacpac/SH?t=" + lemdp + "&p=%00";
                default:
                    // efface toute la carte SD
                    return "http://10.5.5.9/camera/DA?t=" + lemdp;
            }
        }
    }

    public static class GoproLink
    {
        /// <summary>
        /// Envoie la commande à la caméra. Une caméra absente ne bloque pas la mesure : l'échec est
        /// seulement écrit sur la console.
        /// </summary>
        public static void commandepourgopro(string lacommande)
        {
            try
            {
                lirepage(lacommande);
            }
            catch (WebException exc)
            {
                Console.WriteLine(exc.ToString());
            }
        }

        /// <summary>Les vidéos (.MP4) du dossier de la caméra, dans l'ordre de sa page.</summary>
        public static List<string> listeenregistrements(string adressedossier)
        {
            List<string> lesvideos = new List<string>();
            foreach (Match lelien in Regex.Matches(lirepage(adressedossier), "href=\"([^\"]+)\"", RegexOptions.IgnoreCase))
            {
                string lenom = Path.GetFileName(Uri.UnescapeDataString(lelien.Groups[1].Value));
                if (lenom.EndsWith(".MP4", StringComparison.OrdinalIgnoreCase) && !lesvideos.Contains(lenom)) lesvideos.Add(lenom);
            }
            return lesvideos;
        }

        /// <summary>Démarre le téléchargement du fichier ; le WebClient rendu en signale l'avancée et la fin.</summary>
        public static WebClient telecharg1fichier(string adressefichier, string fichierdestination)
        {
            WebClient lewebclient = new WebClient();
            lewebclient.DownloadFileAsync(new Uri(adressefichier), fichierdestination);
            return lewebclient;
        }

        private static string lirepage(string adresse)
        {
            HttpWebRequest larequete = (HttpWebRequest)WebRequest.Create(adresse);
            larequete.Timeout = 5000;
            using (WebResponse lareponse = larequete.GetResponse())
            using (StreamReader lelecteur = new StreamReader(lareponse.GetResponseStream()))
            {
                return lelecteur.ReadToEnd();
            }
        }
    }
}
