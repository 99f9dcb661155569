/*
 * Refreshes the main window's analysis view after the active recording or its data changes.
 * reactualisationenfants copies the active recording's slider limits into the three-thumb time
 * slider changetempslider2, moves the thumbnail markers and rewrites the time labels. It can also
 * redraw a background strip of steps, built by creerfondsliderappui from the two Winshoe sensors
 * of recording 0; a click or double click on a step's label widens or sets the slider range to
 * that step. Other handlers rebuild the Visifire 2D chart from the sensor checkboxes, clear the
 * acquisition buffers, and filter one channel of the first sensor into an added red series. All
 * shared state is read from Varglobales: numgraph3Dactif selects the active recording, while the
 * step and chart code reads leswinshoesparenregistrements[0] directly.
 */
#region "Imports"

using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using BDD_winshoeV2;
using Infralution.Localization.Wpf;
using Personnalisation;
using Visifire.Charts;
using ZendeRia;
using WpfAnimatedGif;
using Xceed.Wpf.AvalonDock;


#endregion

namespace Winshoes_wpf

{
    public partial class MainWinshoe : Window
    {
        /// <summary>
        /// Passing detecterpas as false skips rebuilding the step strip. When numgraph3Dactif is
        /// negative the slider keeps its current values, but the labels are still rewritten from
        /// them and the trigger background is still removed.
        /// </summary>
        public void reactualisationenfants(Boolean detecterpas = true)
        {
            //màj des éléments annexes après une modif principale:
            double leduree=0;
            // Limitesslider is read as [0] selection start, [1] selection end and [2] total
            // duration, all in seconds on the slider scale.
            if (Varglobales.numgraph3Dactif >= 0)
            {
                //réactivation:

                leduree = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[2];
                double debutrefresh = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[0];
                double finrefresh = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[1];

                // Sliderventenable is held false while the range and the three thumbs are set. It
                // is set back to true once they are all placed.
                Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.Sliderventenable = false;
                // The extremes are set before the thumb values, so the values that follow are
                // placed on the new 0 to leduree span.
                Varglobales.Lanalysecontrol.changetempslider2.ModifierExtremes(0, leduree);
                Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value = debutrefresh;
                // The middle thumb goes just past the start of the selection; for a start of 2.5
                // it lands on 2.51.
                Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value = debutrefresh + 0.01;
                Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value = finrefresh;

                Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.Sliderventenable = true;

                // The thumbnail markers get 0 and the full duration, not the selected range, so
                // they frame the whole recording.
                miniaturetemps(0, leduree);
            }
            else
            {
                //désactivation:
            }
            // Each label is rounded to two decimals. With Lower 1.234 and Upper 3.5 the labels
            // read 1.23, 3.5 and a duration of 2.27 (3.5 - 1.234 = 2.266). The decimal separator
            // follows the current culture.
            Varglobales.Lanalysecontrol.tempsdebselect.Content = Math.Round(Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value,2).ToString();
            Varglobales.Lanalysecontrol.tempsfinselect.Content = Math.Round(Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value,2).ToString();
            Varglobales.Lanalysecontrol.dureeselect.Content = Math.Round(Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value,2).ToString();
            Varglobales.Lanalysecontrol.tempsactuel.Content = Math.Round(Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value,2).ToString();
            
            // The strip is rebuilt from leswinshoesparenregistrements[0] whatever recording
            // numgraph3Dactif points to.
            if (detecterpas) creerfondsliderappui();
            // The video frame window is updated only when video is enabled and its reader is open,
            // using the video's frame count, frame rate and time offset.
            if ((leMainWindowVM.Videoenable) && (leMainWindowVM.LeWrapperVideo.readerglobal.IsOpen))
            {
                Varglobales.Lanalysecontrol.lanalysecontrolVM.acutaliserCadreSliderVideo(leMainWindowVM.LeWrapperVideo.nbimagestotaldevideo, leMainWindowVM.LeWrapperVideo.freqdelavideo, leMainWindowVM.SyncroTempsVideo);
            }
            // The trigger background is removed on every call, including when no recording is
            // active. TriggerAfficherSlider below can then draw it again for the active recording.
            effacerfondslidertrigger();//gere la suppression des donnees du trigger
            // This indexes the list with numgraph3Dactif, so it only runs when a recording is
            // active.
            if (Varglobales.numgraph3Dactif >= 0)
                TriggerAfficherSlider(Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif]);
        }

