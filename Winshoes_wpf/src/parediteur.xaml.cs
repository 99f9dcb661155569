/*
 * Hides editor settings behind a password and, once it is entered, lets them be read and changed.
 * Loading fills the fields from the saved settings and from the shared sync device. The handlers
 * save the threshold, the 3D scale maximum and the sync port number, and toggle the sync flag.
 * Other buttons open or close the sync serial port or open a splash window.
 */
using System;

using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Xml.Serialization;
using ZalvaNex;
using Microsoft.Win32;

namespace Winshoes_wpf
{
  /// <summary>
  /// Paramatres editeur en %
  /// </summary>
  public partial class paraediteur : Window
  {
    public paraediteur()
    {
      InitializeComponent();
    }

    private void passwordBox1_PasswordChanged(object sender, RoutedEventArgs e)
    {
      // The password is compared on every change; once it matches, the grid is shown and this code
      // never hides it again.
      if (passwordBox1.Password == "CHANGE_ME_EDITOR_PASSWORD")
      {
        gridacacher.Visibility = System.Windows.Visibility.Visible;
      }
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Valeur de seuillage
      seuilbarytextbx.Text = Properties.Settings.Default.seuil.ToString();


      // Valeur Synchrodevice
      synchroextcheck.IsChecked = Varglobales.lesynchrdevice.Synchroactif;

      // valeur numero com uc
      numcomsynchrotxtbx.Text = Properties.Settings.Default.numcomSynchrodev;

      valmax3Dtxtbx.Text = Properties.Settings.Default.valmaxechelle.ToString();

    }

    // Connecter module externe
    private void Button_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // The port is opened only when closed, so a second click just shows the "already active"
        // message.
        if (!Varglobales.lesynchrdevice.serialPort1.IsOpen )
        {
          Varglobales.lesynchrdevice.serialPort1.Open();
          MessageBox.Show("Communication synchronisée externe activée!");
        }
        else
        {
          MessageBox.Show("La communication synchro externe est déjà activée.");
        }
      }
      catch
      {
        // Any failure to open lands here, for example a missing or busy port.
        MessageBox.Show("Erreur à l'ouverture de communication avec le module synchro.");
      }
    }


    private void numcomsynchrotxtbx_TextChanged(object sender, TextChangedEventArgs e)
    {
      Properties.Settings.Default.numcomSynchrodev = numcomsynchrotxtbx.Text;
      // The setting keeps only the number and the port name adds the prefix, so "3" gives "COM3".
      // SerialPort refuses a new name while open: the saved number then applies when this window
      // opens with the port closed, or at the next start.
      if (!Varglobales.lesynchrdevice.serialPort1.IsOpen) Varglobales.lesynchrdevice.serialPort1.PortName = "COM" + numcomsynchrotxtbx.Text;
      Properties.Settings.Default.Save();
    }

    private void synchroextcheck_Click(object sender, RoutedEventArgs e)
    {
      // IsChecked is a nullable bool; Value assumes a two-state checkbox that is never null.
      Varglobales.lesynchrdevice.Synchroactif = synchroextcheck.IsChecked.Value;
    }

    private void Button_Click_1(object sender, RoutedEventArgs e)
    {
      // Closing only an open port makes repeated clicks harmless.
      if(Varglobales.lesynchrdevice.serialPort1.IsOpen) Varglobales.lesynchrdevice.serialPort1.Close();
    }

    private void valmax3Dtxtbx_TextChanged(object sender, TextChangedEventArgs e)
    {
      try
      {
        // Convert.ToInt32 throws on empty, non-numeric or out-of-range text; the catch keeps the
        // previous saved value while the user types.
        Properties.Settings.Default.valmaxechelle = Convert.ToInt32( valmax3Dtxtbx.Text);
        Properties.Settings.Default.Save();
      }
      catch
      {
       
      }
    }

    private void Button_Click_2(object sender, RoutedEventArgs e)
    {
        // Each click opens a new splash window and leaves this one open.
        var newmain = new BDD_winshoeV2.Splashinit();
        newmain.Show();
    }

    private void Button_Click_3(object sender, RoutedEventArgs e)
    {
      int seuiltempf = 1;
      if (int.TryParse(seuilbarytextbx.Text, out seuiltempf))
      {
        // A parsed zero is raised to 1, so "0" is saved as 1; negative numbers are kept, so "-5"
        // saves -5.
        if (seuiltempf == 0) seuiltempf = 1;
      }
      Properties.Settings.Default.seuil = seuiltempf;
      Properties.Settings.Default.Save();

    }
  }
}
