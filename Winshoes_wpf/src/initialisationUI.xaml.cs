/*
 * Gives a window to read, edit and write the registers of one of two Winshoe objects held in
 * Varglobales.leswinshoesparenregistrements[0].LesWinshoes, chosen by comboBox1 (index 0 picks the
 * first, any other index the second). Reading sends a series of queries through questionauwinshoe
 * and then copies the object's register arrays into the embedded propreg control. Writing sends
 * config or configsole commands built from that control's text boxes and then reads everything
 * back. The sole registers can also be appended as a line of a semicolon-separated CSV file and
 * reloaded from a chosen line of one. A separate button turns five decimal values into zero-padded
 * hex byte groups.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour initialisationUI.xaml
    /// </summary>
    public partial class initialisationUI : Window
    {
        /// <summary>
        /// Register editor shared by every handler here; they read and write its text boxes
        /// directly, and it is put into affipropreg when the window's Loaded event fires.
        /// </summary>
        propreg lespropreg = new propreg();
        public initialisationUI()
        {
            InitializeComponent();
            
        }
        private void initUI_Loaded(object sender, RoutedEventArgs e)
        {
            affipropreg.Content = lespropreg;
        }
        /// <summary>
        /// Sends the text tc_reset followed by a one-byte carriage return (0x0D) to both devices
        /// after switching both to ascii mode, and clears both receive buffers before and after. It
        /// always returns 0.
        /// </summary>
        int synchroparradio()
        {
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].effacerbuffer();
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].effacerbuffer();
                int retour = 0;
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].ModeactuelFormatdata = "ascii";
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].ModeactuelFormatdata = "ascii";
                Varglobales.commandeactuelle = "tc_reset" ;
                byte[] caracterereturn = new byte[1] { 0x0D };
                // The non-short-circuit & evaluates both IsOpen checks. The command goes to
                // neither port unless both are open; otherwise only a message is shown.
                if(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen & Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen)
                {
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(Varglobales.commandeactuelle);
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(Varglobales.commandeactuelle);

                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(caracterereturn, 0, caracterereturn.Length);
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Write(caracterereturn, 0, caracterereturn.Length);
                }
                else
                {
                    MessageBox.Show("Ouvrir la com");
                }

                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].effacerbuffer();
                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].effacerbuffer();

                return retour;
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
        }

        private void button4_Click(object sender, RoutedEventArgs e)
        {
            lireproprietes();
        }
        /// <summary>
        /// Sends 21 queries to the selected device, each with the flag true: status 1 to 3 and 10
        /// to 15, statussole 1 to 11, then sole. It then displays the device's leregistreWinshoe
        /// and leregistreSemelle contents. Both write handlers call this afterwards, so the form
        /// ends up showing the values read back.
        /// </summary>
        private void lireproprietes()
        {
            ZendeRia.Winshoe winshoeencours;
            if (comboBox1.SelectedIndex == 0)
                winshoeencours = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0];
            else
                winshoeencours = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1];

            winshoeencours.questionauwinshoe("status 1",true);
            winshoeencours.questionauwinshoe("status 2",true);
            winshoeencours.questionauwinshoe("status 3",true);
            winshoeencours.questionauwinshoe("status 10",true);
            winshoeencours.questionauwinshoe("status 11",true);
            winshoeencours.questionauwinshoe("status 12",true);
            winshoeencours.questionauwinshoe("status 13",true);
            winshoeencours.questionauwinshoe("status 14",true);
            winshoeencours.questionauwinshoe("status 15",true);
            winshoeencours.questionauwinshoe("statussole 1",true);
            winshoeencours.questionauwinshoe("statussole 2",true);
            winshoeencours.questionauwinshoe("statussole 3",true);
            winshoeencours.questionauwinshoe("statussole 4",true);
            winshoeencours.questionauwinshoe("statussole 5",true);
            winshoeencours.questionauwinshoe("statussole 6", true);
            winshoeencours.questionauwinshoe("statussole 7", true);
            winshoeencours.questionauwinshoe("statussole 8", true);
            winshoeencours.questionauwinshoe("statussole 9", true);
            winshoeencours.questionauwinshoe("statussole 10", true);
            winshoeencours.questionauwinshoe("statussole 11", true);
            winshoeencours.questionauwinshoe("sole", true);

            lespropreg.RemplirLesTextbox(winshoeencours);
            numsemlbl.Content=winshoeencours.leregistreSemelle.IDNumber;
            // Box register index 9 is not among the text boxes filled by RemplirLesTextbox, so it
            // is shown in versfirmlbl here.
            versfirmlbl.Content= winshoeencours.leregistreWinshoe.Regboitier[9];
        }

        /// <summary>
        /// Switching device only redisplays the registers already held for it. Nothing is sent, so
        /// the boxes show whatever was last read until button4 queries again.
        /// </summary>
        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(comboBox1.SelectedIndex==0)
            {
                
                lespropreg.RemplirLesTextbox(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0]);
            }
            else
            {
                lespropreg.RemplirLesTextbox(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1]);
            }
        }

        /// <summary>
        /// Writes textBox1 and textBox2 as config 1 and config 2 commands with the flag false, then
        /// re-reads every register.
        /// </summary>
        private void button5_Click(object sender, RoutedEventArgs e)
        {

            ZendeRia.Winshoe winshoeencours;
            if (comboBox1.SelectedIndex == 0)
                winshoeencours = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0];
            else
                winshoeencours = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1];
            winshoeencours.questionauwinshoe("config 1 " + lespropreg.textBox1.Text,false);
            winshoeencours.questionauwinshoe("config 2 " + lespropreg.textBox2.Text, false);
            lireproprietes();
        }

        /// <summary>
        /// Sends configsole 1 to 11 from textBox9 to textBox19, pausing 300 ms after each. The
        /// sleeps run on the UI thread, so the window stops responding for about 3.3 s. The text
        /// goes out exactly as displayed, including the spaces formattalderix inserted, for example
        /// configsole 1 00 00 00 2F followed by a space.
        /// </summary>
        private void button6_Click(object sender, RoutedEventArgs e)
        {
            ZendeRia.Winshoe winshoeencours;
            if (comboBox1.SelectedIndex == 0)
                winshoeencours = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0];
            else
                winshoeencours = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1];
            winshoeencours.questionauwinshoe("configsole 1 " + lespropreg.textBox9.Text, false);
            System.Threading.Thread.Sleep(300);
            winshoeencours.questionauwinshoe("configsole 2 " + lespropreg.textBox10.Text, false);
            System.Threading.Thread.Sleep(300);
            winshoeencours.questionauwinshoe("configsole 3 " + lespropreg.textBox11.Text, false);
            System.Threading.Thread.Sleep(300);
            winshoeencours.questionauwinshoe("configsole 4 " + lespropreg.textBox12.Text, false);
            System.Threading.Thread.Sleep(300);
            winshoeencours.questionauwinshoe("configsole 5 " + lespropreg.textBox13.Text, false);
            System.Threading.Thread.Sleep(300);
            winshoeencours.questionauwinshoe("configsole 6 " + lespropreg.textBox14.Text, false);
            System.Threading.Thread.Sleep(300);
            winshoeencours.questionauwinshoe("configsole 7 " + lespropreg.textBox15.Text, false);
            System.Threading.Thread.Sleep(300);
            winshoeencours.questionauwinshoe("configsole 8 " + lespropreg.textBox16.Text, false);
            System.Threading.Thread.Sleep(300);
            winshoeencours.questionauwinshoe("configsole 9 " + lespropreg.textBox17.Text, false);
            System.Threading.Thread.Sleep(300);

            winshoeencours.questionauwinshoe("configsole 10 " + lespropreg.textBox18.Text, false);
            System.Threading.Thread.Sleep(300);
            winshoeencours.questionauwinshoe("configsole 11 " + lespropreg.textBox19.Text, false);
            System.Threading.Thread.Sleep(300);
            lireproprietes();
        }

        /// <summary>
        /// Parses five decimals with the current culture's separator, scales them by 10^13, 10^10,
        /// 10^7, 10^5 and 10^3, and truncates each to Int32. Each result is shown in hex in its own
        /// box (at least 2 digits, 4 for the last). textBox4 then joins all five, padded to 4 hex
        /// digits and split into byte pairs, followed by 00 00. Example: 12.5 in textBox3 gives
        /// 12500 = 0x30D4, shown as 30D4 and joined as 30 D4.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            
            // The scaled value has to fit in Int32 (about ±2.1e9), which for this field means
            // inputs within roughly ±0.000214. The cast drops the fractional part toward zero.
            Int32 lacoorZ = (Int32)(Double.Parse(textBox_.Text, System.Globalization.CultureInfo.CurrentCulture )*10000000000000);
            Int32 lacoorX = (Int32)(Double.Parse(textBox0.Text, System.Globalization.CultureInfo.CurrentCulture) * 10000000000);
            Int32 lacoorY = (Int32)(Double.Parse(textBox1.Text, System.Globalization.CultureInfo.CurrentCulture) * 10000000);
            Int32 lacoorH = (Int32)(Double.Parse(textBox2.Text, System.Globalization.CultureInfo.CurrentCulture) * 100000);
            Int32 lacogpt = (Int32)(Double.Parse(textBox3.Text, System.Globalization.CultureInfo.CurrentCulture) * 1000);
            // The variable names do not follow the boxes: lacoorXHexa holds the value from
            // textBox_, lacoorYHexa the one from textBox0 and lacoorZHexa the one from textBox1.
            // They are written back in the same order they were read.
            string lacoorXHexa = lacoorZ.ToString("X2");
            string lacoorYHexa = lacoorX.ToString("X2");
            string lacoorZHexa = lacoorY.ToString("X2");
            string lacoorHHexa = lacoorH.ToString("X2");
            string lacogptHexa = lacogpt.ToString("X4");
            textBox_H.Text = lacoorXHexa;
            textBox0_H.Text = lacoorYHexa;
            textBox5.Text = lacoorZHexa;
            textBox6.Text = lacoorHHexa;
            textBox7.Text = lacogptHexa;

            // Each group returned by hexcomplete0 already ends with a space, so the added
            // separator leaves two spaces between groups.
            textBox4.Text = hexcomplete0(lacoorXHexa, 4) + " " + hexcomplete0(lacoorYHexa, 4) + " " + hexcomplete0(lacoorZHexa, 4) + " " + hexcomplete0(lacoorHHexa, 4) + " " + hexcomplete0(lacogptHexa, 4)+" 00 00";
        }
        //le winshoe attend des hexa sur 4 digits
        private string hexcomplete0(string hexorigine,int taillecherchee)
        {
            // Left-pads with zeros up to taillecherchee digits. If the string is already longer,
            // the count is negative, the loop does nothing and the string passes through
            // unchanged. Example: 3E8 (1000) with 4 gives 03E8, then 03 E8 followed by a space.
            Int32 digitsamettre = (taillecherchee - hexorigine.Length);
            string Zeros ="";
            for (int i = 0; i < digitsamettre; i++)
            {
                Zeros = Zeros + "0";
            }
            
            string hexafin= Zeros +hexorigine;
            return Hexformatwinshoe(hexafin);
        }
        //formatage des hexa pour le winshoe
        private string Hexformatwinshoe(string formatcomplet)
        {
            string hexaformate = "";
            // Cuts the string into two-character groups, each followed by a space. The length must
            // be even, since an odd length makes the last Substring(i, 2) throw
            // ArgumentOutOfRangeException; a 5-digit value passed through hexcomplete0 unpadded
            // would do that.
            for (int i = 0; i < formatcomplet.Length; i+=2)
            {
                   hexaformate += formatcomplet.Substring(i, 2) +" ";
            }
                return hexaformate;
        }

        /// <summary>
        /// Builds one CSV line for the selected device: the sole IDNumber, then sole registers 0 to
        /// 8 in formattalderix's spaced-pair form, each ended by a semicolon. Registers 9 and 10
        /// are not written; the import handler fills their boxes with fixed values instead.
        /// </summary>
        private void exportcoef_Click(object sender, RoutedEventArgs e)
        {
            ZendeRia.Winshoe winshoeencours;
            if (comboBox1.SelectedIndex == 0)
                winshoeencours = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0];
            else
                winshoeencours = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1];
            String donneesligne = winshoeencours.leregistreSemelle.IDNumber +";";
            
            for (int i = 0; i < 9; i++)
            {
                donneesligne = donneesligne  + lespropreg.formattalderix(winshoeencours.leregistreSemelle.Regsemelle[i]) +";";
            }
            string nomdufichier="";
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            // Set filter for file extension and default file extension
            dlg.DefaultExt = ".csv";
            dlg.Filter = "Fichier implantation capteurs (.csv)|*.csv";
            // With the overwrite prompt off and the writer below opened in append mode, choosing
            // an existing file adds a line rather than replacing the file. Repeated exports
            // therefore build a table that the import handler reads by line number.
            dlg.OverwritePrompt = false ;

            // Display SaveFileDialog by calling ShowDialog method
            Nullable<bool> result = dlg.ShowDialog();

            // Get the selected file name 
            if (result == true)
            {
                nomdufichier = dlg.FileName;
            }
            // A cancelled dialog leaves the name empty, and nothing is written.
            if (nomdufichier == "")
            { }
            else
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(nomdufichier,true);
                if (sw != System.IO.StreamWriter.Null)
                {
                    sw.WriteLine(donneesligne);
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Reads the line of the chosen CSV file whose 1-based number is in numlignecoef. Its first
        /// field goes to numsemlbl and the next nine to textBox9 through textBox17, then textBox18
        /// and textBox19 get fixed values. Nothing is sent to the device here; button6 writes the
        /// boxes.
        /// </summary>
        private void importcoef_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = ".csv";
            dlg.Filter = "Fichier implantation capteur (.csv)|*.csv";
            string nomdufichier="";
            try
            {
                bool? result = dlg.ShowDialog();
                if (result == true)
                {
                    nomdufichier = dlg.FileName;
                    if (System.IO.File.Exists(nomdufichier))
                    {
                        //fichier existe
                        String chaineretenue;
                        //derouler le fichier ligne par ligne jusqu'a la bonne
                        int lignecourante=1;
                        System.IO.StreamReader sr = new System.IO.StreamReader(nomdufichier);
                        if (sr != System.IO.StreamReader.Null)
                        {
                            // Convert.ToInt16 throws on non-numeric text or values above 32767.
                            // Like every other exception in this handler, that is swallowed by the
                            // empty catch, so the form stays as it was.
                            int numligneclcoef = System.Convert.ToInt16(numlignecoef.Text);
                            do
                            {
                                chaineretenue = sr.ReadLine();
                                
                                if(lignecourante == numligneclcoef)
                                {
                                    // A line written by the export handler ends with a semicolon,
                                    // so splitting it yields 11 elements with an empty last one.
                                    // Indexes up to 9 are read, so a line with fewer than 10
                                    // fields throws part way through, and the boxes already
                                    // assigned keep their new text.
                                    string[] iii = chaineretenue.Split(';');//va travailler avec : numero donnees
                                    numsemlbl.Content = iii[0];
                                    lespropreg.textBox9.Text = iii[1];
                                    lespropreg.textBox10.Text = iii[2];
                                    lespropreg.textBox11.Text = iii[3];
                                    lespropreg.textBox12.Text = iii[4];
                                    lespropreg.textBox13.Text = iii[5];
                                    lespropreg.textBox14.Text = iii[6];
                                    lespropreg.textBox15.Text = iii[7];
                                    lespropreg.textBox16.Text = iii[8];
                                    lespropreg.textBox17.Text = iii[9];
                                }
            
                                lignecourante++;
                            } while ((!(chaineretenue == null)) & (!(chaineretenue == "")));
                            sr.Close();
                            lespropreg.textBox18.Text = "00 00 00 01";
                            lespropreg.textBox19.Text = "00 00 00 47";
                        }
                        else { }
                    }
                    else { }
                }
            }//try
            catch
            {
            }
        }

        

        

        

        
       
    }//class
}
