/*
 * Part of the main window: it switches the central content when a ribbon tab is chosen, handles
 * the window's buttons and the analysis sliders, and fits a cubic curve to one channel of recorded
 * samples. contentfonctiontab reads the selected tab's Tag and builds the patient, exam,
 * measurement, analysis, comparison or report view, closing or disposing the first recording's two
 * serial ports along the way. Most state is shared through the static Varglobales members and the
 * leMainWindowVM view model, so each view reads what earlier steps stored there. Order matters:
 * the analysis control's Loaded event is what loads the last recording from the database, and only
 * while tab "3" is still selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;
using BDD_winshoeV2;
using System.Windows.Controls.Ribbon;
using NumericalMethods.ThirdBlog;
using ZalvaNex;
using Matrix = NumericalMethods.ThirdBlog.Matrix;

namespace Winshoes_wpf
{
	/// <summary>
	/// Logique d'interaction pour MainWinshoe.xaml
	/// </summary>
	public partial class MainWinshoe : Window
	{

		#region regression polynomiale
		// L'idée : prendre deux vecteurs de données, faire une regression polynomiale de degré trois et évaluer le polynome obtenu.

		// Retourne les valeurs du polynome de degré 3 ajusté aux points de mesure de la voie.
		private System.Array polyregress(int lavoie)
		{
			// Génération des abscisses pour les points de mesure
			double[] ppregwinshoe = new double[Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count];
			// The sample count comes from the first device of the first recording. Each abscissa
			// is the sample index times the sampling period; with freqacq at 100, sample 5 sits at
			// 0.05 s.
			for (int k = 0; k < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count; k++)
			{
				ppregwinshoe[k] = k * (1.0 / Varglobales.freqacq);
			}

			// Génération des ordonnées pour les points de mesure
			double[] pehregwinshoe = new double[Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count];
			for (int k = 0; k < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count; k++)
			{
				// lavoie picks a column of each processed row, so it must be a valid index in
				// every row.
				pehregwinshoe[k] = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite[k][lavoie];
			}
			// Degrée du polynome à interpoler aux points. Le polynome possede le degré plus 1 coefficients.
			int degre = 3;
			// Vecteur des variables du problème de régression. Le vecteur x est en fait une matrice puisqu'il
			// y a plusieurs variables dans le problème de régression.
			double[,] x = new double[pehregwinshoe.Length, degre + 1];
			// Les variables x_0, x_1, ..., x_degré du polynome sont égales à :
			// 1, c, c^2, ..., c^degré, respectivement.
			var k2 = 0;
			// Builds one design-matrix row per sample from powers of its time; t = 0.5 gives the
			// row 1, 0.5, 0.25, 0.125.
			while (k2 < pehregwinshoe.Length)
			{
				x[k2, 0] = 1.0;
				x[k2, 1] = ppregwinshoe[k2];
				x[k2, 2] = ppregwinshoe[k2] * ppregwinshoe[k2];
				x[k2, 3] = ppregwinshoe[k2] * ppregwinshoe[k2] * ppregwinshoe[k2];
				k2++;
			}
			// Régression polynomiale par la méthode des moindres carrés
			double[] a = Regress(x, pehregwinshoe);
			// Affichage des coefficients
			Console.WriteLine("Coefs: " + a[0] + " " + a[1] + " " + a[2] + " " + a[3]);
			// Le pas d'échantillonage est ajusté pour que termine de générer la courbe au dernier point
			double step = ((ppregwinshoe.Max()) - (ppregwinshoe.Min())) / (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].listedatabytetraite.Count);
			// The step is (max - min) / N, so the loop below yields about N points. With 4 samples
			// at 1 Hz the times are 0..3, the step is 0.75, and i takes 0, 0.75, 1.5 and 2.25; 3.0
			// fails the test. With a single sample, max equals min and the step is zero, so the
			// loop never runs and the result is empty.
			List<double> listecoordca = new List<double>();
			// Les coordonnées calibrées sont stockées dans une liste qui est convertie en tableau à la fin pour l'affichage par Visifire
			for (double i = ppregwinshoe.Min(); i < ppregwinshoe.Max(); i += step)
			{
				// The coefficients come back in design-matrix column order, so a[k] multiplies
				// t^k. The curve is evaluated on this even grid, not on the original sample times.
				listecoordca.Add(a[3] * i * i * i + a[2] * i * i + a[1] * i + a[0]);
			}
			//Conversion de la liste en un type utilisable par Visifire
			var coordscalibrees = Array.CreateInstance(typeof(double), listecoordca.Count);
			// Copies into a System.Array of doubles with the same length and order as the list.
			for (var i = 0; i < coordscalibrees.Length; i++)
			{
				coordscalibrees.SetValue(listecoordca[i], i);
			}
			return coordscalibrees;
		}

		/// <summary>
		/// Least squares through the normal equations: it solves (Zᵀ Z) a = Zᵀ y and returns one
		/// coefficient per column of z. z needs as many rows as y has entries, or the products are
		/// undefined. For y the product with the transpose is only defined if y becomes an N×1
		/// matrix. With four columns, Zᵀ Z is 4×4 and the result has 4 entries.
		/// </summary>
		public static double[] Regress(double[,] z, double[] y)
		{
			var matz = (Matrix)z;
			var transp = matz.Transpose();
			Matrix mul1 = transp * matz;
			Matrix mul2 = transp * (Matrix)y;
			var sol = mul1.SolveFor(mul2);
			return (double[])sol;
		}
		# endregion

		#region graphes 3D
		/// <summary>
		/// Create a dynamic bar model
		/// </summary>
		/// <returns>ModelUIElement3D</returns>
		public static ModelUIElement3D CreateBarModelUIElement(double readingValue, int dateOfReading, int questionNumberIndex, MeshGeometry3D mesh, Brush brush)
		{
			// The mesh is shared and only the transform differs, so bars of different heights and
			// positions can come from one geometry.
			var barModelUIElement = new ModelUIElement3D();
			barModelUIElement.Model = new GeometryModel3D(mesh, new DiffuseMaterial(brush));
			// Children apply in the order added: scale first, then translate. The scale makes the
			// bar 0.1 wide and deep and readingValue tall. The translation lifts it by half its
			// height plus 0.025; for a unit mesh centred on the origin and a reading of 2, the bar
			// spans y = 0.025 to 2.025. x is the reading date and z the question index.
			var transform = new Transform3DGroup();

			//Bar Transform
			transform.Children.Add(new ScaleTransform3D(0.1, readingValue, 0.1));
			transform.Children.Add(new TranslateTransform3D(dateOfReading, 0.025 + readingValue / 2, questionNumberIndex));

			// Apply transforms to Bar
			barModelUIElement.Transform = transform;
			return barModelUIElement;
		}
		#endregion

		#region evnnement
		private void graphcheck_Click(object sender, RoutedEventArgs e)
		{
			// Both checkboxes must hold true or false, because .Value is read on their nullable
			// IsChecked.
			paraaffichagegraph(graph3dcheck.IsChecked.Value, graph2dcheck.IsChecked.Value);
		}


		/// <summary>
		/// Rebuilds the three columns of the shared graph grid: first, splitter, last. Both flags
		/// give 35/65 star widths. Only La2D gives the first column all the width. Any other case,
		/// both false included, gives the last column all the width and hides the splitter. The
		/// splitter column uses a zero-initialised GridLength, which is Auto, so it sizes to its
		/// content.
		/// </summary>
		private void paraaffichagegraph(bool La3D, bool La2D)
		{
			var grillecol3d = new ColumnDefinition();
			var grillecol2d = new ColumnDefinition();
			var grillespl = new ColumnDefinition();
			grillespl.Width = new GridLength();
			Varglobales.laffichagegraphique.lesplitter.Visibility = Visibility.Visible;
			if (La3D & La2D)
			{
				grillecol3d.Width = new GridLength(35,	GridUnitType.Star);
				grillecol2d.Width = new GridLength(65,	GridUnitType.Star);
			}
			else
			{
				if (La2D)
				{
					grillecol3d.Width = new GridLength(100, GridUnitType.Star);
					grillecol2d.Width = new GridLength(0,	GridUnitType.Star);
				}
				else
				{
					grillecol3d.Width = new GridLength(0,	GridUnitType.Star);
					grillecol2d.Width = new GridLength(100, GridUnitType.Star);
					Varglobales.laffichagegraphique.lesplitter.Visibility = Visibility.Hidden;
				}
			}
			// Clearing before adding keeps the order first, splitter, last, so children placed by
			// column index land in the right column.
			Varglobales.laffichagegraphique.gridgenerale.ColumnDefinitions.Clear();
			Varglobales.laffichagegraphique.gridgenerale.ColumnDefinitions.Add(grillecol3d);

			Varglobales.laffichagegraphique.gridgenerale.ColumnDefinitions.Add(grillespl);
			Varglobales.laffichagegraphique.gridgenerale.ColumnDefinitions.Add(grillecol2d);
		}


		/// <summary>
		/// The button's Tag holds the state and flips between "Connecter" and "Deconnecter".
		/// </summary>
		private void connecter_but_Click(object sender, RoutedEventArgs e)
		{
			// On se connecte au premier winshoe de la liste et on change le bouton, la couleur, le tag
			if (connecter_but.Tag.ToString() == "Connecter")
			{
				StatusLabel1.Content = lemanagerderesources.GetString("connencours");
				System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
				// SerialPort rejects a PortName change while open, so the port is closed first.
				if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Close();
				// The setting holds only the number; a value of 3 gives "COM3".
				Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.PortName = "COM" + Properties.Settings.Default.numcomWinshoe1;
				// Only a return of 1 counts as success and changes the Tag and the image. The
				// cursor is restored either way.
				if (connectmodule(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1) == 1)
				{
					connecter_but.Tag = "Deconnecter";
					fond_connectbut.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Images/ouiconnect.png"));
				}
				System.Windows.Input.Mouse.OverrideCursor = null;
			}
			else
			{
				// The Tag goes back to "Connecter" only when the disconnect returns 1, but the
				// disconnected image is shown in every case.
				if (deconnectermodule(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1) == 1) connecter_but.Tag = "Connecter";
				fond_connectbut.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Images/nonconnect.png"));
			}
		}
		
		private void Comparabut_Click(object sender, RoutedEventArgs e)
		{
			// Opens a non-modal settings window that shares the main view model.
			var lePC = new Parametrecom { DataContext = leMainWindowVM };
			lePC.Show();
		}

		private void quitapplbut_Click(object sender, RoutedEventArgs e)
		{
			// Counts quits down to the next backup prompt. Starting from 3, the prompt appears on
			// the third quit. Accepting resets the count to 3. Declining leaves it at zero or
			// below, so every later quit asks again.
			Properties.Settings.Default.nbarretavsavebdd -= 1;
			if (Properties.Settings.Default.nbarretavsavebdd <= 0)
			{
				var letextbloqsauvbddquestion = new TextBlock();
				letextbloqsauvbddquestion.Text = lemanagerderesources.GetString("sauvbddquestion") + "?";
				var lecontvide = new controlvide();
				lecontvide.grillevide.Children.Add(letextbloqsauvbddquestion);
				var sauvbddquestion = new IHMbase(lecontvide) { Height = 150 };
				sauvbddquestion.titre.Text = lemanagerderesources.GetString("sauvbddquestion") + "?";
				// Continues only when the dialog result is true.
				if (sauvbddquestion.ShowDialog().Value)
				{
					System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
					var sauvbddmaj  = new UtilitairesBDD();
					String dossexe  = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
					// The backup goes to the root of the drive holding the executable, in a folder
					// named after the distributor's product plus "_Database_Backup", as
					// SaveBddAuto.bak.
					sauvbddmaj.BackupDatabaseFormatBak(
			            Path.GetPathRoot(dossexe) + Personnalisation.parametresactifs.NomProduitDistributeur + "_Database_Backup" + Path.DirectorySeparatorChar.ToString() + "SaveBddAuto.bak",
			            Varglobales.CODEDISTRIBUTEUR);
					Properties.Settings.Default.nbarretavsavebdd = 3;
					System.Windows.Input.Mouse.OverrideCursor = null;
				}
			}
			// Saving before shutdown keeps the decremented or reset counter for the next launch.
			Properties.Settings.Default.Save();
			Application.Current.Shutdown();
		}

		private void patientuc()
		{
			// Each call builds a new patient control from the current practitioner and patient,
			// the entity context and the sharing and unit settings. It then subscribes to its save
			// event and makes it the shown content.
			lepatientuc = new PatientUC(
				leMainWindowVM.PraticienCourant,
				leMainWindowVM.LePatientCourant,
				_contextEntity,
				Properties.Settings.Default.partagepatients,
				Properties.Settings.Default.systemeunite);
			lepatientuc.lepatientucVM.NouvPatientBddEvent += lepatientucVM_NouvPatientBddEvent;
			leMainWindowVM.Elementducontentcontrol = lepatientuc;
		}

		private void lepatientucVM_NouvPatientBddEvent(object sender, PatientsetEventArgs e)
		{
			// A saved patient becomes current, and the current exam is cleared. Clearing the
			// report's exam makes tab "5" build a new report next time. A null patient only clears
			// the current patient.
			if (e.Lepatientset != null)
			{
				// S'il s'agit de l'edit d'un patient existant, on ne crée pas de nouveau patient mais on créer une nouvelle analyse
				leMainWindowVM.LePatientCourant   = e.Lepatientset;
				leMainWindowVM.Lexamencourant     = null    ;
				Varglobales.lerapport.lerapportVM.LexamenCourant = null    ;
			}
			else
			{
				leMainWindowVM.LePatientCourant = null;
			}
		}

		private void nouvexamuc()
		{
			// Builds the exam control for the current patient and exam and shows it. It then
			// subscribes to its save and open-report events.
			lexamenuc = new ExamenUC(
				leMainWindowVM.LePatientCourant, 
				leMainWindowVM.Lexamencourant, 
				_contextEntity, 
				Properties.Settings.Default.systemeunite);
			
			leMainWindowVM.Elementducontentcontrol = lexamenuc;
			lexamenuc.lexamucVM.NouvExamBddEvent += lexamucVM_NouvExamBddEvent;
			lexamenuc.lexamucVM.NouvOuvRapportEvent += lexamucVM_NouvOuvRapportEvent;
		}

		private void lexamucVM_NouvExamBddEvent(object sender, ExamensetEventArgs e)
		{
			// A saved exam brings its measure with it. Clearing the report's exam forces tab "5"
			// to rebuild the report. On null only the exam is cleared and the current measure is
			// kept.
			if (e.Lexamenset != null)
			{
				leMainWindowVM.Lexamencourant = e.Lexamenset;
				leMainWindowVM.Lamesurecourant = e.Lamesureset;
				Varglobales.lerapport.lerapportVM.LexamenCourant = null;
			}
			else
			{
				leMainWindowVM.Lexamencourant = null;
			}
		}

		/// <summary>
		/// Called on every ribbon selection change. It always saves pending changes and stops the
		/// timer before switching. A null tab falls back to "1", the exam view.
		/// </summary>
		public void contentfonctiontab(RibbonTab letaborigine)
		{
			// info pour le status label
			StatusLabel1.Content = "...";
			// On enregistre les changements si changement il y a.
			sauvegarderchangements();
			letimer.Stop();
			typeunitecbox.IsEnabled = true;
			var numtab = "1";
			if (letaborigine != null) numtab = letaborigine.Tag.ToString();
			leMainWindowVM.EnrVideo_Winshoe = false;
			// The Tag string decides the view: "0" patient, "1" exam, "2" measurement, "3"
			// analysis, "4" comparison, "5" report; anything else clears the content.
			switch (numtab)
			{
				case "0":
					// LesWinshoes must hold at least two devices, since both ports are checked
					// here and in the other cases.
					if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Dispose();
					if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Dispose();
					laminiature.Visibility = Visibility.Hidden;
					patientuc();
					break;
					
				case "1":
					if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Dispose();
					if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Dispose();
					laminiature.Visibility = Visibility.Hidden;
					nouvexamuc();
					break;
					
				case "2":
					// Stops any webcam preview of the previous measurement control before it is
					// replaced by a new one bound to the current exam.
					leMainWindowVM.Pretaenrwinshoe = false;
					Varglobales.Lamesurecontrol.lamesureVM.WebcamPreviewMesure?.arretwebcams();
					Varglobales.Lamesurecontrol = new mesurecontrol(_contextEntity, leMainWindowVM.Lexamencourant);
					Varglobales.Lamesurecontrol.mesureControlGraphaffich.Content = null;
					Varglobales.Lanalysecontrol.Graphaffichanalyse.Content = null;
					//  On reinitialise les winshoes du premier enregistrement
					Varglobales.leswinshoesparenregistrements[0]                                    = new unenregistrement(0);
					// Runs after the first recording is replaced, so the new instance's devices
					// get their event handlers. The side panels and columns below then read the
					// new recording's mode.
					intialiserwinshoesevent();
					AffichInfoCoteWinshoe();
					paraaffichcotemesure(Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc);

					//on cache le fond 3D
					Varglobales.leswinshoesparenregistrements[0].legraph3D.Background              = null;
					Varglobales.laffichagegraphique.Graph3Dcontent.Content                         = Varglobales.leswinshoesparenregistrements[0].legraph3D;
					Varglobales.Lamesurecontrol.mesureControlGraphaffich.Content                   = Varglobales.laffichagegraphique;
					// With (true, false) the first column gets width 0, the last gets all of it
					// and the splitter is hidden.
					paraaffichagegraph(true, false);
					// On cache toutes les barres et le cdp
					Varglobales.leswinshoesparenregistrements[0].legraph3D.cachertoutesbarres3D(false);
					Varglobales.leswinshoesparenregistrements[0].legraph3D.cachercdp3D();
					Varglobales.leswinshoesparenregistrements[0].legraph3D.bar3Dactive             = false;
					leMainWindowVM.Elementducontentcontrol = Varglobales.Lamesurecontrol;
					laminiature.Visibility                                                     = Visibility.Hidden;
					// The connection splash gets the new recording's sensor settings and mode. It
					// is shown modally just below the top of the screen.
					var lasplashconn = new splashconnect(
						                   Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.parametrecapteurloc,
						                   Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc,
										   _contextEntity,
										   leMainWindowVM.Editeurvisible);
					lasplashconn.ConnexionReussieEvent                                             += lesplashconnect_ConnexionReussieEvent;

					lasplashconn.Topmost = false;
					lasplashconn.Top     = 99;
					// Only a true dialog result stores the chosen video type and enables the
					// action group. Otherwise the group is disabled and dimmed to 0.4 opacity.
					if (lasplashconn.ShowDialog() == true)
					{
						Varglobales.Lamesurecontrol.lamesureVM.typevideo                           = lasplashconn.lesplashconnVM.Typevideo;
				        actiongroup.IsEnabled                                                          = true;
				        actiongroup.Opacity                                                            = 1;
					}
					else
					{
				        actiongroup.IsEnabled                                                          = false;
				        actiongroup.Opacity                                                            = 0.4;
					}
					break;
					
				case "3":
					try
					{
						// Any exception in this block, including a null view model at the
						// assignment below, ends in the load-problem message.
						Varglobales.legraph2D.parametrernbgraphbinaire(10, false);
						if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Dispose();
						if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Dispose();
						Varglobales.laffichagegraphique                                            = null;
						Varglobales.lacomparecontrol                                               = null;
						// The recording itself is loaded later by Lanalysecontrol_Loaded, once the
						// new control is in the visual tree.
						Varglobales.Lanalysecontrol                                                = new analysecontrol();
						//CALCUL DES PARAMETRES
						Varglobales.Lanalysecontrol.Loaded															   += Lanalysecontrol_Loaded;
						// as gives null when the DataContext is not an AnalysecontrolViewModel.
						var lanalVM																					   = Varglobales.Lanalysecontrol.DataContext as AnalysecontrolViewModel;

						// The middle thumb drives the video position; releasing the outer thumbs
						// stores the selected time window.
						Varglobales.Lanalysecontrol.changetempslider2.middleSlider.ValueChanged       += MiddleSlider_ValueChanged;
						Varglobales.Lanalysecontrol.changetempslider2.middleSlider.LostMouseCapture   += MiddleSlider_LostMouseCapture;
						Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.LostMouseCapture    += LowerAndUpperSlider_LostMouseCapture;
						Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.LostMouseCapture    += LowerAndUpperSlider_LostMouseCapture;
						// Pour eviter le plantage lors de l'ouverture d'un autre enregistrement
						Varglobales.Lamesurecontrol.mesureControlGraphaffich.Content                   = null;
						// Resets the active 3D graph to index 0, both globally and on the first
						// recording's graph.
						Varglobales.numgraph3Dactif                                                    = 0;
						Varglobales.leswinshoesparenregistrements[0].legraph3D.IndexDuGraph3D          = 0;
						laminiature.Visibility                                                         = Visibility.Visible;
						Varglobales.effacergraph(false);
						Varglobales.laffichagegraphique                                                = new Affichgraphique
						{
							Graph2Dcontent = { Content = Varglobales.legraph2D }
						};
						lanalVM.Laffichagegraphique = Varglobales.laffichagegraphique;
						// Both flags set gives the 35/65 split with a visible splitter.
						paraaffichagegraph(true, true);
						leMainWindowVM.Elementducontentcontrol = Varglobales.Lanalysecontrol;
						// Enables all six ribbon tabs.
						leMainWindowVM.Ribbontabenable(true, true, true, true, true, true);
	
					}
					catch
					{
						MessageBox.Show(lemanagerderesources.GetString("probcharg") + "...");
					}
					break;
					
				case "4":
					try
					{
						// The ports are closed here rather than disposed as in the other cases.
						if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Close();
						if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen) Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.Close();
						Varglobales.Lanalysecontrol                                                = new analysecontrol();
						//CALCUL DES PARAMETRES
						Varglobales.Lanalysecontrol.Loaded                                       += Lanalysecontrol_Loaded;

						var lanalVM                                                              = Varglobales.Lanalysecontrol.DataContext as AnalysecontrolViewModel;
						// Reuses the graph display built for tab "3", so analysis is expected to
						// have been opened first; any failure shows the "debutparanalyse" message.
						lanalVM.Laffichagegraphique                                              = Varglobales.laffichagegraphique;

						// Pauses playback and releases the video reader, then turns video off for
						// the comparison view.
						leMainWindowVM.LeWrapperVideo.pause();
						leMainWindowVM.LeWrapperVideo.readerglobal?.Close();
						leMainWindowVM.LeWrapperVideo.readerglobal?.Dispose();
						leMainWindowVM.Videoenable = false;
						paraaffichagegraph(true, true);
						Varglobales.lacomparecontrol                                               = new comparecontrol();
						// The comparison control goes where the 3D graph was, and its Loaded event
						// adds the current measure to the comparison.
						Varglobales.laffichagegraphique.Graph3Dcontent.Content                         = Varglobales.lacomparecontrol;
						Varglobales.lacomparecontrol.Loaded                                      += Lacomparecontrol_Loaded;
						// The analysis control stays the main content; only its 3D area changes.
						leMainWindowVM.Elementducontentcontrol = Varglobales.Lanalysecontrol;
					}
					catch (Exception)
					{
						MessageBox.Show(lemanagerderesources.GetString("debutparanalyse"));
					}

					break;

				// 5eme tab, le rapport
				case "5":
					contentcontrolgal.Content = null;
					// The report is rebuilt only when its exam was cleared by the patient or exam
					// save handlers. Otherwise only the unit system is refreshed.
					if (Varglobales.lerapport.lerapportVM.LexamenCourant == null)
					{
						Varglobales.lerapport = new Rapport(_contextEntity, leMainWindowVM.Lexamencourant,leMainWindowVM.PraticienCourant, Properties.Settings.Default.systemeunite);
					}
					else
					{
						Varglobales.lerapport.lerapportVM.SystemeUnite = Properties.Settings.Default.systemeunite;
					}
					laminiature.Visibility        = Visibility.Visible;
					contentcontrolgal.Content = Varglobales.lerapport;
					// Enables every tab except the one matching the fifth flag.
					leMainWindowVM.Ribbontabenable(true, true, true, true, false, true);

					break;

				default:
					contentcontrolgal.Content = null;
					break;
			}
		}

		/// <summary>
		/// &amp; on bools reads all three properties. The pause happens only while video is
		/// enabled, not in super slow mode, and playing.
		/// </summary>
		private void MiddleSlider_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (leMainWindowVM.Videoenable & !leMainWindowVM.Superralenti & leMainWindowVM.LeWrapperVideo.Lectureencours)
			{
				leMainWindowVM.LeWrapperVideo.pause();
			}
		}

		private void Lacomparecontrol_Loaded(object sender, RoutedEventArgs e)
		{
			AjoutMesureEncoursComparaison();
		}


		private void LowerAndUpperSlider_LostMouseCapture(object sender, MouseEventArgs e)
		{
			if (leMainWindowVM.Videoenable)
			{
				// Recomputes the super slow mode choice for the new time window.
				leMainWindowVM.superralentioupas();
			}
			// The slider bounds are stored on the measure, when there is one, as strings and mark the
			// selected time window.
			if (leMainWindowVM.Lamesurecourant != null)
			{
				leMainWindowVM.Lamesurecourant.Cadremax = Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value.ToString();
				leMainWindowVM.Lamesurecourant.Cadremin = Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value.ToString();
			}
			leMainWindowVM.Changementdansvisu=true;
			// Marks the view as changed and recomputes the maxima over the selected window of the
			// first recording.
			Varglobales.leswinshoesparenregistrements[0].ValMaxEnregistrementSelect();
		}


		/// <summary>
		/// On release of the middle thumb, seeks the video when video control is on, video is
		/// enabled and super slow mode is off.
		/// </summary>
		private void MiddleSlider_LostMouseCapture(object sender, MouseEventArgs e)
		{
			if (leMainWindowVM.Videocontrol & leMainWindowVM.Videoenable & !leMainWindowVM.Superralenti)
			{
				// Il peut etre necessaire de corriger l'image en sophronisation...
				int imagemax = (int)((Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value-leMainWindowVM.SyncroTempsVideo) * leMainWindowVM.LeWrapperVideo.freqdelavideo);
				// The frame is (slider time minus the sync offset) × frames per second, truncated.
				// At 5.0 s, a 1.5 s offset and 30 fps, that is frame 105.
				leMainWindowVM.LeWrapperVideo.AtteindreFrame(imagemax,true);
			}
		}

		private void MiddleSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			if (leMainWindowVM.Superralenti)
			{
				// In super slow mode the index counts from the lower bound of the window. At 2.5
				// s, a lower bound of 2.0 s and 40 fps, that is buffered frame 20.
				var imagemax = (int)((e.NewValue - Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value) * leMainWindowVM.LeWrapperVideo.freqdelavideo);
				if (leMainWindowVM.Videocontrol)
				{
					if (imagemax < leMainWindowVM.ListeFramesVideoStream.Count & imagemax >= 0)
					{
						// The stream is rewound before each decode, since an earlier read leaves
						// its position at the end.
						leMainWindowVM.ListeFramesVideoStream[imagemax].Seek(0, SeekOrigin.Begin);
						AfficherUneImagePNGDeLaVideo(new System.Drawing.Bitmap(leMainWindowVM.ListeFramesVideoStream[imagemax]));
					}
					// Turns the buffered index into an absolute frame by adding the lower bound's
					// offset. With a lower bound of 2.0 s, a sync of 0.5 s and 40 fps, that is 20
					// + 60 = 80. This runs even when the index was outside the buffer.
					leMainWindowVM.LeWrapperVideo.numimageencours = (int)(imagemax +
					                                                      ((Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value - leMainWindowVM.SyncroTempsVideo) * leMainWindowVM.LeWrapperVideo.freqdelavideo));
				}
			}
		}
		#endregion

		#region injecttion de dépendance vers Analysecontrol
		/// <summary>
		/// Loads only if tab "3" is still the selected one when the control finishes loading.
		/// </summary>
		void Lanalysecontrol_Loaded(object sender, RoutedEventArgs e)
		{
			var lerubantabrecupnum = (RibbonTab)ribbon1.SelectedItem;
			if (lerubantabrecupnum.Tag.ToString() == "3")
			{
				chargerdernierenregistrement(lerubantabrecupnum.Tag.ToString());
			}
		}

		/// <summary>
		/// Returns true for any tab other than "3". For "3" it returns configureinterface's result
		/// for the measure imported from the database, converted with the current unit coefficient.
		/// The wait cursor covers the load.
		/// </summary>
		private bool chargerdernierenregistrement(String numtab)
		{
			var ret = true;
			System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
			Varglobales.leswinshoesparenregistrements[0].legraph3D.cachertoutesbarres3D(false);
			leMainWindowVM.Videoenable = false;
			if (numtab == "3")
				ret = configureinterface(
					Varglobales.leswinshoesparenregistrements[0].importdataBDD(_contextEntity, leMainWindowVM.Lamesurecourant, leMainWindowVM.Coefdusystemedunite),
					leMainWindowVM.Lamesurecourant,
					false);
			System.Windows.Input.Mouse.OverrideCursor = null;
			return ret;
		}

		private void paraaffichcotemesure(string lemode)
		{
			var grillecolg = new ColumnDefinition();
			var grillecolm = new ColumnDefinition();
			var grillecold = new ColumnDefinition();

			// "2P" gives side panels of 15 on both sides. Otherwise only the first device's side
			// gets 15, and any laterality other than "G" counts as the right.
			if (lemode == "2P")
			{
				grillecolg.Width = new GridLength(15, GridUnitType.Star);
				grillecolm.Width = new GridLength(70, GridUnitType.Star);
				grillecold.Width = new GridLength(15, GridUnitType.Star);
			}
			else
			{
				if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].lateralitecewinsh == "G")
				{
					grillecolg.Width = new GridLength(15, GridUnitType.Star);
					grillecolm.Width = new GridLength(70, GridUnitType.Star);
					grillecold.Width = new GridLength(0, GridUnitType.Star);
				}
				else
				{
					grillecolg.Width = new GridLength(0, GridUnitType.Star);
					grillecolm.Width = new GridLength(70, GridUnitType.Star);
					grillecold.Width = new GridLength(15, GridUnitType.Star);
				}
			}

			// Replaces the three columns so the left, centre and right order is kept.
			Varglobales.Lamesurecontrol.gridmesure.ColumnDefinitions.Clear();
			Varglobales.Lamesurecontrol.gridmesure.ColumnDefinitions.Add(grillecolg);
			Varglobales.Lamesurecontrol.gridmesure.ColumnDefinitions.Add(grillecolm);
			Varglobales.Lamesurecontrol.gridmesure.ColumnDefinitions.Add(grillecold);
		}

		private void AffichInfoCoteWinshoe()
		{
			// Both panels are emptied first, so in single mode the unused side stays empty.
			Varglobales.Lamesurecontrol.mesureControlinfosaffichG.Content = null;
			Varglobales.Lamesurecontrol.mesureControlinfosaffichD.Content = null;
			// Affichage pour 2P
			if (Varglobales.leswinshoesparenregistrements[0].legraph3D.graphSurface.ModeActuelLoc == "2P")
			{
				// In "2P" the first device goes on the side of its laterality and the second on
				// the other.
				if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].lateralitecewinsh == "G")
				{
					Varglobales.Lamesurecontrol.mesureControlinfosaffichG.Content = new infowinshoe(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0]);
					Varglobales.Lamesurecontrol.mesureControlinfosaffichD.Content = new infowinshoe(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1]);
				}
				else
				{
					Varglobales.Lamesurecontrol.mesureControlinfosaffichG.Content = new infowinshoe(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1]);
					Varglobales.Lamesurecontrol.mesureControlinfosaffichD.Content = new infowinshoe(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0]);
				}
			}
			else
			{
				if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].lateralitecewinsh == "G")
				{
					Varglobales.Lamesurecontrol.mesureControlinfosaffichG.Content = new infowinshoe(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0]);
				}
				else
				{
					Varglobales.Lamesurecontrol.mesureControlinfosaffichD.Content = new infowinshoe(Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0]);
				}
			}
		}
		#endregion

		#region les envoi

		/// <summary>
		/// If nothing is selected, the cast gives null and contentfonctiontab falls back to tab
		/// "1".
		/// </summary>
		private void ribbon1_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			int index = (ribbon1 as Ribbon).SelectedIndex;
			var lerubantab = (RibbonTab)ribbon1.SelectedItem;
			// Donnee envoyee par evenement
			contentfonctiontab(lerubantab);
		}

		/// <summary>
		/// Sends the stored command to the first device's port, each non-empty parameter after a
		/// space, and finally the carriage-return byte. "start_online" with parametre1 "5" and an
		/// empty parametre2 goes out as "start_online 5" then byte 13.
		/// </summary>
		private void Gobut_Click(object sender, RoutedEventArgs e)
		{
			string origstring = Varglobales.commandeactuelle;
			try
			{
				// An empty command sends nothing and shows no message. Any exception, a failed
				// write included, is caught and ignored.
				if (origstring != "")
				{
				   //Paramètre de communication
					string cmd = origstring;
					// Buffer to hold the string.
					var cmdbytearray = new byte[1] { 13 };

					if (Varglobales.commandeactuelle != "")
					{  // vient d'une fonction d'envoi on peut avoir des parametres à passer
						// The decoding mode is set after the text and before the terminator, so it
						// is in place before the device answers.
						if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen)
						{
						    // Send the string to winshoe.
						    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(cmd);
						    if (Varglobales.parametre1 != "") Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(" " + Varglobales.parametre1);
						    if (Varglobales.parametre2 != "") Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(" " + Varglobales.parametre2);
							//on converti le mode envoyé en format data pour le decodage des chaines recues
							Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].ModeactuelFormatdata = modetemp;
						    // These two characters are the "end of line" characters for the I/O system
						    // usefull with terminal win 7 (in H)
						    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.Write(cmdbytearray, 0, cmdbytearray.Length);
							// on prend en compte la syncro
							if (cmd == "start_online")
							{
								// Starting online acquisition puts the middle slider back at 0 and
								// flags the first device as real-time.
								Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value                                  = 0;
							    Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].Treel                                 = true;
							}
						}
						else
						{
							MessageBox.Show(lemanagerderesources.GetString("ouvportcom") + "1");
						}
					}
					else
					{
						MessageBox.Show(lemanagerderesources.GetString("choiscomm"));
					}
				}
			}
			catch
			{ }
		}

		#endregion

	}
}
