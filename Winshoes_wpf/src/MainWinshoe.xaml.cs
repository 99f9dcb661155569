/*
 * Acts as the main WPF window. The constructor rewrites the ribbon context-menu texts, builds the
 * view model, registers one recording in Varglobales, wires both of its Winshoe devices to shared
 * handlers, places the 2D and 3D graphs, publishes itself in the static main field and loads the
 * current patient. Once the native window exists, a window-procedure hook reloads the patient
 * whenever message 32531 arrives. Window_Loaded then builds the chart series and colours, creates
 * the playback and chrono timers and applies the saved unit settings. While running, the playback
 * timer moves the middle time slider forward on the UI thread and loops it back to the lower
 * bound.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using Personnalisation;
using ChartVisifireUtility;
using Visifire.Charts;
using ZalvaNex;
using ZendeRia;

namespace Winshoes_wpf
{
	
    public partial class MainWinshoe : Window
    {
		/// <summary>
		/// Assigned near the end of the constructor, after the recording and its events are set up,
		/// so it is null for any code that runs before then.
		/// </summary>
		internal static MainWinshoe main;
		private MainWindowViewModel leMainWindowVM;

		/// <summary>
		/// SetLastError is true, so after a failed call the Win32 error can be read with
		/// Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "MoveWindow", SetLastError = true)]
		internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "PostMessage")]
		public static extern IntPtr PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", EntryPoint = "SetActiveWindow")]
		public static extern IntPtr SetActiveWindow(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "FindWindowEx")]
		public static extern IntPtr FindWindowEx(IntPtr hWnd, IntPtr msg, string nom, string caption);

		[DllImport("user32.dll", EntryPoint = "FindWindow")]
		public static extern IntPtr FindWindow(string Wclass, string Wcaption);

        private string modetemp = "ascii";

        /// <summary>
        /// The getter reads the label without the dispatcher, so it must run on the UI thread. The
        /// setter uses a synchronous Dispatcher.Invoke, so a caller on another thread waits until
        /// the label has been updated.
        /// </summary>
        internal string lenbtramerecu
        {
            get
            {
                return this.nbtramelabel.Content.ToString();
            }
            set
            {
                this.Dispatcher.Invoke(new Action(() => this.nbtramelabel.Content = value));
            }

        }

        /// <summary>
        /// Follows the same threading rules as lenbtramerecu, but for the second label.
        /// </summary>
        internal string lenbtramerecu2
        {
            get
            {
                return this.nbtramelabel2.Content.ToString();
            }
            set
            {
                this.Dispatcher.Invoke(new Action(() => this.nbtramelabel2.Content = value));
            }
        }

		private WinshoedatabaseEntities1 _contextEntity;
		BDD_winshoeV2.PatientUC lepatientuc;

		/// <summary>
		/// This first instance is replaced in Window_Loaded, and only the replacement gets the
		/// OnTimedEvent handler.
		/// </summary>
		private System.Timers.Timer letimer = new System.Timers.Timer();
		/// <summary>
		/// Also replaced in Window_Loaded, so any reference taken before the window loads points to
		/// a timer that has no handler.
		/// </summary>
		public System.Timers.Timer Chrono = new System.Timers.Timer();
		private int derntrameencours = 0;
		private int derntrameencours2 = 0;
		private int derntrameaff3D = 0;
		private bool[] TelechargementTermine = { true, true };
		private double intervalleimage = 1;
		
        private System.Resources.ResourceManager lemanagerderesources
        = new System.Resources.ResourceManager(typeof(TranslationRes.SourceLangue));
	
		BDD_winshoeV2.ExamenUC lexamenuc = new BDD_winshoeV2.ExamenUC(null, null, null, "");

		/// <summary>
		/// Read only once, when the field is initialised, from the saved user settings.
		/// </summary>
		int _typeDeVisualisation = Winshoes_wpf.Properties.Settings.Default.visutype;//la variable de type de visualisation a pour valeur de visu la variable settings stockée dans le systeme (permet de retenir plusieurs modifications

		public MainWinshoe(ZalvaNex.WinshoedatabaseEntities1 contextentitygeneral, ZalvaNex.Praticien lepraticien)
        {
			// change text for tooltip in context menu, doesn't contain translation embeded in xaml file

			System.Reflection.FieldInfo c = typeof(global::System.Windows.Controls.Ribbon.RibbonContextMenu).GetField("AddToQATText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			// These are private static fields found through reflection, so the new texts apply to
			// every RibbonContextMenu in the process. If a field name is not found, GetField
			// returns null and SetValue throws.
			c.SetValue(null, "Ajouter une barre d'accès rapide");
			c = typeof(global::System.Windows.Controls.Ribbon.RibbonContextMenu).GetField("RemoveFromQATText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			c.SetValue(null, "Retirer la barre d'accès rapide");
			c = typeof(global::System.Windows.Controls.Ribbon.RibbonContextMenu).GetField("ShowQATAboveText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			c.SetValue(null, "Barre d'accès rapide au dessus");
			c = typeof(global::System.Windows.Controls.Ribbon.RibbonContextMenu).GetField("ShowQATBelowText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			c.SetValue(null, "Barre d'accès rapide au dessous");
			c = typeof(global::System.Windows.Controls.Ribbon.RibbonContextMenu).GetField("MaximizeTheRibbonText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			c.SetValue(null, "Maximiser le ruban");
			c = typeof(global::System.Windows.Controls.Ribbon.RibbonContextMenu).GetField("MinimizeTheRibbonText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			c.SetValue(null, "Minimiser le ruban");


            this.InitializeComponent();

			// Subscribed right after InitializeComponent, because ribbon1 only exists once the
			// XAML is loaded.
			ribbon1.ContextMenuOpening += ribbon1_ContextMenuOpening;

			//on recupere le contexte de l'entité en variable globale:
			_contextEntity = contextentitygeneral;
			//on crée le datacontext de la vue:
			leMainWindowVM = new MainWindowViewModel(_contextEntity, lepraticien);
			this.DataContext = leMainWindowVM;//on passe le datacontext a la vue
			//------------------------------------------------


				/************************************
				 * CREATION DES OBJETS GLOBAUX
				 * **************************************/

			unenregistrement unenrg = new unenregistrement(0);
            // Recording index 0 has to exist before the next steps, because they read its
            // LesWinshoes and legraph3D.
            Varglobales.leswinshoesparenregistrements.Add(unenrg);

			//intialiserlesevents:
			intialiserwinshoesevent();

			// The 2D graph is shared through Varglobales, while the 3D graph belongs to recording
			// 0.
			Varglobales.laffichagegraphique.Graph2Dcontent.Content = Varglobales.legraph2D;
			Varglobales.laffichagegraphique.Graph3Dcontent.Content = Varglobales.leswinshoesparenregistrements[0].legraph3D;



			//TRES IMPORTANT 
			main = this;

			TranslationRes.forcetoloadclass forcetoload = new TranslationRes.forcetoloadclass();




			//-------------------------------
				
			//on vide et on met tous les patients de la bdd:
				AjoutNouveauPatient();

				// In embedded mode the window position comes from the same XML file that the
				// patient-loading path may use.
				if (Personnalisation.parametresactifs.EmbededMode)
				{
					PositionFenetreFromembededXML(Varglobales.fichierXMLliendataembeded);
				}
        }
		
		//methode de synchronisation avec winpod par message d'activation
		//executée une fois le mainwindow entierement crée :
		protected override void OnSourceInitialized(EventArgs e)
		{
			// The base call must come first. After it the HWND exists, so
			// PresentationSource.FromVisual returns the HwndSource that the hook attaches to.
			base.OnSourceInitialized(e);
			HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
			source.AddHook(new HwndSourceHook(WndProc));
		}
		
		/// <summary>
		/// With the patient tab disabled, the patient comes from the embedded XML. Otherwise it is
		/// read from the couplage INI and then from the exchange file, both at the configured
		/// exchange address. If that address is empty, nothing is loaded.
		/// </summary>
		private void AjoutNouveauPatient()
		{

			if (!parametresactifs.PatientntTabenable)
			{
				AjoutNouvPatientFromembededXML(Varglobales.fichierXMLliendataembeded);
			}
			else
			{
				if (Winshoes_wpf.Properties.Settings.Default.AdresseExchangeWinpod != "")
				{
					AjoutNouvPatientFromCouplageIni(Winshoes_wpf.Properties.Settings.Default.AdresseExchangeWinpod);
					AjoutNouvPatientFromExchangeFile(Winshoes_wpf.Properties.Settings.Default.AdresseExchangeWinpod);
				}
				else
				{
	
				}
			}
		}
		
		
		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			// handled is never set and the method returns zero, so this message and all others
			// still reach the default window processing after the patient reload.
			if (msg == 32531)//valeur spécifique de l'arrivée d'un nouveau patient par winpod (32531) à transformer en variable macro.
			{
				AjoutNouveauPatient();
          	}
			return IntPtr.Zero;
		}


		//fonction permettant de cacher le menu contextuel vide lors du click droit sur le ruban :
		void ribbon1_ContextMenuOpening(object sender, ContextMenuEventArgs e)
		{
			FrameworkElement ele = e.Source as FrameworkElement;

			if (ele.ContextMenu != null)
			{
				// Disable BOTH context menus
				ele.ContextMenu.IsEnabled = false;
				// Both disabling and collapsing are done, so the empty menu neither opens nor
				// takes space.
				ele.ContextMenu.Visibility = Visibility.Collapsed;
			}
		}


		#region "fonctions lieees au winshoe"
		
        /// <summary>
        /// Each time it runs, this handler clears the chart series and adds more colours to the
        /// shared list, so running it again would make the list grow.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            battlevprogressbar.Value = Varglobales.battpourcent;
            batterielevellabel.Content= Varglobales.battpourcenttxt;

			// Assumes the first child of grillegraph1 is the Visifire Chart, and the cast throws
			// if it is not.
			Visifire.Charts.Chart grillegraph = (Visifire.Charts.Chart)Varglobales.legraph2D.grillegraph1.Children[0];


			((System.Collections.ObjectModel.Collection<DataSeries>)grillegraph.Series).Clear();

			// Creates 18 series, each backed by a fresh DataPointCollection held in recording 0.
			// Any collection stored there earlier is replaced.
			for (int i = 0; i < 18; i++)
			{
				Varglobales.leswinshoesparenregistrements[0].listededonnes[i] = new DataPointCollection();
				SerieClassiqueBar lageneserie1 = new SerieClassiqueBar(Varglobales.leswinshoesparenregistrements[0].listededonnes[i]);
				((System.Collections.ObjectModel.Collection<DataSeries>)grillegraph.Series).Add(lageneserie1);
			}

			// Adds 18 colours, the same number as the series created above. The same orange
			// appears twice, once here and again further down.
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 0, 153, 204));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 0, 204, 51));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 255, 0, 153));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 255, 102, 0));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 204, 153, 255));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 153, 204, 204));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 255, 204, 51));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 204, 51, 204));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 204, 204, 51));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 51, 204, 204));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 204, 153, 102));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 255, 51, 0));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 51, 102, 255));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 102, 51, 0));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 255, 102, 0));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 255, 0, 102));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 102, 153, 102));
			Varglobales.listecouleur.Add(System.Windows.Media.Color.FromArgb(255, 255, 153, 153));


			letimer = new System.Timers.Timer();
			// A 40 ms interval gives 25 ticks per second.
			letimer.Interval = System.TimeSpan.FromMilliseconds(40).TotalMilliseconds;//le timer pour la lecture synchro et inverse
			letimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
			// Created stopped, and nothing here starts it.
			letimer.Stop();

			Chrono = new System.Timers.Timer();
			// A 1 s interval, handled by OnChronoEvent.
			Chrono.Interval = System.TimeSpan.FromMilliseconds(1000).TotalMilliseconds;//le chrono pour la bdd
			Chrono.Elapsed += new System.Timers.ElapsedEventHandler(OnChronoEvent);
			Chrono.Stop();


			// Ticks the sync box only when an exchange address is configured.
			if (Winshoes_wpf.Properties.Settings.Default.AdresseExchangeWinpod != "")
				syncwinpodchck.IsChecked = true;

			//-------defalut values-------
			vitesselecture.Value = 100;
			// A minimum of 1 keeps the playback speed above zero, so each tick always moves the
			// slider forward.
			vitesselecture.Minimum = 1;
			vitesselecturecomp.Value = 100;
			vitesselecturecomp.Minimum = 1;
			Varglobales.leswinshoesparenregistrements[0].legraph3D.cachertoutesbarres3D(true);

			this.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(MainWindow_PreviewMouseWheel);

			// The setting "metrique" selects index 0 and "metriquesi" selects index 2. Any other
			// value, including an empty one, selects index 1.
			if (Winshoes_wpf.Properties.Settings.Default.systemeunite == "metrique")
				typeunitecbox.SelectedIndex = 0;
			else if (Winshoes_wpf.Properties.Settings.Default.systemeunite == "metriquesi")
				typeunitecbox.SelectedIndex = 2;
			else
				typeunitecbox.SelectedIndex = 1;
			// Shows the saved maximum of the 3D scale.
			valmax3Dtxtbxmainwds.Text = Winshoes_wpf.Properties.Settings.Default.valmaxechelle.ToString();

			// Units are applied first and the SelectionChanged handler is attached afterwards, so
			// setting SelectedIndex above does not trigger the handler.
			modifierletypedunite(false);
			typeunitecbox.SelectionChanged += new SelectionChangedEventHandler(typeunitecbox_SelectionChanged);


			//verifier si fichiers exist
			FonctionsCommunes.verifdossierbase();

			//mettre le nom du praticien sur le titre de la fenetre
			this.Title = Personnalisation.parametresactifs.NomSoftDistributeur + " " + Varglobales.versionsoft + "    " + leMainWindowVM.PraticienCourant.Identifiant; 
        }

        /// <summary>
        /// Marks wheel events over the ribbon as handled, so they do not reach the ribbon.
        /// </summary>
        private void MainWindow_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
			if (ribbon1.IsMouseOver)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Both devices of recording 0 share the same three handlers, so each handler must use its
        /// sender to tell the two devices apart.
        /// </summary>
        private void intialiserwinshoesevent()
        {
			Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].NouvDataEvent += new Winshoe.NouvDataEventHandler(MainWindow_NouvDataEvent);
			Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].TelechargementFiniEvent += new Winshoe.Telechargementfinihandler(MainWindow_TelechargementFiniEvent);
			Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].RepCommandeEvent += new Winshoe.RepCommandeHandler(MainWindow_RepCommandeEvent);

			Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].NouvDataEvent += new Winshoe.NouvDataEventHandler(MainWindow_NouvDataEvent);
			Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].TelechargementFiniEvent += new Winshoe.Telechargementfinihandler(MainWindow_TelechargementFiniEvent);
			Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].RepCommandeEvent += new Winshoe.RepCommandeHandler(MainWindow_RepCommandeEvent);


        }
		#endregion

        #region Timer

        /// <summary>
        /// Elapsed fires on a thread-pool thread, so the slider work is queued to the UI thread
        /// with BeginInvoke.
        /// </summary>
        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new ThreadStart(delegate
            {
                // The step is the speed percentage times the per-frame interval. For example, with
                // middle at 2.00, speed 50 and an interval of 0.04, the new value is 2.00 + 0.5 ×
                // 0.04 = 2.02.
                double valeurtempo = Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value + (leMainWindowVM.Vitesselecture / 100d) * leMainWindowVM.RapportIntervalelect25imgsec;
				// The end test adds the full unscaled interval to the new value, so playback loops
				// one frame before the upper bound. With an upper bound of 2.05, the value 2.02 +
				// 0.04 = 2.06 triggers the loop.
				if (valeurtempo + leMainWindowVM.RapportIntervalelect25imgsec >= Varglobales.Lanalysecontrol.changetempslider2.UpperSlider.Value)
				{
					// Loops back to just above the lower bound, 0.01 past it.
					Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value = Varglobales.Lanalysecontrol.changetempslider2.LowerSlider.Value + 0.01;
				}
				else
					Varglobales.Lanalysecontrol.changetempslider2.middleSlider.Value = valeurtempo;

            }));

        }

        #endregion

    }

}
