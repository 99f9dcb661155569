/*
 * Detects steps in the pressure recordings, runs the ribbon and button handlers for the 2D graph,
 * and steers downloads from the two Winshoe devices. Step detection works on the sample lists of
 * the first recording. One path averages each shoe's sensor columns and times the crossings of the
 * two curves. The other finds sharp rises and falls in one sensor column per shoe. The results are
 * stored in each shoe's leslimites for the slider background. Device events can arrive off the UI
 * thread, so every screen change they cause is queued through a Dispatcher. The download flow runs
 * in order: assisttelech_Click, then gestiontelecharg, then the per-shoe finish flags, then
 * telechargementtoutwinshoefin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ZendeRia;
using System.Timers;
using System.Windows.Interop;
using System.Windows.Threading;
using Utility_Class;
using System.Windows.Controls.Ribbon;
using Personnalisation;
using ZalvaNex;
using System.Threading;
using System.Windows.Media.Media3D;
using TranslationRes;
using ChartVisifireUtility;
using Xceed.Wpf.AvalonDock.Themes;
using System.Resources;
using Xceed.Wpf.AvalonDock.Converters;
using Visifire.Charts;


namespace Winshoes_wpf
{
    /// <summary>
    /// Logique d'interaction pour MainWinshoe.xaml
    /// </summary>
    public partial class MainWinshoe : Window
    {
        /// <summary>
        /// Returns two lists of chart points for the 1-based shoe numwinshoebase: the lowest and
        /// the highest flipped centre-of-pressure position between each pair of successive
        /// crossings of the two shoes' average curves. It also draws the average curves, the
        /// crossings and the centre-of-pressure curve on the 2D chart. It returns an empty list
        /// when that shoe has no processed samples.
        /// </summary>
        private List<List<Point>> limitesdepasparcdp_new(unenregistrement cetenregistrement, int numwinshoebase)
        {
            // The caller passes a 1-based shoe number, while LesWinshoes is 0-based, so shoe 2
            // becomes index 1.
            int numwinshoe = numwinshoebase - 1;
            List<List<Point>> sortie = new List<List<Point>>();
            if (cetenregistrement.LesWinshoes[numwinshoe].listedatabytetraite.Count > 0)
            {
              

                DataPointCollection lespoints1 = new DataPointCollection();
                DataPointCollection lespoints2 = new DataPointCollection();
                List<double> yref = new List<double>();
                List<double> yreffinlist = new List<double>();
                // The two average curves come from shoes 0 and 1 of the first recording, whatever
                // recording is passed in. The recording argument only decides the crossing
                // direction and the centre-of-pressure samples.
                foreach (double[] lesdonnees in Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite)
                {
                    double[] paccpd= new double[9];
                    // Copies columns 1 to 9 of the sample and skips column 0, so the nine values
                    // handed to moyenne are the sensor readings of one shoe.
                    Array.Copy(lesdonnees, 1, paccpd, 0, 9);
                    double valmoy = GeneralMethods.moyenne(paccpd);
                    lespoints1.Add(new DataPoint
                    {
                        XValue = (double)lespoints1.Count / Varglobales.freqacq,
                        YValue = valmoy
                    });
                    yref.Add(valmoy);
                }
                foreach (double[] lesdonnees in Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].listedatabytetraite)
                {
                    double[] paccpd = new double[9];
                    Array.Copy(lesdonnees, 1, paccpd, 0, 9);
                    double valmoy = GeneralMethods.moyenne(paccpd);
                    lespoints2.Add(new DataPoint
                    {
                        XValue = (double)lespoints2.Count / Varglobales.freqacq,
                        YValue = valmoy
                    });
                    yreffinlist.Add(valmoy);
                }
                Chart thechart = (Chart)Varglobales.legraph2D.grillegraph1.Children[0];
                // Clears the chart before the new series are added, so only this analysis is
                // shown.
                Varglobales.effacergraph(false);

                SerieclassiqueLine leCourbe = new SerieclassiqueLine(lespoints1, true);
                thechart.Series.Add(leCourbe);
                leCourbe = new SerieclassiqueLine(lespoints2, true);
                thechart.Series.Add(leCourbe);

                Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;

                DataPointCollection lespointsinter = new DataPointCollection();
                List<int> borneintersect = new List<int>();
                // The loop looks at each pair (i-1, i) and stops before the last sample.
                // yreffinlist must have at least yref.Count - 1 entries, or the indexer throws.
                for (int i = 1; i < yref.Count - 1; i++)
                {
                    // indexdebvoie picks which curve must rise above the other. When it is 0, a
                    // crossing is shoe 1 going from below shoe 2 to above it; otherwise the roles
                    // are swapped.
                    if (cetenregistrement.LesWinshoes[numwinshoe].indexdebvoie == 0)
                    {
                        if (yref[i - 1] < yreffinlist[i - 1] & yref[i] > yreffinlist[i] )
                        {
                            // The marker sits halfway between the two samples. With i = 40 at 100
                            // Hz it lands at X = 0.395 s, and its height is the mean of the rising
                            // curve's two values.
                            lespointsinter.Add(new DataPoint
                            {
                                XValue = (i-0.5) / Varglobales.freqacq,
                                YValue = (yref[i] + yref[i - 1]) / 2
                            });
                            // Stores the sample index i, not the time. The min/max search below
                            // scans sample ranges between these indices.
                            borneintersect.Add(i);
                        }
                    }
                    else
                    {
                        if (yreffinlist[i - 1] < yref[i - 1] & yreffinlist[i] > yref[i])
                        {
                            lespointsinter.Add(new DataPoint
                            {
                                XValue = (i - 0.5) / Varglobales.freqacq,
                                YValue = (yreffinlist[i] + yreffinlist[i - 1]) / 2
                            });
                            borneintersect.Add(i);
                        }
                    }
                }
                DataSeries dpseries = new DataSeries()
                {
                    RenderAs = RenderAs.Point,
                    DataPoints = lespointsinter,
                    MarkerColor = new SolidColorBrush(Colors.Red),
                    MarkerBorderThickness = new Thickness(2),
                    MarkerEnabled = true,
                    MarkerSize = 10,
                    MarkerType = Visifire.Commons.MarkerTypes.Circle,
                    ShowInLegend = true,

                };
                thechart.Series.Add(dpseries);
                //Limite axe X Debut
                thechart.AxesX[0].AxisMaximum = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[1];
                thechart.AxesX[0].AxisMinimum = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[0];
                //Limite axe X Fin

                DataPointCollection lepoint3D = new DataPointCollection();
                List<double> pos3Yref = new List<double>();
                Point pos3d = new Point();
                // Computes one centre of pressure per sample of the chosen shoe, using the
                // pressure threshold from the settings.
                for (int i = 0; i < cetenregistrement.LesWinshoes[numwinshoe].listedatabytetraite.Count; i++)
                {
                    DataPoint point3D;
                    point3D = Varglobales.barycentrepression(cetenregistrement, numwinshoe + 1, i, Properties.Settings.Default.seuil);
                    // When the centre is undefined (NaN in either coordinate), the last valid
                    // position is reused. Before the first valid sample, that position is (0, 0).
                    if (double.IsNaN((double)point3D.XValue) | double.IsNaN(point3D.YValue))
                    {
                        point3D = new DataPoint
                        {
                            XValue = pos3d.X,
                            YValue = pos3d.Y
                        };
                    }
                    else
                        pos3d = new Point
                        {
                            X = (double)point3D.XValue,
                            Y = point3D.YValue
                        };

                    lepoint3D.Add(new DataPoint
                    {
                        XValue = (double)i / Varglobales.freqacq,
                        YValue = (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - point3D.YValue)*10

                    });
                    pos3Yref.Add(Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y - point3D.YValue);
                }
                leCourbe = new SerieclassiqueLine(lepoint3D, true);
                leCourbe.Color = new SolidColorBrush(Colors.Black);
                thechart.Series.Add(leCourbe);

                //on cherche les min et max autour des intersections
                List<Point> mimaxdebut = new List<Point>();
                List<Point> mimaxfin = new List<Point>();
                // Takes each pair of successive crossings. With crossings at samples 10, 40 and
                // 70, the ranges 10–39 and 40–69 are scanned, which gives two entries in each
                // list.
                for (int i1 = 0; i1 < borneintersect.Count - 1; i1++)
                {
                    // The maximum search starts at 0 and the minimum search at 4096. Only values
                    // above 0 or below 4096 move them. If none do, the stored index stays 0 and
                    // the point at sample 0 is used.
                    double ref0 = 0;
                    int ref0alt = 0;
                    double ref4096 = 4096;
                    int ref4096alt = 0;
                    for (int i2 = borneintersect[i1]; i2 < borneintersect[i1 + 1]; i2++)
                    {
                        if (pos3Yref[i2] > ref0)
                        {
                            ref0 = pos3Yref[i2];
                            ref0alt = i2;
                        }
                        if (pos3Yref[i2] < ref4096)
                        {
                            ref4096 = pos3Yref[i2];
                            ref4096alt = i2;
                        }
                    }
                    // The minimum goes to mimaxdebut and the maximum to mimaxfin, each as a time
                    // in seconds and a value scaled by 10 like the plotted curve.
                    mimaxdebut.Add(new Point
                    {
                        X = (double)ref4096alt / Varglobales.freqacq,
                        Y = pos3Yref[ref4096alt]*10
                    });
                    mimaxfin.Add(new Point
                    {
                        X = (double)ref0alt / Varglobales.freqacq,
                        Y = pos3Yref[ref0alt]*10
                    });
                }
                
                List<Point> tpdef = new List<Point>();
                List<Point> trefdef = new List<Point>();
                double offsetdta=0;
                // Finds the first maximum that comes later in time than the first minimum. Its
                // index becomes the offset used to pair minima with maxima.
                for(int es=0;es<mimaxfin.Count;es++)
                {
                  
                    if(mimaxfin[es].X>mimaxdebut[0].X)
                    {
                        offsetdta = es;
                         break;
                    }
                }
                for (int ge = 0; ge < mimaxdebut.Count; ge++)
                {
                    
                    if(ge + offsetdta< mimaxfin.Count)
                    {
                        tpdef.Add(mimaxfin[ge + Convert.ToInt32(offsetdta)]);
                        trefdef.Add(mimaxdebut[ge]);
                    }
                }

                // The caller gets the minima first and the maxima second.
                sortie.Add(mimaxdebut);
                sortie.Add(mimaxfin);
            }
            return sortie;
        }

        /// <summary>
        /// fonction calcul les limites des pas pour une pose donnée
        /// </summary>
        private List<List<Point>> limitesdepas(Winshoe lewinshoe)
        {
            // Returns, for one shoe, the strong rises in one sensor column and the strong falls in
            // another. It returns an empty list when the shoe has no processed samples.
            List<List<Point>> sortie = new List<List<Point>>();

            if (lewinshoe.listedatabytetraite.Count > 0)
            {

                // Only the first two entries of the four-entry result are used; they are the two
                // columns for the first 9 sensors. Those indices are 1-based, so they read the
                // sample columns directly past column 0.
                int[] indicetal = detectetalonpointe(); //le premier indice concerne le talon alors que le deux eme concerne la pointe
                List<double> yref = new List<double>();
                foreach (double[] lesdonnees in lewinshoe.listedatabytetraite)
                {
                    yref.Add(lesdonnees[indicetal[0]]);
                }
                // Smooths the first column with GeneralMethods.moymob2pass (width 8) before
                // differencing. The second column uses width 10.
                Array yrefmoy = GeneralMethods.moymob2pass(yref.ToArray(), 8);
                DataPointCollection lespointsDerive = new DataPointCollection();
                // Each derivative point is the difference between two successive smoothed values,
                // placed at the time of the earlier one. The last two smoothed values add no
                // point.
                for (int i = 0; i < yrefmoy.Length - 2; i++)
                {
                    lespointsDerive.Add(new DataPoint
                    {
                        XValue = (double)i / Varglobales.freqacq,
                        YValue = Convert.ToDouble( yrefmoy.GetValue(i+1)) - Convert.ToDouble(yrefmoy.GetValue(i))
                    });
                }
                List<Point> mimaxabs = new List<Point>();
                for (int j = 1; j < lespointsDerive.Count - 1; j++)
                {
                    // Keeps a local peak of the derivative above 100. The comparisons are strict,
                    // so a flat top of equal values is not counted. For example, the sequence 50,
                    // 120, 90 keeps 120.
                    if (lespointsDerive[j].YValue > 100 & lespointsDerive[j].YValue > lespointsDerive[j + 1].YValue & lespointsDerive[j].YValue > lespointsDerive[j-1].YValue)
                    {
                        mimaxabs.Add(new Point
                        {
                            X = (double)lespointsDerive[j].XValue,
                            Y = lespointsDerive[j].YValue
                        });


                    }
                }

                yref = new List<double>();

                foreach (double[] lesdonnees in lewinshoe.listedatabytetraite)
                {
                    yref.Add(lesdonnees[indicetal[1]]);
                }
                yrefmoy = GeneralMethods.moymob2pass(yref.ToArray(), 10);
                lespointsDerive = new DataPointCollection();
                for (int i = 0; i < yrefmoy.Length - 2; i++)
                {
                    lespointsDerive.Add(new DataPoint
                    {
                        XValue = (double)i / Varglobales.freqacq,
                        YValue = Convert.ToDouble(yrefmoy.GetValue(i + 1)) - Convert.ToDouble(yrefmoy.GetValue(i))
                    });
                }
                List<Point> mimaxcal = new List<Point>();
                for (int j = 1; j < lespointsDerive.Count - 1; j++)
                {
                    // Does the same for the second column, but looks for a local dip below -100,
                    // which marks a sharp drop.
                    if (lespointsDerive[j].YValue < -100 & lespointsDerive[j].YValue < lespointsDerive[j + 1].YValue & lespointsDerive[j].YValue < lespointsDerive[j - 1].YValue)
                    {
                        mimaxcal.Add(new Point
                        {
                            X = (double)lespointsDerive[j].XValue,
                            Y = lespointsDerive[j].YValue
                        });
                    }
                }
                // The result holds the rise peaks first and the fall dips second, each as (time in
                // seconds, derivative value).
                sortie.Add(mimaxabs);
                sortie.Add(mimaxcal);
            }
            return sortie;
        }

        /// <summary>
        /// Runs on the worker thread started by detectpas_Click. It computes the step limits of
        /// both shoes and then redraws the slider background. The work needs the 2P mode; in any
        /// other mode only a message is shown.
        /// </summary>
        private void affichpasdansslider()
        {
            if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
            {
                // All four blocks are queued on the main window's dispatcher at the same priority,
                // so they run in order on the UI thread. The progress values move from 5 to 50 to
                // 75 between the two shoe calculations.
                main.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    progressanalyse.Visibility = Visibility.Visible;
                    progressanalyse.Value = 5;
                }));

                main.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    // Shoe 1 (index 0) gets its limits from the first recording, with the 1-based
                    // number 1.
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leslimites = limitesdepasparcdp(Varglobales.leswinshoesparenregistrements[0], 1);
                
                }));
                main.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    progressanalyse.Value = 50;
                
                }));
                main.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                  
                    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leslimites = limitesdepasparcdp(Varglobales.leswinshoesparenregistrements[0], 2);
                    progressanalyse.Value = 75;
                    // Redraws the slider background only after both shoes' leslimites are set,
                    // then hides the analysis panel.
                    creerfondsliderappui();
                    
                    analysegrid.Visibility = Visibility.Collapsed;
                }));
                
            }
            else
                System.Windows.MessageBox.Show(lemanagerderesources.GetString("detectpas"));
        }

        /// <summary>
        /// Finds, for each foot, the sensors with the largest and the smallest Y position. Results
        /// are 1-based within each foot: entries 0 and 1 cover sensors 0–8, entries 2 and 3 cover
        /// sensors 9–17.
        /// </summary>
        private int[] detectetalonpointe()
        { //premiere partie du tableau est pour le talon et la deuxieme partie pour l'avant

            int[] leretour = new int[4];
            // Starting at the grid height means only sensors below it can be chosen as smallest.
            // Positions are truncated to int before they are compared.
            int valref = (int)Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y;
            int valrefpointe = 0;
            for (int i = 0; i < 9; i++)
            {
                if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i].Y < valref)
                {
                    valref = (int)Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i].Y;
                    // The comparisons are strict, so when two sensors share the same Y the first
                    // one is kept. If no sensor qualifies, the entry stays 0.
                    leretour[1] = i + 1;
                }
                if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i].Y > valrefpointe)
                {
                    valrefpointe = (int)Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i].Y;
                    leretour[0] = i + 1;
                }
            }

            valref = (int)Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.nbcase.Y;
            valrefpointe = 0;
            for (int i = 9; i < 18; i++)
            {
                if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i].Y < valref)
                {
                    valref = (int)Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i].Y;
                    // Subtracting 8 maps sensors 9–17 to 1–9, matching the 1-based numbering of
                    // the first foot.
                    leretour[3] = i - 8;
                }
                if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i].Y > valrefpointe)
                {
                    valrefpointe = (int)Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc.positioncapt[i].Y;
                    leretour[2] = i - 8;
                }
            }
            return leretour;
        }
        
        private void paraconstbut_Click(object sender, RoutedEventArgs e)
        {
            // Opens the parameter editor without blocking and shares the main view model with it,
            // so its edits apply to the same data.
            paraediteur lafenetreediteur = new paraediteur();
            lafenetreediteur.DataContext = this.leMainWindowVM;
            lafenetreediteur.Show();
        }

        private void deselectvoiesbut_Click(object sender, RoutedEventArgs e)
        {
            deselectionvoies();
        }

        /// <summary>
        /// Clears all channel selections, both the checkboxes and the 18 per-recording flags that
        /// send 3D sensors to the 2D graph, and then empties the graph.
        /// </summary>
        private void deselectionvoies()
        {
            foreach (object obj in voiesselectpanel.Items)
            {
                string leTypeObjetLabel;
                leTypeObjetLabel = obj.GetType().ToString();

                // Matches the exact type name, so only plain CheckBox items are unchecked and
                // other items in the panel are skipped.
                if (obj.GetType().ToString() == "System.Windows.Controls.CheckBox")
                {
                    CheckBox laCheckbox = (CheckBox)obj;
                    laCheckbox.IsChecked = false;
                }
            }
            // With an active recording only its flags are cleared. A negative numgraph3Dactif
            // means none is active, so the flags of every recording are cleared.
            if (Varglobales.numgraph3Dactif >= 0)
            {
                for (int i = 0; i < 18; i++)
                {
                    Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Capteurs3DversGraph2D[i] = false;
                }
            }
            else
            {
                for (int j = 0; j < Varglobales.leswinshoesparenregistrements.Count; j++)
                {
                    for (int i = 0; i < 18; i++)
                    {
                        Varglobales.leswinshoesparenregistrements[j].Capteurs3DversGraph2D[i] = false;
                    }
                }

            }
            Varglobales.effacergraph(false);
        }

        private void voiesselectpanel_Click(object sender, RoutedEventArgs e)
        {
            
        }

        
        private void cdep_Click(object sender, RoutedEventArgs e)
        {
            // This check and the ones in the handlers below only test whether shoe 1 of the first
            // recording has processed samples before they draw anything.
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count > 0)
            {
                Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.CDPXY;
                graph2Dautomatique(false);
            }
        }

        private void Xftemps_Click(object sender, RoutedEventArgs e)
        {
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count > 0)
            {
                Varglobales.legraph2D.Xft(true);
            }
        }

        private void Yftemps_Click(object sender, RoutedEventArgs e)
        {
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count > 0)
            {
                Varglobales.legraph2D.Yft(true);
            }
        }

        /// <summary>
        /// Crops the analysis to the current slider range. The slider's extremes become the chosen
        /// bounds, then the thumbnails, the support background and the trigger markers are rebuilt
        /// for that range.
        /// </summary>
        private void rogner_Click(object sender, RoutedEventArgs e)
        {
            
            if (Varglobales.numgraph3Dactif >= 0)
            {
                Varglobales.Lanalysecontrol.changetempslider2.ModifierExtremes(Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value, Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value);
                miniaturetemps(Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value, Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value);

                      
                 creerfondsliderappui();
                effacerfondslidertrigger();
                TriggerAfficherSlider(Varglobales.leswinshoesparenregistrements[0]);

                // The video frame on the slider is updated only when video is enabled and its
                // reader is open. It uses the total frame count, the video frequency and the sync
                // offset.
                if (this.leMainWindowVM.Videoenable & this.leMainWindowVM.LeWrapperVideo.readerglobal.IsOpen)
                {
                    Varglobales.Lanalysecontrol.lanalysecontrolVM.acutaliserCadreSliderVideo(leMainWindowVM.LeWrapperVideo.nbimagestotaldevideo, this.leMainWindowVM.LeWrapperVideo.freqdelavideo,leMainWindowVM.SyncroTempsVideo);
                }
            }
            else
            {
                System.Windows.MessageBox.Show(lemanagerderesources.GetString("commdesactiv"));
            }
        }

        private void Yauto_Click(object sender, RoutedEventArgs e)
        {
            recadrauto_Y();
        }

        /// <summary>
        /// Recadre l'axe Y du graphique 2D sur les valeurs de ses séries comprises dans la fenêtre de
        /// temps sélectionnée (Limitesslider[0] à [1]), comme recadrerauto le fait pour X. Seul le
        /// mode courbe-temps a le temps en X ; sans point dans la fenêtre l'axe reste tel quel.
        /// </summary>
        private void recadrauto_Y()
        {
            // Without an active recording there is no time window, so the user gets the
            // disabled-command message.
            if (Varglobales.numgraph3Dactif < 0)
            {
                System.Windows.MessageBox.Show(lemanagerderesources.GetString("commdesactiv"));
                return;
            }
            // Does nothing when no chart is shown or when the X axis is not time, because the
            // slider limits are in seconds.
            if (Varglobales.legraph2D.grillegraph1.Children.Count == 0 || Varglobales.legraph2D.modemanipulation != Modegraph.Modemanipulation.COURBETEMPS) return;
            unenregistrement cetenregist = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif];
            Chart legraph = (Chart)Varglobales.legraph2D.grillegraph1.Children[0];
            double ymin = double.MaxValue;
            double ymax = double.MinValue;
            foreach (DataSeries laserie in legraph.Series)
            {
                foreach (DataPoint lepoint in laserie.DataPoints)
                {
                    double x = Convert.ToDouble(lepoint.XValue);
                    if (x >= cetenregist.Limitesslider[0] && x <= cetenregist.Limitesslider[1])
                    {
                        ymin = Math.Min(ymin, lepoint.YValue);
                        ymax = Math.Max(ymax, lepoint.YValue);
                    }
                }
            }
            // The test fails both when no point fell inside the window (ymin is still MaxValue)
            // and when every value is equal. In both cases the axis keeps its current range.
            if (ymin < ymax)
            {
                legraph.AxesY[0].AxisMinimum = ymin;
                legraph.AxesY[0].AxisMaximum = ymax;
            }
        }

        private void connecttestbut_Click(object sender, RoutedEventArgs e)
        {
             
             
            // Opens the connection test window without blocking the main window.
            initialisationUI testconnectwindow = new initialisationUI();
            testconnectwindow.Show();
        }

        /// <summary>
        /// Resets both battery displays to 0 and stops any webcam preview. It then runs the
        /// connection wizard as a modal dialog and enables the action group only when the wizard
        /// ends with OK.
        /// </summary>
        private void assistconnect_Click(object sender, RoutedEventArgs e)
        {
             
             

             
            infobatterie(1, 0);
            infobatterie(2, 0);
            splashconnect Connectwindow = new splashconnect(Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc, Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc, _contextEntity, leMainWindowVM.Editeurvisible);
            // Wires the wizard's success event so the ready-to-record flag follows what the wizard
            // reports.
            Connectwindow.ConnexionReussieEvent += new splashconnect.ConnexionReussieHandler(lesplashconnect_ConnexionReussieEvent);
            switch (Varglobales.Lamesurecontrol.lamesureVM.typevideo)
            {
                case 1:
                    break;
                // Video type 2 uses the webcam. Its preview and recording are switched off before
                // the wizard opens; type 1 needs nothing.
                case 2:
                    leMainWindowVM.EnrVideo_Winshoe = false;
                    Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure?.arretwebcams();
                    Varglobales.Lamesurecontrol.lamesureVM.VideoVisible = false;
                    break;
            }
            var isOkPushed = Connectwindow.ShowDialog();
            if (isOkPushed == true)
            {
                // Copies the video type chosen in the wizard back into the measurement view model.
                Varglobales.Lamesurecontrol.lamesureVM.typevideo = Connectwindow.lesplashconnVM.Typevideo;
                actiongroup.IsEnabled = true;
                actiongroup.Opacity = 1.0;
                AffichInfoCoteWinshoe();
              
                paraaffichcotemesure(Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc);
            }
            else
            {
                actiongroup.IsEnabled = false;
                // On cancel the action group is disabled and dimmed to 40 % opacity.
                actiongroup.Opacity = 0.4;
            }
        }
        private void lesplashconnect_ConnexionReussieEvent(object sender, BoolEventArgs e)
        {
            leMainWindowVM.Pretaenrwinshoe = e.lebooleen;
        }

        private void MainWindow_TelechargementFiniEvent(object sender, EventArgs e)
        {
            // The sender is the device that finished. Order number 1 sets flag 0; any other number
            // sets flag 1.
            Winshoe leWinshoe =(Winshoe)sender;
            if (leWinshoe.WinshIdentifieOrdreCom == 1)
                this.TelechargementTermine[0] = true;
            else
                this.TelechargementTermine[1] = true;
            // The first queued check that sees both flags clears flag 0, so the end-of-download
            // handling runs once.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
            {
                if (TelechargementTermine[0] && TelechargementTermine[1])
                {
                    TelechargementTermine[0] = false;
                    telechargementtoutwinshoefin();
                }
            }));
        }

        /// <summary>
        /// Runs once both downloads are finished. It restores the ribbon, stops the chrono and
        /// processes the data. If processing succeeds, it offers to save the measurement with a
        /// comment.
        /// </summary>
        private void telechargementtoutwinshoefin()
        {
            
            this.leMainWindowVM.Finenregistrbut = false;
            analysegrid.Visibility = Visibility.Hidden;
            leMainWindowVM.Ribbontabenable(true, true, true, true, true, true);
            this.leMainWindowVM.Assistantconnexiongroup = true;
            this.leMainWindowVM.Pretaenrwinshoe = true;
            Chrono.Stop();
            System.Windows.MessageBox.Show(lemanagerderesources.GetString("telechtermin"));
            // The dialog below only appears when traitementautomatique returns true; otherwise the
            // progress bar is hidden.
            bool ensemblepret = traitementautomatique();//si aucune erreur
            
            
            if (ensemblepret)
            {
                finenregitr_commentaire commentaireoucomspor = new finenregitr_commentaire();
                // Fills the read-only fields of the comment form with the current local date and
                // time, the practitioner's identifier and the patient's name.
                commentaireoucomspor.dateheuremesurelbl.Content = System.DateTime.Now.ToString();
                commentaireoucomspor.nommanipulateurlbl.Content =this.leMainWindowVM.PraticienCourant.Identifiant;
                commentaireoucomspor.Nompatient.Content =this.leMainWindowVM.LePatientCourant.Nom;
                commentaireoucomspor.Prenompatient.Content =this.leMainWindowVM.LePatientCourant.Prenom;
                    
                IHMbase saveboxclassi = new IHMbase(commentaireoucomspor);
                saveboxclassi.titre.Text = lemanagerderesources.GetString("enrtermin");

                if (saveboxclassi.ShowDialog().Value)
                {
                    // Saves to the database only when the dialog returns true. The text of the
                    // comment box is saved with it.
                    ajoutmesureBdd(commentaireoucomspor.commentrichtxt.Text);
                    
                }
            }
            else
                progressanalyse.Visibility = Visibility.Hidden;
        }

        private void assisttelech_Click(object sender, RoutedEventArgs e)
        {
            
            
            // A new memory dialog is created each time and kept in Varglobales. Both shoes'
            // selections are reset to -1 first, so a choice from an earlier download is not
            // reused.
            Varglobales.lesmemoiredeswinsh = new memoirewinsh();
            
            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].telechargnumselect = -1;
            Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].telechargnumselect = -1;
            if (Varglobales.lesmemoiredeswinsh.ShowDialog().Value)
            {
                this.leMainWindowVM.Finenregistrbut = true;
                gestiontelecharg();
            }
            else
                analysegrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Prepares the screen for a download. It locks every ribbon tab but the third, starts the
        /// chrono and sizes the progress bars from the length of each selected memory entry.
        /// </summary>
        private void gestiontelecharg()
        {
            Varglobales.tempsecoule = 0;
            leMainWindowVM.Ribbontabenable(false, false, true, false, false, false);
            this.leMainWindowVM.Assistantconnexiongroup = false;
            this.leMainWindowVM.Pretaenrwinshoe = false;
            Chrono.Start();
            progressanalyse.Value = 0;
            // Resets the last-frame counter so progress starts from zero for this download.
            derntrameencours = 0;
            progress.Content = lemanagerderesources.GetString("telencours");
            progressanalyse.Visibility = Visibility.Visible;
            TelechargementTermine[0] = false;
            progressanalyse.Minimum = 0;
            // telechargnumselect is 1-based, so 1 selects EnrMemoire[0]. Shoe 1 must have a
            // selection here. The bar's maximum is that entry's duree, and
            // MainWindow_NouvDataEvent fills the bar with the received frame count.
            progressanalyse.Maximum = Convert.ToDouble(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.EnrMemoire[Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].telechargnumselect - 1].duree);
            // A value above 0 means a memory entry was chosen for shoe 2. Only then is its bar
            // shown and its finish flag cleared.
            if ( Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].telechargnumselect > 0)
            {
                int longueurtotal1 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.EnrMemoire[Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].telechargnumselect - 1].duree;
                progressanalyse2.Maximum = Convert.ToDouble(longueurtotal1);
                progressanalyse2.Visibility = Visibility.Visible;
                TelechargementTermine[1] = false;
             }
            else
            {
                progressanalyse2.Value = 0;
                progressanalyse2.Minimum = 0;
                progressanalyse2.Maximum = 10;
                progressanalyse2.Visibility = Visibility.Collapsed;
            }

            progress.Content =lemanagerderesources.GetString("telecharencours");
            
            analysegrid.Visibility = Visibility.Visible;


        }

        /// <summary>
        /// Sets up the panel for processing: the first bar runs from 0 to 100 and the second is
        /// hidden.
        /// </summary>
        private void gestiontraitement()
        {
            progressanalyse.Value = 0;
            progress.Content = lemanagerderesources.GetString("traitencours");
            progressanalyse.Visibility = Visibility.Visible;
            progressanalyse.Minimum = 0;
            progressanalyse.Maximum = 100;
            progressanalyse2.Value = 0;
            progressanalyse2.Minimum = 0;
            progressanalyse2.Maximum = 10;
            progressanalyse2.Visibility = Visibility.Collapsed;
            analysegrid.Visibility = Visibility.Visible;
        }


        private void MainWindow_RepCommandeEvent(object sender, StringEventArgs e)
        {
            Winshoe leWinshoe = (Winshoe)sender;
            string completecommand = e.Text.ToString();
            // Aligns the UI culture of the calling thread with its culture, so the resource
            // strings shown below follow it.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            switch (completecommand)
            {
                // The status 13 reply refreshes the battery level of the device that answered.
                case "status 13":
                    infobatterie(leWinshoe.WinshIdentifieOrdreCom, leWinshoe.leregistreWinshoe.NiveauBatterie);
                    break;
                case "unlockprod":
                    // When the device reports itself locked, the message names it by the first
                    // entry of Regboitier.
                    if (leWinshoe.leregistreWinshoe.Verrouillage == "lock")
                    {
                        System.Windows.MessageBox.Show(leWinshoe.leregistreWinshoe.Regboitier[0] + " " + lemanagerderesources.GetString("verrou"));
                    }
                    break;
            }
        }

        /// <summary>
        /// Device 1 updates the first battery bar; any other number updates the second. The update
        /// is queued on the application dispatcher so callers can run off the UI thread.
        /// </summary>
        private void infobatterie(int numwinshoe, int lenivbatt)
        {
            if (numwinshoe == 1)
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    battlevprogressbar.Value = lenivbatt;
                    batterielevellabel.Content = lenivbatt.ToString() + "%";

                }));

            }
            else
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    battlevprogressbar2.Value = lenivbatt;
                    batterielevellabel2.Content = lenivbatt.ToString() + "%";

                }));
            }
        }

        private void MainWindow_NouvDataEvent(object sender, StringEventArgs e)
        {
            Winshoe leWinshoe = (Winshoe)sender;
            if (leWinshoe.WinshIdentifieOrdreCom == 1)
            {

                // Shows the number of frames received for device 1. The progress bar follows that
                // count only when Treel is false.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {

                    nbtramelabel.Content = leWinshoe.leregistreWinshoe.Lenbtramerecu;
                    if (leWinshoe.Treel == false) progressanalyse.Value = Convert.ToDouble(leWinshoe.leregistreWinshoe.Lenbtramerecu);
                }));


            }
            else
            {

                System.Windows.Application.Current.Dispatcher.BeginInvoke(new ThreadStart(() =>
                {
                    nbtramelabel2.Content = leWinshoe.leregistreWinshoe.Lenbtramerecu;
                    if (leWinshoe.Treel == false) progressanalyse2.Value = Convert.ToDouble(leWinshoe.leregistreWinshoe.Lenbtramerecu);
                }));

            }



        }
        private void moyennepression_Click(object sender, RoutedEventArgs e)
        {
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count > 0)
            {
                Varglobales.legraph2D.modemanipulation = Modegraph.Modemanipulation.COURBETEMPS;
                Varglobales.legraph2D.modeanalyse = Modegraph.Modeanalyse.MOYPRESSIONPIED;
                graph2Dautomatique(parametresactifs.LesAnimations2D);
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Shuts down the whole application, so windows opened without blocking, such as the
            // editor, do not keep the process running after the main window closes.
            System.Windows.Application.Current.Shutdown();
        }

        private void detectpas_Click(object sender, RoutedEventArgs e)
        {
            if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count > 0)
            {
                // Runs step display on a separate thread that copies its culture into its UI
                // culture, like MainWindow_RepCommandeEvent. The heavy work is still queued back
                // to the UI dispatcher inside affichpasdansslider.
                Thread waffichpas = new Thread(() =>
                    {
                        {
                            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                            affichpasdansslider();
                        }
                    });
                waffichpas.Start();
            }
        }
    }
}
