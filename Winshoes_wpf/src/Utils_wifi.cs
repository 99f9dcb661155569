/*
 * Drives Windows wifi through netsh. Each operation starts netsh with arguments, reads its whole
 * text output and parses it with regular expressions. listerwifi takes network names from the scan
 * report. connecter writes a temporary WPA2-PSK profile, adds it, deletes the file, asks netsh to
 * connect and then polls the interface report. Both parsers depend on the "SSID" label in netsh
 * output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace NativeWifi
{
    /// <summary>Le wifi par la commande netsh de Windows.</summary>
    public static class Utils_wifi
    {
        /// <summary>Les noms des réseaux wifi visibles.</summary>
        public static List<string> listerwifi()
        {
            List<string> lesreseaux = new List<string>();
            // The pattern matches lines such as "SSID 2 : Reseau" and captures the trimmed name;
            // it needs at least one character, so a line with an empty name gives no match.
            foreach (Match lereseau in Regex.Matches(netsh("wlan show networks"), @"^\s*SSID \d+\s*:[ \t]*(.+?)\s*$", RegexOptions.Multiline))
            {
                // A name seen more than once is kept once, in first-seen order.
                if (!lesreseaux.Contains(lereseau.Groups[1].Value)) lesreseaux.Add(lereseau.Groups[1].Value);
            }
            return lesreseaux;
        }

        /// <summary>
        /// Rejoint le réseau ssid (WPA2, clé motdepasse) par un profil wifi à son nom. Vrai quand la
        /// carte wifi y est connectée, dans les 10 s.
        /// </summary>
        public static bool connecter(string ssid, string motdepasse)
        {
            try
            {
                // The profile keeps the key unprotected as plain text, and the file lives only
                // until the finally below deletes it.
                string fichierprofil = Path.Combine(Path.GetTempPath(), "profilwifi.xml");
                // SecurityElement.Escape makes the XML valid, for example "A&B" becomes "A&amp;B".
                // The same value is both the profile name and the SSID, which is why the connect
                // step names the profile by ssid.
                File.WriteAllText(fichierprofil, string.Format(
                    "<?xml version=\"1.0\"?><WLANProfile xmlns=\"http://www.microsoft.com/networking/WLAN/profile/v1\">" +
                    "<name>{0}</name><SSIDConfig><SSID><name>{0}</name></SSID></SSIDConfig>" +
                    "<connectionType>ESS</connectionType><connectionMode>manual</connectionMode><MSM><security>" +
                    "<authEncryption><authentication>WPA2PSK</authentication><encryption>AES</encryption><useOneX>false</useOneX></authEncryption>" +
                    "<sharedKey><keyType>passPhrase</keyType><protected>false</protected><keyMaterial>{1}</keyMaterial></sharedKey>" +
                    "</security></MSM></WLANProfile>", SecurityElement.Escape(ssid), SecurityElement.Escape(motdepasse)));
                try
                {
                    netsh("wlan add profile filename=\"" + fichierprofil + "\"");
                }
                finally
                {
                    // The file is deleted even if netsh throws. netsh's exit code is never
                    // checked, so a failed add shows up only as no connection.
                    File.Delete(fichierprofil);
                }
                netsh("wlan connect name=\"" + ssid + "\"");
                // 20 tries at 500 ms give at most 10 s, and the first check comes after 0.5 s.
                for (int i = 0; i < 20; i++)
                {
                    Thread.Sleep(500);
                    // Two things are required: the interface report must name the SSID, with the
                    // SSID escaped so that "." is literal, and some wireless adapter must be Up.
                    // The adapter test is not tied to that SSID.
                    if (Regex.IsMatch(netsh("wlan show interfaces"), @"^\s*SSID\s*:[ \t]*" + Regex.Escape(ssid) + @"\s*$", RegexOptions.Multiline)
                        && Array.Exists(NetworkInterface.GetAllNetworkInterfaces(), c => c.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && c.OperationalStatus == OperationalStatus.Up))
                        return true;
                }
            }
            catch (Exception exc)
            {
                // Any exception, such as a file write or process start failure, is printed and
                // returns false, the same result as a timeout.
                Console.WriteLine(exc.ToString());
            }
            return false;
        }

        private static string netsh(string arguments)
        {
            ProcessStartInfo lesinfos = new ProcessStartInfo("netsh", arguments);
            lesinfos.UseShellExecute = false;
            lesinfos.CreateNoWindow = true;
            lesinfos.RedirectStandardOutput = true;
            // netsh writes in the console OEM code page; decoding with it keeps accented letters
            // in labels and names intact.
            lesinfos.StandardOutputEncoding = Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.OEMCodePage);
            using (Process leprocessus = Process.Start(lesinfos))
            {
                // The output is read to the end before WaitForExit, so a full output pipe cannot
                // block netsh while this thread waits for it to exit.
                string lasortie = leprocessus.StandardOutput.ReadToEnd();
                leprocessus.WaitForExit();
                return lasortie;
            }
        }
    }
}
