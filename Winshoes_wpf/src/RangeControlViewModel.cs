/*
 * Drives the three-thumb time slider of the analysis view: lower and upper bounds for the selected
 * span and a middle cursor for the current time, in seconds. Each setter keeps the thumbs in order
 * by setting its neighbours, so one change can cascade through the other setters, and
 * Sliderventenable switches all of this off. Moving the cursor turns its time into a frame number,
 * recomputes sensor values and pressure centres for the active recording, or for every recording
 * in multi mode. It also moves the marker on the first 2D chart and updates the displayed times.
 * ViewModelBase is a separate change-notification base.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Visifire.Charts;
using Winshoes_wpf.Properties;

namespace Winshoes_wpf
{
    public class RangeControlViewModel : INotifyPropertyChanged
    {
        private bool _middleSliderManipEnable = true;
        /// <summary>
        /// When true, moving the cursor leaves the lower and upper bounds untouched.
        /// </summary>
        public bool videoenable = false;

        public bool MiddleSliderManipEnable
        {
            get { return _middleSliderManipEnable; }
            set
            {
                _middleSliderManipEnable = value;
                OnPropertyChanged("MiddleSliderManipEnable");
            }
        }

        private double _middleSliderValue = 0;
        public double MiddleSliderValue
        {
            get { return _middleSliderValue; }
            set
            {
                _middleSliderValue = value;
                if (Sliderventenable)
                {
                    if (!videoenable)
                    {
                        // Keeps the lower bound at least 0.01 s below the cursor and never below
                        // 0. A cursor at 0.005 puts the lower bound at 0, and one at 2.0 puts it
                        // at 1.99.
                        if (_middleSliderValue < (LowerSliderValue + 0.01))
                        {
                            if ((_middleSliderValue - 0.01) < 0)
                            {
                                LowerSliderValue = 0;
                            }
                            else
                            {
                                LowerSliderValue = (_middleSliderValue - 0.01);
                            }
                            // Index 0 of Limitesslider receives the new lower bound, and the
                            // graphs are reframed without animation.
                            recadregraph2D(0, LowerSliderValue, false);
                        }
                        if (_middleSliderValue > _upperSliderValue)
                        {
                            // The upper bound follows the middle upwards but never past
                            // Limitesslider[2] of the active recording. In multi mode (negative
                            // index) the slider's own maximum bounds the middle.
                            if (Varglobales.numgraph3Dactif >= 0 && _middleSliderValue > Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[2])
                            {
                                UpperSliderValue = Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[2];
                            }
                            else
                                UpperSliderValue = _middleSliderValue;

                            // Index 1 receives the new upper bound.
                            recadregraph2D(1, _upperSliderValue, false);
                        }
                    }

                    //ici tout ce qui concerne les autres graphs(contact, surf, courbe)
                    int numtrame = (int)(_middleSliderValue * Varglobales.freqacq);
                    // The frame index is the time in seconds times the acquisition frequency,
                    // truncated: 2.537 s at 100 Hz gives frame 253. Negative times give frame 0.
                    if (numtrame < 0) numtrame = 0;
                    // A negative active index means multi mode, where all recordings are updated
                    // together.
                    int unwinshoeenreg = Varglobales.numgraph3Dactif;
                    if (unwinshoeenreg >= 0)
                    {
                        // Sensor values are recomputed for the new frame before the 3D graph is
                        // switched to its gradient display.
                        Varglobales.leswinshoesparenregistrements[unwinshoeenreg].calculcapteursactuels(numtrame, true);
                        Varglobales.leswinshoesparenregistrements[unwinshoeenreg].legraph3D.degradevisible(true);
                        Varglobales.leswinshoesparenregistrements[unwinshoeenreg].legraph3D.bar3Dactive = true;
                        Varglobales.leswinshoesparenregistrements[unwinshoeenreg].legraph3D.infocalc3Daffich.Background = null;
                        Varglobales.leswinshoesparenregistrements[unwinshoeenreg].numtrameactuelle = numtrame;
                        // Pressure centres are computed only when the 3D barycentre display is on.
                        // The second one, code 2, is added only in the "2P" surface mode.
                        if (Varglobales.bary3Denable)
                        {
                            Varglobales.leswinshoesparenregistrements[unwinshoeenreg].lasurfaceforce.SurfForceVM.Bary3Dvisible = true;
                            DataPoint lebarycentre = Varglobales.barycentrepression(Varglobales.leswinshoesparenregistrements[unwinshoeenreg], 1, numtrame, Settings.Default.seuil); //1 signifie dos
                            Varglobales.leswinshoesparenregistrements[unwinshoeenreg].actualisercentrepression(new Point(Convert.ToDouble(lebarycentre.XValue), lebarycentre.YValue), 1); //1 signifie dos
                            Varglobales.leswinshoesparenregistrements[unwinshoeenreg].legraph3D.graphSurface.Barycanvas.Visibility = Visibility.Visible;

                            //si pied on calcul et affiche aussi
                            if (Varglobales.leswinshoesparenregistrements[unwinshoeenreg].legraph3D.graphSurface.ModeActuelLoc == "2P")
                            {
                                lebarycentre = Varglobales.barycentrepression(Varglobales.leswinshoesparenregistrements[unwinshoeenreg], 2, numtrame, Settings.Default.seuil);
                                Varglobales.leswinshoesparenregistrements[unwinshoeenreg].actualisercentrepression(new Point(Convert.ToDouble(lebarycentre.XValue), lebarycentre.YValue), 2);
                                Varglobales.leswinshoesparenregistrements[unwinshoeenreg].legraph3D.graphSurface.Barycanvas2.Visibility = Visibility.Visible;
                            }

                        }
                    }
                    else
                    {
                        //on est en mode multi, on calcul pour tous les enreg
                        for (int i = 0; i < Varglobales.leswinshoesparenregistrements.Count; i++)
                        {
                            // Each recording is offset by its own start time. With
                            // Limitesslider[0] at 1.2 s, frequency 100 and shared frame 250, this
                            // recording shows frame 370.
                            int numtrameloc = (int)(Varglobales.leswinshoesparenregistrements[i].Limitesslider[0] * Varglobales.freqacq) + numtrame;
                            Varglobales.leswinshoesparenregistrements[i].numtrameactuelle = numtrameloc;
                            Varglobales.leswinshoesparenregistrements[i].calculcapteursactuels(numtrameloc, true);
                            Varglobales.leswinshoesparenregistrements[i].legraph3D.degradevisible(true);
                            Varglobales.leswinshoesparenregistrements[i].legraph3D.bar3Dactive = true;
                            Varglobales.leswinshoesparenregistrements[i].legraph3D.infocalc3Daffich.Background = null;
                            Varglobales.leswinshoesparenregistrements[i].legraph3D.suitsouris.Background = null;
                            if (Varglobales.bary3Denable)
                            {
                                DataPoint lebarycentre = Varglobales.barycentrepression(Varglobales.leswinshoesparenregistrements[i], 1, numtrameloc, Settings.Default.seuil); //1 signifie dos
                                Varglobales.leswinshoesparenregistrements[i].actualisercentrepression(new Point((double)lebarycentre.XValue, lebarycentre.YValue), 1); //1 signifie dos
                                Varglobales.leswinshoesparenregistrements[i].legraph3D.graphSurface.Barycanvas.Visibility = Visibility.Visible;

                                //si pied on calcul et affiche aussi
                                if (Varglobales.leswinshoesparenregistrements[i].legraph3D.graphSurface.ModeActuelLoc == "2P")
                                {
                                    lebarycentre = Varglobales.barycentrepression(Varglobales.leswinshoesparenregistrements[i], 2, numtrameloc, Settings.Default.seuil);
                                    Varglobales.leswinshoesparenregistrements[i].actualisercentrepression(new Point((double)lebarycentre.XValue, lebarycentre.YValue), 2);
                                    Varglobales.leswinshoesparenregistrements[i].legraph3D.graphSurface.Barycanvas2.Visibility = Visibility.Visible;
                                }
                            }
                        }
                    }

                    //on deplace le marqueur
                    if (Varglobales.legraph2D.grillegraph1.Children.Count > 0)
                    {
                        //le premier element du stacpanel et le graph
                        Chart grapheencour = (Chart)Varglobales.legraph2D.grillegraph1.Children[0];
                        // Only the first child of the chart grid is treated as the chart. Other
                        // manipulation modes leave the marker where it is.
                        switch (Varglobales.legraph2D.modemanipulation)
                        {
                            // In time-curve mode the first trend line is the cursor, so its value
                            // is the time itself.
                            case Modegraph.Modemanipulation.COURBETEMPS:
                                if (grapheencour.TrendLines.Count > 0)
                                {
                                    grapheencour.TrendLines[0].Value = _middleSliderValue; //le marqueur
                                }
                                break;

                            case Modegraph.Modemanipulation.COURBE2D: //ici courbe2D on doit chercher le marqueur
                                // The marker is searched for only when fewer than five series are
                                // shown.
                                if (grapheencour.Series.Count < 5)//on limite le nbr de courbe
                                {
                                    for (int gr = 0; gr < grapheencour.Series.Count; gr++)
                                    {
                                        // A series named marqueur is paired with the other series
                                        // that has the same Tag. The marker's single point is then
                                        // moved onto that series' data at the cursor.
                                        if (grapheencour.Series[gr].Name == "marqueur")
                                        {
                                            for (int uneseries = 0; uneseries < grapheencour.Series.Count; uneseries++)
                                            {
                                                if ((grapheencour.Series[uneseries].Tag.ToString() == grapheencour.Series[gr].Tag.ToString()) & (uneseries != gr))
                                                {
                                                    // Points are counted from the lower bound: a cursor
                                                    // at 3.0 s with a lower bound of 2.5 s at 100 Hz
                                                    // gives point 50. An index outside the series leaves
                                                    // the marker unchanged.
                                                    int numtrameloc = (int)((_middleSliderValue - LowerSliderValue) * Varglobales.freqacq);//on calcul la position du marqueur X.
                                                    if ((numtrameloc >= 0) & (numtrameloc < grapheencour.Series[uneseries].DataPoints.Count))
                                                    {
                                                        grapheencour.Series[gr].DataPoints[0].XValue = Convert.ToDouble(grapheencour.Series[uneseries].DataPoints[numtrameloc].XValue);
                                                        grapheencour.Series[gr].DataPoints[0].YValue = grapheencour.Series[uneseries].DataPoints[numtrameloc].YValue; //on ne fait pas suivre le Y,  on le recalal.
                                                        grapheencour.Series[gr].Visibility = Visibility.Visible;
                                                    }
                                                    // Stops at the first matching partner series.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    // The current time is shown rounded to two decimals in the current culture, so
                    // 2.537 becomes 2.54.
                    Varglobales.Lanalysecontrol.lanalysecontrolVM.Letempsactuel = Math.Round(_middleSliderValue, 2).ToString(System.Globalization.CultureInfo.CurrentCulture);
                }
                // Raised even when Sliderventenable is false, so the thumb still follows the
                // value.
                OnPropertyChanged("MiddleSliderValue");
            }
        }

        //les graphs suivent la durée visible
        public void recadregraph2D(int limitevisee, double valeurdelalimite, bool animation = true)
        {
            // In multi mode no recording's limits are written, and only the 2D graphs are
            // reframed.
            if (Varglobales.numgraph3Dactif >= 0)
            {
                // limitevisee 0 stores the lower bound and 1 the upper one, as the cursor setter
                // calls it.
                Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[limitevisee] = valeurdelalimite;
            }
            //permet de recadrer les limites de min max des graphs 2D
            MainWinshoe.main.graph2Dautomatique(animation);
        }

        private double _lowerSliderValue = 0;
        public double LowerSliderValue
        {
            get { return _lowerSliderValue; }
            set
            {
                _lowerSliderValue = value;
                if (Sliderventenable)
                {
                    // Raising the lower bound pushes the cursor up so it stays at least 0.01 s
                    // above it. This can in turn run the cursor's frame and chart updates.
                    MiddleSliderValue = Math.Max(_lowerSliderValue + 0.01, MiddleSliderValue);//on augmente le middlle du slider
                    Varglobales.Lanalysecontrol.lanalysecontrolVM.Letempsdebsel = Math.Round(_lowerSliderValue, 2).ToString(System.Globalization.CultureInfo.CurrentUICulture);
                    // The selection length is upper minus lower, so a span from 1.5 to 4.25 gives
                    // 2.75.
                    Varglobales.Lanalysecontrol.lanalysecontrolVM.Ladureesel = Math.Round((_upperSliderValue - _lowerSliderValue), 2).ToString(System.Globalization.CultureInfo.CurrentUICulture);
                }
                OnPropertyChanged("LowerSliderValue");
            }
        }

        private double _upperSliderValue = 0;
        public double UpperSliderValue
        {
            get { return _upperSliderValue; }
            set
            {
                _upperSliderValue = value;
                if (Sliderventenable)
                {
                    // Lowering the upper bound pulls the cursor down so it never lies past the end
                    // of the span.
                    MiddleSliderValue = Math.Min(_upperSliderValue, MiddleSliderValue);//on baisse le middle du slider
                    Varglobales.Lanalysecontrol.lanalysecontrolVM.Letempsfinsel = Math.Round(_upperSliderValue, 2).ToString(System.Globalization.CultureInfo.CurrentUICulture);
                    Varglobales.Lanalysecontrol.lanalysecontrolVM.Ladureesel = Math.Round((_upperSliderValue - LowerSliderValue), 2).ToString(System.Globalization.CultureInfo.CurrentUICulture);
                }
                OnPropertyChanged("UpperSliderValue");
            }
        }

        private bool _sliderventenable = true;
        /// <summary>
        /// When false, every setter only stores its value and notifies, which lets values be
        /// written without the cascade.
        /// </summary>
        public bool Sliderventenable
        {
            get { return _sliderventenable; }
            set { _sliderventenable = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Convenience overload; the PropertyChangedEventArgs overload is the virtual one.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }

    /// <summary>
    /// A standalone change-notification base; RangeControlViewModel does not derive from it.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler is copied first so that a subscriber leaving between the check and the
            // call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
