/*
 * Lets the user choose the serial port numbers of two modules, store them in the application
 * settings, and connect or disconnect each module. The constructor loads the saved numbers into
 * the two text boxes, and every edit writes the new text straight back to the settings. The two
 * connect handlers share one pattern. Each button's Tag records whether its module is connected.
 * The handler closes that module's port in the first recording entry, renames it from the saved
 * number, and hands it to the main window's connect or disconnect routine.
 */
using System;
using System.Text;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Resources;

namespace Winshoes_wpf
{
  /// <summary>
  /// Parametres de communication avec module
  /// </summary>
  public partial class Parametrecom : Window
  {
    /// <summary>
    /// Ressource
    /// </summary>
    ResourceManager lemanagerderesources = new ResourceManager(typeof(TranslationRes.SourceLangue));

    /// <summary>
    /// Contructeur et réglage à partir des paramètres
    /// </summary>
    public Parametrecom()
    {
      // The named text boxes exist only after InitializeComponent, so it must come before the
      // reads below.
      InitializeComponent();

      numcomWinshoe1.Text = Properties.Settings.Default.numcomWinshoe1;
      numcomWinshoe2.Text = Properties.Settings.Default.numcomWinshoe2;
    }

    /// <summary>
    /// Modification n° de com 1
    /// </summary>
    private void numcomWinshoe1_TextChanged(object sender, TextChangedEventArgs e)
    {
      // Saved on each keystroke with no check on the text, so "3" later becomes port name "COM3".
      Properties.Settings.Default.numcomWinshoe1 = numcomWinshoe1.Text;
      Properties.Settings.Default.Save();

    }

    /// <summary>
    /// Modification com 2
    /// </summary>
    private void numcomWinshoe2_TextChanged(object sender, TextChangedEventArgs e)
    {
      Properties.Settings.Default.numcomWinshoe2 = numcomWinshoe2.Text;
      Properties.Settings.Default.Save();
    }


    /// <summary>
    /// Connexion avec module 1
    /// </summary>
    private void connecter_but_MouseDown(object sender, MouseButtonEventArgs e)
    {
      // Tag holds the state as a string, where "0" means not connected and any other value is
      // treated as connected; Tag must be non-null here.
      if (connecter_but.Tag.ToString() == "0")
      {

        // The wait cursor covers the connection attempt and is reset once connectmodule returns.
        Mouse.OverrideCursor = Cursors.Wait;
        // SerialPort refuses a PortName change while open, so an open port is closed before
        // renaming.
        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Close();
        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.PortName = "COM" + Properties.Settings.Default.numcomWinshoe1;
        // Only a return of 1 counts as success; any other value leaves Tag at "0" and the icon
        // unchanged.
        if (MainWinshoe.main.connectmodule(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1) == 1)
        {
          connecter_but.Tag = "1";
          connecter_but.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Images/ouiconnect.png")));
        }
        Mouse.OverrideCursor = null;
      }
      else
      {
        if (MainWinshoe.main.deconnectermodule(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1) == 1)
          connecter_but.Tag = "0";
        connecter_but.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Images/nonconnect.png")));
      }



    }

    /// <summary>
    /// Connexion avec module 2
    /// </summary>
    private void connecter_but2_MouseDown(object sender, MouseButtonEventArgs e)
    {
      // Same sequence as module 1, using the second entry of LesWinshoes and the second saved port
      // number.
      if (connecter_but2.Tag.ToString() == "0")
      {

        Mouse.OverrideCursor = Cursors.Wait;
        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Close();
        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.PortName = "COM" + Properties.Settings.Default.numcomWinshoe2;
        if (MainWinshoe.main.connectmodule(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1) == 1)
        {
          connecter_but2.Tag = "1";
          connecter_but2.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Images/ouiconnect.png")));
        }
        Mouse.OverrideCursor = null;
      }
      else
      {
        if (MainWinshoe.main.deconnectermodule(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1) == 1)
          connecter_but2.Tag = "0";
        connecter_but2.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Images/nonconnect.png")));
      }

    }

    /// <summary>
    /// Message tout début
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Three resource strings joined with line breaks form the startup instructions.
      conseilconntextblock.Text = lemanagerderesources.GetString("entrenumcom1") + Environment.NewLine +
          lemanagerderesources.GetString("entrenumcom2") + Environment.NewLine +
         lemanagerderesources.GetString("fermfenetre");

    }

  }
}
