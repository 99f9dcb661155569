/*
 * User control holding the text boxes that show one Winshoe's registers. textBox1 to textBox8 take
 * box registers 0 to 2 and 10 to 14 as stored. textBox9 to textBox19 take sole registers 0 to 10,
 * reformatted into space-separated two-character groups. The initialisationUI window reads and
 * writes these boxes directly and reuses formattalderix for its CSV export.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour propreg.xaml
    /// </summary>
    public partial class propreg : UserControl
    {
        /// <summary>
        /// Fifteen-slot array behind Regboitierlocal. The property hands out and replaces the array
        /// reference itself, not a copy.
        /// </summary>
        string []_regboitierlocal= new string[15];
        public propreg()
        {
            InitializeComponent();
            
        }
        public string []Regboitierlocal
        {
            get
            {
                return
                    _regboitierlocal;
            }
            set
            {
                _regboitierlocal = value;
            }
        }
        
        /// <summary>
        /// Box register indexes 3 to 9 get no text box here. Every index read must exist, so
        /// Regboitier needs at least 15 entries and Regsemelle at least 11.
        /// </summary>
        public void RemplirLesTextbox(ZendeRia.Winshoe lewinshoe)
        {
            textBox1.Text = lewinshoe.leregistreWinshoe.Regboitier[0];
            textBox2.Text = lewinshoe.leregistreWinshoe.Regboitier[1];
            textBox3.Text = lewinshoe.leregistreWinshoe.Regboitier[2];

            textBox4.Text = lewinshoe.leregistreWinshoe.Regboitier[10];
            textBox5.Text = lewinshoe.leregistreWinshoe.Regboitier[11];
            textBox6.Text = lewinshoe.leregistreWinshoe.Regboitier[12];
            textBox7.Text = lewinshoe.leregistreWinshoe.Regboitier[13];
            textBox8.Text = lewinshoe.leregistreWinshoe.Regboitier[14];

            textBox9.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[0]);
            textBox10.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[1]);
            textBox11.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[2]);
            textBox12.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[3]);
            textBox13.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[4]);
            textBox14.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[5]);
            textBox15.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[6]);
            textBox16.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[7]);
            textBox17.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[8]);
            textBox18.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[9]);
            textBox19.Text = formattalderix(lewinshoe.leregistreSemelle.Regsemelle[10]);
        }

        /// <summary>
        /// Collects consecutive two-character regex matches and appends a space after each; null
        /// gives an empty string. An odd final character is dropped because .. needs two
        /// characters. Example: 0000002F becomes 00 00 00 2F followed by a space.
        /// </summary>
        public string formattalderix(string lavaleur)
        {
            string leretour="";
            if(lavaleur!= null)
            {
                string[] values = Regex.Matches(lavaleur, "..")
                  .Cast<Match>()
                  .Select(m => m.Value)
                  .ToArray();

                foreach (string chiffrehex in values)
                {
                    leretour = leretour + chiffrehex +" ";
                }
            }
            return leretour;
        }
    }
}