        /// <summary>
        /// Takes the total duration from the longer of the two sensors' processed sample lists
        /// divided by freqacq. For example, 1200 and 1000 samples at freqacq 100 give 12 s. It
        /// indexes the list with numgraph3Dactif, so it relies on the caller's check that the value
        /// is at least 0.
        /// </summary>
        private void miniaturetemps(double deb, double fin)
        {
            double dureetotal = 0;
            // When both sensors have the same number of samples, the count of sensor 1 is used,
            // which gives the same duration.
            if (Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[0].listedatabytetraite.Count >
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[1].listedatabytetraite.Count)
                dureetotal = (double)Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[0].listedatabytetraite.Count /
                             Varglobales.freqacq;
            else
                dureetotal = (double)Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].LesWinshoes[1].listedatabytetraite.Count /
                             (double) Varglobales.freqacq;
            // With no samples the duration is 0, and the markers keep their previous place instead
            // of dividing by zero.
            if (dureetotal > 0)
            {
                // Each marker is centred on its time within minitemps, and minitemps is centred
                // inside laminiature. For example, with minitemps 200 wide, laminiature 240, a
                // marker 10 wide, deb 3 and a duration of 12: 200*0.25 - 5 + 20 = 65 px of left
                // margin.
                bordgauche.Margin = new Thickness((minitemps.Width * (deb / dureetotal)) - (bordgauche.Width / 2) + ((laminiature.Width - minitemps.Width) / 2), 0, 0, 5);
                borddroit.Margin = new Thickness((minitemps.Width * (fin / dureetotal)) - (borddroit.Width / 2) + ((laminiature.Width - minitemps.Width) / 2), 0, 0, 5);
               
            }
        }

        /// <summary>
        /// Removes the Grid named cadretriggerslider from fondslidertrigger. The loop stops right
        /// after the first removal, so the foreach does not go on over the changed Children
        /// collection, and at most one such Grid is removed per call.
        /// </summary>
        private void effacerfondslidertrigger()
        {
            // effacage du fond de sur le sliderouvert
            foreach (var child in Varglobales.Lanalysecontrol.fondslidertrigger.Children)
            {
                // Matching on the full type name finds only exact Grid instances, not types
                // derived from Grid.
                if (child.GetType().ToString() == "System.Windows.Controls.Grid")
                {
                    var fonds = (Grid)child;
                    if (fonds.Name == "cadretriggerslider")
                    {
                        Varglobales.Lanalysecontrol.fondslidertrigger.Children.Remove(fonds);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the step strip that creerfondsliderappui added earlier, found by its name
        /// cadreappuislider. As above, the loop ends right after the removal.
        /// </summary>
        private void effacerfondsliderappui()
        {
            //on efface d'abord:
            foreach (var child in Varglobales.Lanalysecontrol.fondslider.Children)
            {
                if (child.GetType().ToString() == "System.Windows.Controls.Grid")
                {
                    var fonds = (Grid) child;
                    if (fonds.Name == "cadreappuislider")
                    {
                        Varglobales.Lanalysecontrol.fondslider.Children.Remove(fonds);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the step strip from scratch. The old container is removed first, and the new one
        /// is given the name cadreappuislider so the next call can find and remove it again. Each
        /// drawn step becomes a child Grid positioned on the slider's time scale.
        /// </summary>
        private void creerfondsliderappui()
        {
            effacerfondsliderappui();
            //on trace l'image des débuts de pas pour le pied G sur le bossting
            var pasimage = new Grid();
            pasimage.Name = "cadreappuislider";
            var laheight = Varglobales.Lanalysecontrol.fondslider.ActualWidth;
            var lawidth = Varglobales.Lanalysecontrol.fondslider.ActualHeight;
            // leslimites[0] holds the step starts and leslimites[1] the step ends, as points whose
            // X is a time on the slider scale. Both lists are read once the outer list has any
            // entry.
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leslimites.Count > 0)
            {
                var lespas = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leslimites[0];
                var lespasfin = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leslimites[1];
                // The loop ends at Count - 2, so with 5 step starts only steps 1 to 4 get a box.
                for (var i = 0; i < lespas.Count - 1; i++)
                {
                    var cadrepasfond = new Grid();
                    // Width is the step's duration scaled to the track, which is the panel width
                    // less 20 px on each side. With a panel 540 wide (track 500), a slider span of
                    // 0 to 10 and a step from 2.0 to 2.6, this gives 500*0.6/10 = 30 px.
                    var lawidthappui =
                        ((Varglobales.Lanalysecontrol.fondslider.ActualWidth - 40)*
                         (lespasfin[i].X - lespas[i].X))/
                        (Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Maximum -
                         Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum);
                    var laheightappui = Varglobales.Lanalysecontrol.fondslider.ActualHeight/3;
                    // Steps whose end is not after their start are skipped, and so is every step
                    // while the panel has not been laid out yet (ActualHeight 0 gives a height of
                    // 0).
                    if ((lawidthappui > 0) && (laheightappui > 0))
                    {
                        cadrepasfond.Width = lawidthappui;
                        cadrepasfond.Height = laheightappui;

                        cadrepasfond.HorizontalAlignment = HorizontalAlignment.Left;
                        cadrepasfond.VerticalAlignment = VerticalAlignment.Top;
                        cadrepasfond.ToolTip = "W1 Pas n° " + (i + 1);
                        var image = new Image();
                        image.VerticalAlignment = VerticalAlignment.Center;
                        image.HorizontalAlignment = HorizontalAlignment.Center;
                        image.Stretch = Stretch.Uniform;
                        image.Height = 30;
                        var grid = new Grid();
                        grid.Opacity = 0.3;
                        
                        // An indexdebvoie of 0 draws the step with the left-foot image, in blue,
                        // in the top third of the strip. Any other value draws the right-foot
                        // image, in red, with a top margin of 2/3 of the height, which puts it in
                        // the bottom third.
                        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].indexdebvoie == 0)
                        {
                            image.Source = new BitmapImage(new Uri("pack://application:,,,/Images/1piedGtracemarchefin.png"));
                            grid.Background = new SolidColorBrush(Colors.Blue);
                            // The left margin is 20 px plus the step start scaled onto the track.
                            // With a start of 2.0, a Minimum of 0, a span of 10 and a track of
                            // 500, this gives 20 + 100 = 120 px.
                            cadrepasfond.Margin = new Thickness(20 + ((Varglobales.Lanalysecontrol.fondslider.ActualWidth - 40)*(lespas[i].X - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum))/
                               (Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Maximum - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum), 0, 0, 0);
                        }
                        else
                        {
                            image.Source = new BitmapImage(new Uri("pack://application:,,,/Images/1piedDtracemarchefin.png"));
                            grid.Background = new SolidColorBrush(Colors.Red);
                            cadrepasfond.Margin = new Thickness(20 + ((Varglobales.Lanalysecontrol.fondslider.ActualWidth - 40)*(lespas[i].X - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum))/
                               (Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Maximum - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum),2*Varglobales.Lanalysecontrol.fondslider.ActualHeight / 3, 0, 0);
                        }
                        
                        var label = new Label();
                        label.Content = (i + 1).ToString();
                        label.FontWeight = FontWeights.Bold;
                        label.VerticalContentAlignment = VerticalAlignment.Center;
                        label.HorizontalContentAlignment = HorizontalAlignment.Center;
                        // The tag "W1:i" is split by the click handlers to pick the sensor and the
                        // zero-based step index.
                        label.Tag = "W1:" + i;
                        label.Cursor = Cursors.Hand;
                        // A single click only widens the current selection so it covers this step.
                        // A double click sets the selection to exactly this step.
                        label.MouseDown += selectionPlusieursPasparslider;
                        label.MouseDoubleClick += selectionUnpasparslider;
                        // Children are stacked in order: the translucent colour fill, then the
                        // foot image, then the number label on top, where it takes the mouse
                        // clicks.
                        cadrepasfond.Children.Add(grid);
                        cadrepasfond.Children.Add(image);
                        cadrepasfond.Children.Add(label);
                        pasimage.Children.Add(cadrepasfond);
                    }
                }
            }
            //on trace l'image des débuts de pas pour le pied D sur le bossting
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leslimites.Count > 0)
            {
                var lespas = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leslimites[0];
                var lespasfin = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leslimites[1];
                for (var i = 0; i < lespas.Count - 1; i++)
                {
                    var cadrepasfond = new Grid();
                    var lawidthappui =
                        (Varglobales.Lanalysecontrol.fondslider.ActualWidth - 40)*
                        (lespasfin[i].X - lespas[i].X)/
                        (Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Maximum -
                         Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum);
                    var laheightappui = Varglobales.Lanalysecontrol.fondslider.ActualHeight/3;
                    if ((lawidthappui > 0) && (laheightappui > 0))
                    {
                        cadrepasfond.Width = lawidthappui;
                        cadrepasfond.Height = laheightappui;

                        cadrepasfond.HorizontalAlignment = HorizontalAlignment.Left;
                        cadrepasfond.VerticalAlignment = VerticalAlignment.Top;
                        cadrepasfond.Tag = "W2:" + i;
                        cadrepasfond.ToolTip = "W2 " + lemanagerderesources.GetString("pasmarche") + " n° " + (i + 1);
                        var image = new Image();
                        image.VerticalAlignment = VerticalAlignment.Center;
                        image.HorizontalAlignment = HorizontalAlignment.Center;
                        image.Stretch = Stretch.Uniform;
                        image.Height = 30;
                        var grid = new Grid();
                        grid.Opacity = 0.3;
                        if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].indexdebvoie == 0)
                        {
                            image.Source = new BitmapImage(new Uri("pack://application:,,,/Images/1piedGtracemarchefin.png"));
                            grid.Background = new SolidColorBrush(Colors.Blue);
                            cadrepasfond.Margin = new Thickness(20 + ((Varglobales.Lanalysecontrol.fondslider.ActualWidth - 40) * (lespas[i].X - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum)) /
                               (Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Maximum - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum)
                               , 0, 0, 0);
                        }
                        else
                        {
                            image.Source = new BitmapImage(new Uri("pack://application:,,,/Images/1piedDtracemarchefin.png"));
                            grid.Background = new SolidColorBrush(Colors.Red);
                            cadrepasfond.Margin = new Thickness(20 + ((Varglobales.Lanalysecontrol.fondslider.ActualWidth - 40) * (lespas[i].X - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum)) /
                               (Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Maximum - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Minimum)
                               , 2 * Varglobales.Lanalysecontrol.fondslider.ActualHeight / 3, 0, 0);
                        }

                        var label = new Label();
                        label.Content = (i + 1).ToString();
                        label.FontWeight = FontWeights.Bold;
                        label.VerticalContentAlignment = VerticalAlignment.Center;
                        label.HorizontalContentAlignment = HorizontalAlignment.Center;
                        label.Tag = "W2:" + i;
                        label.Cursor = Cursors.Hand;
                        label.MouseDown += selectionPlusieursPasparslider;
                        label.MouseDoubleClick += selectionUnpasparslider;
                        cadrepasfond.Children.Add(grid);
                        cadrepasfond.Children.Add(image);
                        cadrepasfond.Children.Add(label);
                        pasimage.Children.Add(cadrepasfond);
                    }
                }
            }
            // The new container is the last child just added, and a ZIndex of -99 draws it behind
            // the panel's other children.
            Varglobales.Lanalysecontrol.fondslider.Children.Add(pasimage);
            Panel.SetZIndex(Varglobales.Lanalysecontrol.fondslider.Children[Varglobales.Lanalysecontrol.fondslider.Children.Count - 1],-99);
                //on met l'image en fond
            
        }

        /// <summary>
        /// Widens the selection without ever shrinking it: the lower thumb moves down only if it is
        /// after the step start, and the upper thumb moves up only if it is before the step end. A
        /// selection of 3 to 5 and a step of 2.0 to 2.6 give 2.0 to 5. The 2D graph is then
        /// reframed from the view model's lower and upper values.
        /// </summary>
        private void selectionPlusieursPasparslider(object sender, MouseEventArgs e)
        {
            var pourtag = (Label) sender;
            var tagstring = (string) pourtag.Tag;
            var letag = tagstring.Split(new[] {':'});
            var numpas = Convert.ToInt16(letag[1]);
            Winshoe leWinshoesens;
            // Any tag other than "W1" selects the second sensor.
            if (letag[0] == "W1")
                leWinshoesens = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0];
            else
                leWinshoesens = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1];
            var munupasdeb = leWinshoesens.leslimites[0][numpas].X;
            var munupasfin = leWinshoesens.leslimites[1][numpas].X;
            if (Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value > munupasdeb)
                Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value = munupasdeb;
            if (Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value < munupasfin)
                Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value = munupasfin;
            //plus besoin de changer le middle:
            
            Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.recadregraph2D(0,Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.LowerSliderValue, true);
            Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.recadregraph2D(1, Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.UpperSliderValue, true);
            
        }
        /// <summary>
        /// Sets the selection to exactly the clicked step and puts the middle thumb at its
        /// midpoint. A step from 2.0 to 2.6 gives 2.0, 2.6 and 2.3.
        /// </summary>
        private void selectionUnpasparslider(object sender, MouseEventArgs e)
        {
            var pourtag = (Label) sender;
            var tagstring = (string) pourtag.Tag;
            var letag = tagstring.Split(new string[] {":"},StringSplitOptions.None);
            var numpas = Convert.ToInt16(letag[1]);

            Winshoe leWinshoesens;
            if (letag[0] == "W1")
                leWinshoesens = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0];
            else
                leWinshoesens = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1];
            var munupasdeb = leWinshoesens.leslimites[0][numpas].X;
            var munupasfin = leWinshoesens.leslimites[1][numpas].X;
            Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value = munupasdeb;
            Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value = munupasfin;
            Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value = munupasdeb + (munupasfin - munupasdeb)/2;
            // Both reframing calls read the view model's values after the thumbs have been moved.
            Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.recadregraph2D(0, Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.LowerSliderValue, true);
            Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.recadregraph2D(1, Varglobales.Lanalysecontrol.changetempslider2.leRangeVM.UpperSliderValue, true);
        }

        private void progressbarupdate(int lavaleur)
        {
            traitprogressbar.Value = lavaleur;
        }


        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Clears the graphs through Varglobales, with false passed as its argument.
            Varglobales.effacergraph(false);
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            var xz = 0;
            while (xz < 9)
            {
                xz++;
            }
        }
        private void checkvoies_Click(object sender, RoutedEventArgs e)
        {
            graphaffichselection();
        }

        /// <summary>
        /// Adds a series to the first chart in grillegraph1. A chart that has no trend line yet
        /// first gets a vertical red one, so repeated calls add at most one. The padding below is
        /// added only when the new series is the chart's only series.
        /// </summary>
        public void graphajoutdataserie(DataSeries laserie)
        {
            var graphPanel = (Chart) Varglobales.legraph2D.grillegraph1.Children[0];
            if (graphPanel.TrendLines.Count == 0)
            {
                // The line's position value is not set here.
                var maligne = new TrendLine();
                maligne.Orientation = Orientation.Vertical;
                maligne.LineColor = new SolidColorBrush(Colors.Red);
                maligne.LineStyle = LineStyles.Solid;
                maligne.LineThickness = 2;
                
                graphPanel.TrendLines.Add(maligne);
            }
            graphPanel.Series.Add(laserie);

            //on rajoute le dernier point pour eviter les problemes du satrt réel:
            if (graphPanel.Series.Count == 1)
            {
                // A single (0,0) point in a series hidden from the legend makes the chart's data
                // include time 0.
                var slastpoint = new DataSeries();

                slastpoint.ShowInLegend = false;

                var pnew0 = new DataPoint {XValue = 0, YValue = 0d};
                slastpoint.DataPoints.Add(pnew0);
                graphPanel.Series.Add(slastpoint);
            }
        }


        /// <summary>
        /// Rebuilds the sensor chart from the checkboxes in voiesselectpanel. It clears the grid,
        /// sets the chart modes, and for each checkbox records whether that sensor is shown in
        /// Capteurs3DversGraph2D of recording 0. It adds one coloured line for each checked sensor
        /// that has data, bounds the X axis with the active recording's selection, and places the
        /// new chart in grillegraph1.
        /// </summary>
        public void graphaffichselection()
        {
            Varglobales.legraph2D.parametrernbgraphbinaire(10, false);

            Varglobales.legraph2D.grillegraph1.Children.Clear();
            
            Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
            Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.PRESSIONCAPT;
            var ledevoir = "";
            var maserie3 = new ChartVisifireUtility.ChartClassique(true, true);

            maserie3.AnimationEnabled = false;

            maserie3.Titles[0].Text = lemanagerderesources.GetString("mesurechaqcapt");

            maserie3.AxesY[0].Title = lemanagerderesources.GetString(Varglobales.legraph2D.Unitedeforce);
            maserie3.AxesX[0].Title = lemanagerderesources.GetString("temps") + " (s)";
            foreach (var unitem in voiesselectpanel.Items)
            {
                var unitype = unitem.GetType().ToString();
                if (unitem.GetType().ToString() == "System.Windows.Controls.CheckBox")
                {
                    var checkboxx = (CheckBox) unitem;
                    var thecheckbox = checkboxx.Name.ToString();
                    // The sensor number is the text after the first underscore in the checkbox
                    // name and is one-based, so "x_12" gives index 11. A name without an
                    // underscore, or with no number after it, throws here.
                    var recupnum = thecheckbox.Split(new[] {'_'})[1];
                    var ires = Convert.ToInt16(recupnum) - 1;
                    if (checkboxx.IsChecked == true)
                    {
                        Varglobales.leswinshoesparenregistrements[0].Capteurs3DversGraph2D[ires] = true;
                        // Indices 0 to 8 are labelled with the g resource and the checkbox number.
                        // Higher indices use the d resource and ires - 8, so index 11 is labelled
                        // d-3.
                        if (ires < 9)
                        {
                            ledevoir = Personnalisation.parametresactifs.NomProduitDistributeur + " " +
                                       lemanagerderesources.GetString("g") + "-" + recupnum;
                        }
                        else
                            ledevoir = Personnalisation.parametresactifs.NomProduitDistributeur + " " +
                                       lemanagerderesources.GetString("d") + "-" +
                                       Convert.ToString(ires - 8);
                        // A checked sensor without a data list keeps its flag set to true but gets
                        // no series.
                        if (ires < Varglobales.leswinshoesparenregistrements[0].listededonnes.Count())
                        {
                            var SerieclassiqueLine1 = new ChartVisifireUtility.SerieclassiqueLine(
                                Varglobales.leswinshoesparenregistrements[0].listededonnes[ires], true);
                            // The colour comes from listecouleur at the sensor index. The series
                            // Name holds the index and its Tag holds 0; these are the two values
                            // laserie_MouseEnter and laserie_MouseLeave pass to
                            // gridanimfonctionnum.
                            SerieclassiqueLine1.Color = new SolidColorBrush(Varglobales.listecouleur[ires]);
                            SerieclassiqueLine1.LegendText = ledevoir;
                            SerieclassiqueLine1.ShowInLegend = true;
                            SerieclassiqueLine1.Name = ires.ToString();

                            SerieclassiqueLine1.Tag = 0;
                            // "#YValue" is a Visifire tooltip keyword that shows each point's Y
                            // value.
                            SerieclassiqueLine1.ToolTipText = "#YValue";

                            maserie3.Series.Add(SerieclassiqueLine1);
                        }
                    }
                    else
                        Varglobales.leswinshoesparenregistrements[0].Capteurs3DversGraph2D[ires] = false;
                }
            }
            // The axis bounds index the list with numgraph3Dactif, so this step needs an active
            // recording.
            maserie3.AxesX[0].AxisMaximum = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[1];
            maserie3.AxesX[0].AxisMinimum = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[0];
            // Same (0,0) padding as in graphajoutdataserie, added when exactly one sensor line was
            // added.
            if (maserie3.Series.Count == 1)
            {
                var slastpoint = new DataSeries();

                slastpoint.ShowInLegend = false;

                var pnew0 = new DataPoint {XValue = 0, YValue = 0d};
                slastpoint.DataPoints.Add(pnew0);
                maserie3.Series.Add(slastpoint);
            }

           

            Varglobales.legraph2D.grillegraph1.Children.Add(maserie3);

            Varglobales.legraph2D.parametrernbgraphbinaire(10, false);
            
        }


        private void laserie_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the default cursor and hides the grid that gridanimfonctionnum returns for
            // this series' Tag and Name.
            Mouse.OverrideCursor = null;
            var unserie = sender as DataSeries;
            var grille = gridanimfonctionnum(Convert.ToInt16(unserie.Tag), unserie.Name);
            grille.Visibility = Visibility.Hidden;
        }

        private void laserie_MouseEnter(object sender, MouseEventArgs e)
        {
            // Shows the animated cross on the grid for this series. The GIF is set through
            // WpfAnimatedGif on the grid's second child, which must be an Image.
            Mouse.OverrideCursor = Cursors.Hand;
            var unserie = sender as DataSeries;
            var grille = gridanimfonctionnum(Convert.ToInt16(unserie.Tag), unserie.Name);
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri("pack://application:,,,/Images/croixanimeB.gif");
            image.EndInit();
            var child = (Image) grille.Children[1];
            ImageBehavior.SetAnimatedSource(child, image);
            grille.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Checking the box unchecks every sensor checkbox, then rebuilds the chart, which clears
        /// every display flag and leaves the chart with no sensor lines. Unchecking it does
        /// nothing.
        /// </summary>
        private void tpsreelchekbox_Click(object sender, RoutedEventArgs e)
        {
            //on reset la sélection
            
            if (tpsreelchekbox.IsChecked == true)
            {
                //on doit décocher tous les capteurs 
                foreach (var unitem in voiesselectpanel.Items)
                {
                    var unitype = unitem.GetType().ToString();
                    if (unitem.GetType().ToString() == "System.Windows.Controls.CheckBox")
                    {
                        var checkboxx = (CheckBox) unitem;
                        checkboxx.IsChecked = false;
                    }
                }
                graphaffichselection();
            }
        }

        private void effacebufferbut_Click(object sender, RoutedEventArgs e)
        {
            //click pour effacer les données
            effacebuffetenfant();
        }

        /// <summary>
        /// Clears both sensors' buffers in recording 0, resets the two frame counters to "0",
        /// empties the measure list box and clears the recording's graph data.
        /// </summary>
        private void effacebuffetenfant()
        {
            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].effacerbuffer();
            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].effacerbuffer();
            nbtramelabel.Content = "0";
            nbtramelabel2.Content = "0";
            Varglobales.Lamesurecontrol.listbox1.Items.Clear();
            Varglobales.leswinshoesparenregistrements[0].effacerdatagraph();
        }

        /// <summary>
        /// Filters one channel of sensor 0 in recording 0 and plots the result in red, placing
        /// sample i at time i / freqacq (with freqacq 100, i = 250 is plotted at 2.5 s). The
        /// channel and the filter coefficient are parsed from text boxes. A FormatException or
        /// OverflowException there ends the handler with nothing plotted, and the wait cursor is
        /// always reset.
        /// </summary>
        private void passebasbut_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            try
            {
                var nouvpoints = new DataPointCollection();
                nouvpoints.Clear();
                var appuidynGtype = false;
                var values =
                    Array.CreateInstance(typeof (double), Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count);
                var resultats =
                    Array.CreateInstance(typeof (double), Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count);
                var lavoie = Convert.ToInt16(voie.Text);
                for (var i = 0; i < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count; i++)
                {
                    // values holds the chosen channel of every processed frame, in order, and is
                    // used by the two-pass moving average.
                    values.SetValue(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite[i][lavoie], i);
                }
                switch (Convert.ToString(filtretypecombbox.SelectionBoxItem))
                {
                    case "Quick_lowpass":
                        // The quick moving average runs on the whole frame table with a window of
                        // 8, and only the chosen channel is kept from its result.
                        var moyenne = Utility_Class.GeneralMethods.moymobquick(
                            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite, 8);
                        for (var i = 0; i < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count; i++)
                        {
                            resultats.SetValue(moyenne[i][lavoie], i);
                        }
                        break;
                    case "Lowpass_2pass":
                        resultats = Utility_Class.GeneralMethods.moymob2pass(values,
                            Convert.ToInt16(coeffiltre.Text));
                        break;
                    case "PolyRegress":
                        resultats = polyregress(lavoie);
                        break;
                    case "Derivation":
                        // Derivation differentiates the first data list returned by Yft(true), not
                        // the chosen channel.
                        var lalistededonnes = Varglobales.legraph2D.Yft(true);
                        resultats = derivee(lalistededonnes[0]);
                        appuidynGtype = true;
                        break;
                    default:
                        resultats = Utility_Class.GeneralMethods.moymob2pass(values,
                            Convert.ToInt16(coeffiltre.Text));
                        break;
                }
                // The points follow the length of the result, which for PolyRegress and Derivation
                // can differ from the channel's sample count.
                for (var i = 0; i < resultats.Length; i++)
                {
                    var p1 = new DataPoint();
                    p1.XValue = i*(1d/Varglobales.freqacq);
                    p1.YValue = (double) resultats.GetValue(i);
                    nouvpoints.Add(p1);
                }
                var SerieclassiqueLine2 = new ChartVisifireUtility.SerieclassiqueLine(nouvpoints, true);
                SerieclassiqueLine2.Color = new SolidColorBrush(Colors.Red);
                // Derivation replaces the whole chart with a new one holding only the result. The
                // other filters add the result to the existing first chart, which must be a Chart.
                if (appuidynGtype)
                {
                    var maserie3 = new Chartclassique();
                    Varglobales.legraph2D.grillegraph1.Children.Clear();
                    maserie3.Series.Add(SerieclassiqueLine2);
                    Varglobales.legraph2D.grillegraph1.Children.Add(maserie3);
                }
                else
                {
                    var graphPanel = (Chart) Varglobales.legraph2D.grillegraph1.Children[0];
                    graphPanel.Series.Add(SerieclassiqueLine2);
                }
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
            finally
            {
                // The cursor is reset even when some other exception leaves the handler.
                Mouse.OverrideCursor = null;
            }
        }
    }
}
