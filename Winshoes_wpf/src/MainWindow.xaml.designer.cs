namespace Winshoes_wpf {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Controls.Ribbon;
    using System.Windows.Data;
    using TranslationRes;
    
    
    /// <summary>
    /// MainWinshoe
    /// </summary>
    public partial class MainWinshoe : System.Windows.Window {
        
        internal System.Windows.Controls.Ribbon.Ribbon ribbon1;
        
        internal System.Windows.Controls.Ribbon.RibbonApplicationMenuItem Comparabut;
        
        internal System.Windows.Controls.Ribbon.RibbonApplicationMenuItem languebut;
        
        internal System.Windows.Controls.ComboBox typeunitecbox;
        
        internal System.Windows.Controls.TextBox valmax3Dtxtbxmainwds;
        
        internal System.Windows.Controls.Ribbon.RibbonButton visu3Dbut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton visupressbut;
        
        internal System.Windows.Controls.Ribbon.RibbonApplicationMenuItem paraconstbut;
        
        internal System.Windows.Controls.Ribbon.RibbonApplicationMenuItem syncwinpodchck;
        
        internal System.Windows.Controls.Ribbon.RibbonApplicationMenuItem exportBddbut;
        
        internal System.Windows.Controls.Ribbon.RibbonApplicationMenuItem RestaurBddbut;
        
        internal System.Windows.Controls.Ribbon.RibbonApplicationMenuItem parapraticien;
        
        internal System.Windows.Controls.Ribbon.RibbonApplicationMenuItem quitapplbut;
        
        internal System.Windows.Controls.Ribbon.RibbonTab PatientTab;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup GestionPatGrp;
        
        internal System.Windows.Controls.Ribbon.RibbonButton NouvPatbt;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ModifPatientbt;
        
        internal System.Windows.Controls.Ribbon.RibbonButton supprPatientbt;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup Validation1Grp;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Validerbut1;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Annulerbut1;
        
        internal System.Windows.Controls.Ribbon.RibbonTab ExamenTab;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup GestionExamGrp;
        
        internal System.Windows.Controls.Ribbon.RibbonButton NouvExambt;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ModifExambt;
        
        internal System.Windows.Controls.Ribbon.RibbonButton supprExambt;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup Validation2Grp;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Validerbut2;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Annulerbut2;
        
        internal System.Windows.Controls.Ribbon.RibbonTab MesureTab;
        
        internal System.Windows.Controls.Ribbon.RibbonButton connecter_but;
        
        internal System.Windows.Media.ImageBrush fond_connectbut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton connecter_but2;
        
        internal System.Windows.Media.ImageBrush fond_connectbut2;
        
        internal System.Windows.Controls.Ribbon.RibbonButton connecttestbut;
        
        internal System.Windows.Controls.Ribbon.RibbonComboBox menucommande;
        
        internal System.Windows.Controls.Ribbon.RibbonTextBox parametre1;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Gobut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Gobut2;
        
        internal System.Windows.Controls.Ribbon.RibbonComboBox num_winshoe;
        
        internal System.Windows.Controls.Ribbon.RibbonGallery numwinshoecbox;
        
        internal System.Windows.Controls.Ribbon.RibbonTextBox parametre2;
        
        internal System.Windows.Controls.CheckBox tpsreelchekbox;
        
        internal System.Windows.Controls.Ribbon.RibbonButton multisynch;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Stopbut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Stopbut2;
        
        internal System.Windows.Controls.Ribbon.RibbonButton traitement;
        
        internal System.Windows.Controls.ProgressBar traitprogressbar;
        
        internal System.Windows.Controls.Ribbon.RibbonButton traitement2;
        
        internal System.Windows.Controls.ProgressBar traitprogressbar2;
        
        internal System.Windows.Controls.Button effacebufferbut;
        
        internal System.Windows.Controls.Label nbtramelabel;
        
        internal System.Windows.Controls.Label nbtramelabel2;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup actiongroup;
        
        internal System.Windows.Controls.Ribbon.RibbonSplitButton goonline;
        
        internal System.Windows.Controls.Ribbon.RibbonButton onlinebut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton offlinebut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton StopGal;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup assistconnexgroup;
        
        internal System.Windows.Controls.Ribbon.RibbonButton assisttelech;
        
        internal System.Windows.Controls.Ribbon.RibbonButton assistconnect;
        
        internal System.Windows.Media.ImageBrush fond_assistconnectbut;
        
        internal System.Windows.Controls.Ribbon.RibbonGroup video_capture;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Video;
        
        internal System.Windows.Controls.Ribbon.RibbonTab AnalyseTab;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ouvparbdd;
        
        internal System.Windows.Controls.Ribbon.RibbonButton traitementandroid;
        
        internal System.Windows.Controls.Ribbon.RibbonButton assisttelechandroid;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ajoutrapport;
        
        internal System.Windows.Controls.Ribbon.RibbonButton rogner;
        
        internal System.Windows.Controls.Ribbon.RibbonButton detectpas;
        
        internal System.Windows.Controls.Ribbon.RibbonSplitButton voiesselectpanel;
        
        internal System.Windows.Controls.CheckBox W_1;
        
        internal System.Windows.Controls.CheckBox W_2;
        
        internal System.Windows.Controls.CheckBox W_3;
        
        internal System.Windows.Controls.CheckBox W_4;
        
        internal System.Windows.Controls.CheckBox W_5;
        
        internal System.Windows.Controls.CheckBox W_6;
        
        internal System.Windows.Controls.CheckBox W_7;
        
        internal System.Windows.Controls.CheckBox W_8;
        
        internal System.Windows.Controls.CheckBox W_9;
        
        internal System.Windows.Controls.CheckBox W_10;
        
        internal System.Windows.Controls.CheckBox W_11;
        
        internal System.Windows.Controls.CheckBox W_12;
        
        internal System.Windows.Controls.CheckBox W_13;
        
        internal System.Windows.Controls.CheckBox W_14;
        
        internal System.Windows.Controls.CheckBox W_15;
        
        internal System.Windows.Controls.CheckBox W_16;
        
        internal System.Windows.Controls.CheckBox W_17;
        
        internal System.Windows.Controls.CheckBox W_18;
        
        internal System.Windows.Controls.Ribbon.RibbonButton deselectvoiesbut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton zoomauto;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Yauto;
        
        internal System.Windows.Controls.Ribbon.RibbonCheckBox bary3Denable;
        
        internal System.Windows.Controls.Ribbon.RibbonCheckBox graph2dcheck;
        
        internal System.Windows.Controls.Ribbon.RibbonCheckBox graph3dcheck;
        
        internal System.Windows.Controls.Ribbon.RibbonCheckBox Centrepresscheck;
        
        internal System.Windows.Controls.Button button1;
        
        internal System.Windows.Controls.Button button2;
        
        internal System.Windows.Controls.Ribbon.RibbonButton synchrobut;
        
        internal System.Windows.Controls.Button passebasbut2;
        
        internal System.Windows.Controls.Ribbon.RibbonComboBox filtretypecombbox;
        
        internal System.Windows.Controls.TextBox voie;
        
        internal System.Windows.Controls.TextBox coeffiltre;
        
        internal System.Windows.Controls.Ribbon.RibbonButton playbut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Pausebut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton imageprecbut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton imagesuivbut;
        
        internal System.Windows.Controls.Slider vitesselecture;
        
        internal System.Windows.Documents.Run vitlectlbl;
        
        internal System.Windows.Controls.Ribbon.RibbonButton tempstrait;
        
        internal System.Windows.Controls.Ribbon.RibbonSplitButton presssplitbut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton maxpression;
        
        internal System.Windows.Controls.Ribbon.RibbonButton moyennepression;
        
        internal System.Windows.Controls.Ribbon.RibbonButton moyenneparcapt;
        
        internal System.Windows.Controls.Ribbon.RibbonButton pulse;
        
        internal System.Windows.Controls.Ribbon.RibbonSplitButton Barysplitbut;
        
        internal System.Windows.Controls.Ribbon.RibbonButton papillon;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ouvrvideo;
        
        internal System.Windows.Controls.Ribbon.RibbonCheckBox videoenable;
        
        internal System.Windows.Controls.Ribbon.RibbonCheckBox videocontrole;
        
        internal System.Windows.Controls.Ribbon.RibbonButton synchronisation;
        
        internal System.Windows.Controls.Ribbon.RibbonTab comparaisonTab;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ouverturemultiple;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ajoutrapportcomp;
        
        internal System.Windows.Controls.Ribbon.RibbonButton rogner2;
        
        internal System.Windows.Controls.Ribbon.RibbonCheckBox multimodecheckbx;
        
        internal System.Windows.Controls.Ribbon.RibbonButton deselectvoiesbut2;
        
        internal System.Windows.Controls.Ribbon.RibbonButton zoomauto2;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Yauto2;
        
        internal System.Windows.Controls.Ribbon.RibbonButton playbutcomp;
        
        internal System.Windows.Controls.Ribbon.RibbonButton Pausebutcomp;
        
        internal System.Windows.Controls.Slider vitesselecturecomp;
        
        internal System.Windows.Documents.Run vitlectlblcomp;
        
        internal System.Windows.Controls.Ribbon.RibbonButton tempstraitcomp;
        
        internal System.Windows.Controls.Ribbon.RibbonSplitButton moyenpresssplitbutcomp;
        
        internal System.Windows.Controls.Ribbon.RibbonButton moyennepressioncom;
        
        internal System.Windows.Controls.Ribbon.RibbonButton moyenneparcaptcomp;
        
        internal System.Windows.Controls.Ribbon.RibbonButton impulsepulsecomp;
        
        internal System.Windows.Controls.Ribbon.RibbonButton papilloncomp;
        
        internal System.Windows.Controls.Ribbon.RibbonTab RaportTab;
        
        internal System.Windows.Controls.Ribbon.RibbonButton imprim;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ajoutrapexam;
        
        internal System.Windows.Controls.Ribbon.RibbonButton supprimpression;
        
        internal System.Windows.Controls.Ribbon.RibbonButton ajoutcommentimpress;
        
        internal System.Windows.Controls.ContentControl contentcontrolgal;
        
        internal System.Windows.Controls.Label StatusLabel1;
        
        internal System.Windows.Controls.Grid analysegrid;
        
        internal System.Windows.Controls.Label progress;
        
        internal System.Windows.Controls.ProgressBar progressanalyse;
        
        internal System.Windows.Controls.ProgressBar progressanalyse2;
        
        internal System.Windows.Controls.Grid laminiature;
        
        internal System.Windows.Shapes.Rectangle minitemps;
        
        internal System.Windows.Controls.Image borddroit;
        
        internal System.Windows.Controls.Image bordgauche;
        
        internal System.Windows.Controls.Image Batt1;
        
        internal System.Windows.Controls.Label batterielevellabel;
        
        internal System.Windows.Controls.ProgressBar battlevprogressbar;
        
        internal System.Windows.Controls.Image Batt2;
        
        internal System.Windows.Controls.Label batterielevellabel2;
        
        internal System.Windows.Controls.ProgressBar battlevprogressbar2;
        
        /// <summary>
        /// Construction de la fenetre principale : ruban, zone de contenu et barre d'etat
        /// </summary>
        public void InitializeComponent() {
            Loaded += Window_Loaded;
            Closed += Window_Closed;
            SizeChanged += Window_SizeChanged;
            Closing += Window_Closing;
            KeyDown += Window_KeyDown;
            
            // Ruban
            ribbon1 = new System.Windows.Controls.Ribbon.Ribbon();
            ribbon1.SelectionChanged += ribbon1_SelectionChanged;
            ribbon1.SizeChanged += ribbon1_SizeChanged;
            
            // Menu application
            Comparabut = NewMenuItem(Comparabut_Click, SourceLangue.numportcom);
            languebut = NewMenuItem(languebut_Click, SourceLangue.langue);
            typeunitecbox = new ComboBox();
            typeunitecbox.ToolTip = SourceLangue.unites;
            // Dans l'ordre de modifierletypedunite ; SelectionChanged est branche par Window_Loaded.
            AddItems(typeunitecbox, "metrique", "imperial", "metriquesi");
            valmax3Dtxtbxmainwds = new TextBox();
            valmax3Dtxtbxmainwds.ToolTip = SourceLangue.max3dval;
            valmax3Dtxtbxmainwds.TextChanged += valmax3Dtxtbxmainwds_TextChanged;
            visu3Dbut = NewButton(visu3Dbut_Click, SourceLangue.b3d);
            visupressbut = NewButton(visupressbut_Click, SourceLangue.force);
            var affichageMenuItem = AddItems(new RibbonApplicationMenuItem { Header = SourceLangue.parageneraux },
                typeunitecbox, valmax3Dtxtbxmainwds, visu3Dbut, visupressbut);
            paraconstbut = NewMenuItem(paraconstbut_Click, SourceLangue.paracontruct);
            syncwinpodchck = NewMenuItem(syncwinpodchck_Click, SourceLangue.synchrowinpod);
            syncwinpodchck.IsCheckable = true;
            exportBddbut = NewMenuItem(exportBddbut_Click, SourceLangue.sauvbdd);
            RestaurBddbut = NewMenuItem(RestaurBddbut_Click, SourceLangue.restaurbdd);
            parapraticien = NewMenuItem(parapraticien_Click, SourceLangue.praticien);
            quitapplbut = NewMenuItem(quitapplbut_Click, SourceLangue.quitter);
            ribbon1.ApplicationMenu = AddItems(new RibbonApplicationMenu(),
                Comparabut, languebut, affichageMenuItem, paraconstbut, syncwinpodchck,
                exportBddbut, RestaurBddbut, parapraticien, quitapplbut);
            
            // Onglet patient
            NouvPatbt = NewButton(NouvPatbt_Click, SourceLangue.creerpatient);
            ModifPatientbt = NewButton(ModifPatientbt_Click, SourceLangue.modifpatient);
            supprPatientbt = NewButton(supprPatientbt_Click, SourceLangue.supprpatient);
            GestionPatGrp = AddItems(new RibbonGroup { Header = SourceLangue.lepatient }, NouvPatbt, ModifPatientbt, supprPatientbt);
            Validerbut1 = NewButton(Validerbut1_Click, SourceLangue.valider);
            Annulerbut1 = NewButton(Annulerbut1_Click, SourceLangue.annuler);
            Validation1Grp = AddItems(new RibbonGroup { Header = SourceLangue.modifications }, Validerbut1, Annulerbut1);
            PatientTab = AddItems(new RibbonTab { Header = SourceLangue.patient }, GestionPatGrp, Validation1Grp);
            PatientTab.Tag = "0";
            PatientTab.SetBinding(RibbonTab.IsEnabledProperty, new Binding("Patienttabenable"));
            
            // Onglet examen
            NouvExambt = NewButton(NouvExambt_Click, SourceLangue.creerexam);
            ModifExambt = NewButton(ModifExambt_Click, SourceLangue.modifierexam);
            supprExambt = NewButton(supprExambt_Click, SourceLangue.supprexam);
            GestionExamGrp = AddItems(new RibbonGroup { Header = SourceLangue.examen }, NouvExambt, ModifExambt, supprExambt);
            Validerbut2 = NewButton(Validerbut2_Click, SourceLangue.valider);
            Annulerbut2 = NewButton(Annulerbut2_Click, SourceLangue.annuler);
            Validation2Grp = AddItems(new RibbonGroup { Header = SourceLangue.modifications }, Validerbut2, Annulerbut2);
            ExamenTab = AddItems(new RibbonTab { Header = SourceLangue.examen }, GestionExamGrp, Validation2Grp);
            ExamenTab.Tag = "1";
            ExamenTab.SetBinding(RibbonTab.IsEnabledProperty, new Binding("Examentabenable"));
            
            // Onglet mesure
            fond_connectbut = new ImageBrush();
            connecter_but = NewButton(connecter_but_Click, SourceLangue.connecter + " 1");
            connecter_but.Tag = "Connecter";
            connecter_but.Background = fond_connectbut;
            fond_connectbut2 = new ImageBrush();
            connecter_but2 = NewButton(connecter_but2_Click, SourceLangue.connecter + " 2");
            connecter_but2.Tag = "Connecter";
            connecter_but2.Background = fond_connectbut2;
            connecttestbut = NewButton(connecttestbut_Click, SourceLangue.parametres);
            var connexionGroup = AddItems(new RibbonGroup { Header = SourceLangue.communication }, connecter_but, connecter_but2, connecttestbut);
            
            // Le Content de chaque element est la commande envoyee au boitier (RibbonGalleryItem_Selected).
            string[] commandes = {
                "tc_view", "tc_reset", "mac", "help", "go", "start_online", "run", "start_offline", "list",
                "dir", "erase", "config", "status", "edit", "editb", "sync", "calibrate", "echo", "charger_on",
                "charger_off", "timer", "tczero_on", "tczero_off", "sole", "soleb", "configsole", "statussole" };
            var commandeCategory = new RibbonGalleryCategory();
            for (int i = 0; i < 27; i++) {
                var commandeItem = new RibbonGalleryItem();
                commandeItem.Content = commandes[i];
                commandeItem.Selected += RibbonGalleryItem_Selected;
                commandeCategory.Items.Add(commandeItem);
            }
            menucommande = AddItems(new RibbonComboBox(), AddItems(new RibbonGallery(), commandeCategory));
            parametre1 = new RibbonTextBox();
            parametre1.TextChanged += parametre1_TextChanged;
            Gobut = NewButton(Gobut_Click, SourceLangue.envoyer + " 1");
            Gobut2 = NewButton(Gobut2_Click, SourceLangue.envoyer + " 2");
            numwinshoecbox = new RibbonGallery();
            num_winshoe = AddItems(new RibbonComboBox(), numwinshoecbox);
            parametre2 = new RibbonTextBox();
            parametre2.TextChanged += parametre2_TextChanged;
            tpsreelchekbox = NewCheckBox(tpsreelchekbox_Click, SourceLangue.tempsreel);
            multisynch = NewButton(multisynch_Click, SourceLangue.manipsimult);
            Stopbut = NewButton(Stopbut_Click, SourceLangue.arretenr + " 1");
            Stopbut2 = NewButton(Stopbut2_Click, SourceLangue.arretenr + " 2");
            traitement = NewButton(traitement_Click, SourceLangue.traiter + " 1");
            traitprogressbar = new ProgressBar();
            traitement2 = NewButton(traitement2_Click, SourceLangue.traiter + " 2");
            traitprogressbar2 = new ProgressBar();
            effacebufferbut = NewPlainButton(effacebufferbut_Click, SourceLangue.raz3);
            nbtramelabel = new Label();
            nbtramelabel2 = new Label();
            var commandeGroup = AddItems(new RibbonGroup { Header = SourceLangue.commandes },
                menucommande, parametre1, Gobut, Gobut2, num_winshoe, parametre2, tpsreelchekbox,
                multisynch, Stopbut, Stopbut2, traitement, traitprogressbar, traitement2,
                traitprogressbar2, effacebufferbut, nbtramelabel, nbtramelabel2);
            
            onlinebut = NewButton(onlinebut_Click, SourceLangue.enronline);
            offlinebut = NewButton(offlinebut_Click, SourceLangue.enroffline);
            goonline = AddItems(NewSplitButton(onlinebut_Click, SourceLangue.enronline), onlinebut, offlinebut);
            goonline.SetBinding(RibbonSplitButton.IsEnabledProperty, new Binding("Debenregistrbut"));
            StopGal = NewButton(StopGal_Click, SourceLangue.arretenr);
            StopGal.SetBinding(RibbonButton.IsEnabledProperty, new Binding("Finenregistrbut"));
            actiongroup = AddItems(new RibbonGroup { Header = SourceLangue.enregistrement }, goonline, StopGal);
            
            assisttelech = NewButton(assisttelech_Click, SourceLangue.telecharg);
            fond_assistconnectbut = new ImageBrush();
            assistconnect = NewButton(assistconnect_Click, SourceLangue.assistpara);
            assistconnect.Background = fond_assistconnectbut;
            assistconnexgroup = AddItems(new RibbonGroup { Header = SourceLangue.connexion }, assisttelech, assistconnect);
            assistconnexgroup.SetBinding(RibbonGroup.IsEnabledProperty, new Binding("Assistantconnexiongroup"));
            
            this.Video = NewButton(Video_Click, SourceLangue.video);
            video_capture = AddItems(new RibbonGroup { Header = SourceLangue.video }, this.Video);
            MesureTab = AddItems(new RibbonTab { Header = SourceLangue.mesure },
                connexionGroup, commandeGroup, actiongroup, assistconnexgroup, video_capture);
            MesureTab.Tag = "2";
            MesureTab.SetBinding(RibbonTab.IsEnabledProperty, new Binding("Mesuretabenable"));
            
            // Onglet analyse
            ouvparbdd = NewButton(ouvparbdd_Click, SourceLangue.ouvbdd);
            var importSplit = AddItems(NewSplitButton(importcsv_Click, SourceLangue.importcsv),
                NewButton(importcsv_Click, SourceLangue.importcsv), NewButton(Inclurebdd_Click, SourceLangue.ajoutbdd),
                NewButton(exportcsv_Click, SourceLangue.exportcsv));
            traitementandroid = NewButton(traitementandroid_Click, SourceLangue.memsmartphone);
            assisttelechandroid = NewButton(telechandroid_Click, SourceLangue.telechsmatphone);
            var androidSplit = AddItems(NewSplitButton(traitementandroid_Click, SourceLangue.smartphone),
                traitementandroid, NewButton(Inclurebdd_Click, SourceLangue.ajoutbdd), assisttelechandroid);
            ajoutrapport = NewButton(ajoutrapport_Click, SourceLangue.ajoutrapport);
            var fichierGroup = AddItems(new RibbonGroup { Header = SourceLangue.mesures }, ouvparbdd, importSplit, androidSplit, ajoutrapport);
            
            rogner = NewButton(rogner_Click, SourceLangue.rogner);
            detectpas = NewButton(detectpas_Click, SourceLangue.detectpas2);
            W_1 = NewCheckBox(checkvoies_Click);
            W_2 = NewCheckBox(checkvoies_Click);
            W_3 = NewCheckBox(checkvoies_Click);
            W_4 = NewCheckBox(checkvoies_Click);
            W_5 = NewCheckBox(checkvoies_Click);
            W_6 = NewCheckBox(checkvoies_Click);
            W_7 = NewCheckBox(checkvoies_Click);
            W_8 = NewCheckBox(checkvoies_Click);
            W_9 = NewCheckBox(checkvoies_Click);
            W_10 = NewCheckBox(checkvoies_Click);
            W_11 = NewCheckBox(checkvoies_Click);
            W_12 = NewCheckBox(checkvoies_Click);
            W_13 = NewCheckBox(checkvoies_Click);
            W_14 = NewCheckBox(checkvoies_Click);
            W_15 = NewCheckBox(checkvoies_Click);
            W_16 = NewCheckBox(checkvoies_Click);
            W_17 = NewCheckBox(checkvoies_Click);
            W_18 = NewCheckBox(checkvoies_Click);
            deselectvoiesbut = NewButton(deselectvoiesbut_Click, SourceLangue.deselect);
            voiesselectpanel = AddItems(NewSplitButton(voiesselectpanel_Click, SourceLangue.capteur),
                W_1, W_2, W_3, W_4, W_5, W_6, W_7, W_8, W_9, W_10, W_11, W_12, W_13, W_14, W_15, W_16,
                W_17, W_18, deselectvoiesbut);
            // graphaffichselection lit le numero de voie dans le nom : W_1 ... W_18 ; le texte est celui de sa courbe (G-1 ... D-9).
            for (int i = 0; i < 18; i++) {
                ((CheckBox)voiesselectpanel.Items[i]).Name = "W_" + (i + 1);
                ((CheckBox)voiesselectpanel.Items[i]).Content = (i < 9 ? SourceLangue.g : SourceLangue.d) + "-" + (i % 9 + 1);
            }
            zoomauto = NewButton(zoomauto_Click, SourceLangue.zoomout);
            Yauto = NewButton(Yauto_Click, SourceLangue.ajusty);
            var traitementGroup = AddItems(new RibbonGroup { Header = SourceLangue.selection }, rogner, detectpas, voiesselectpanel, zoomauto, Yauto);
            
            bary3Denable = new RibbonCheckBox { Label = SourceLangue.bary3d };
            bary3Denable.SetBinding(RibbonCheckBox.IsCheckedProperty, new System.Windows.Data.Binding("Bary3D") { Mode = System.Windows.Data.BindingMode.TwoWay });
            graph2dcheck = NewRibbonCheckBox(graphcheck_Click, SourceLangue.graphique);
            graph3dcheck = NewRibbonCheckBox(graphcheck_Click, SourceLangue.vue3d);
            graph2dcheck.IsChecked = graph3dcheck.IsChecked = true;
            Centrepresscheck = NewRibbonCheckBox(Centrepresscheck_Click, SourceLangue.centrepression);
            var affichageGroup = AddItems(new RibbonGroup { Header = SourceLangue.options }, bary3Denable, graph2dcheck, graph3dcheck, Centrepresscheck);
            
            button1 = NewPlainButton(button1_Click, SourceLangue.effacegraph);
            button2 = NewPlainButton(button2_Click, null);
            synchrobut = NewButton(synchrobut_Click, SourceLangue.resynchro);
            passebasbut2 = NewPlainButton(passebasbut2_Click, SourceLangue.appliquer);
            var filtreCategory = new RibbonGalleryCategory();
            foreach (string filtre in new[] { "Quick_lowpass", "Lowpass_2pass", "PolyRegress", "Derivation" }) {
                filtreCategory.Items.Add(new RibbonGalleryItem { Content = filtre });
            }
            filtretypecombbox = AddItems(new RibbonComboBox(), AddItems(new RibbonGallery(), filtreCategory));
            // Apply lit ces deux nombres : la voie filtree et, pour la moyenne mobile, sa largeur (8 comme Quick_lowpass).
            voie = new TextBox { Width = 40, Text = "1", ToolTip = SourceLangue.numcapt };
            coeffiltre = new TextBox { Width = 40, Text = "8" };
            var filtreGroup = AddItems(new RibbonGroup { Header = SourceLangue.filtre },
                button1, button2, synchrobut, passebasbut2, filtretypecombbox, voie, coeffiltre);
            
            playbut = NewButton(playbut_Click, SourceLangue.liremesure);
            Pausebut = NewButton(Pausebut_Click, SourceLangue.pause);
            imageprecbut = NewButton(imageprecbut_Click, SourceLangue.imageprec);
            imagesuivbut = NewButton(imagesuivbut_Click, SourceLangue.imagesuiv);
            // Vitesse en % : 100 (la valeur que pose MainWinshoe) est la lecture en temps reel ; le timer lit Vitesselecture.
            vitesselecture = new Slider { Width = 100, Maximum = 100, ToolTip = SourceLangue.vitesse };
            vitesselecture.SetBinding(Slider.ValueProperty, new Binding("Vitesselecture") { Mode = BindingMode.TwoWay });
            vitesselecture.ValueChanged += vitesselecture_ValueChanged;
            vitlectlbl = new Run();
            vitlectlbl.SetBinding(Run.TextProperty, new Binding("Vitesselecturelbl") { Mode = BindingMode.OneWay });
            var lectureGroup = AddItems(new RibbonGroup { Header = SourceLangue.lecture },
                playbut, Pausebut, imageprecbut, imagesuivbut, vitesselecture, new TextBlock(vitlectlbl));
            
            tempstrait = NewButton(tempstrait_Click, SourceLangue.tempsactivation);
            maxpression = NewButton(maxpression_Click, SourceLangue.maxparcapt);
            moyennepression = NewButton(moyennepression_Click, SourceLangue.moycaptpied);
            moyenneparcapt = NewButton(moyenneparcapt_Click, SourceLangue.moyparcapt);
            pulse = NewButton(Impulse_Click, SourceLangue.impulse);
            presssplitbut = AddItems(new RibbonSplitButton { Label = SourceLangue.mesurechaqcapt }, maxpression, moyennepression, moyenneparcapt, pulse);
            Barysplitbut = AddItems(NewSplitButton(cdep_Click, SourceLangue.posbaryxy),
                NewButton(cdep_Click, SourceLangue.baryfx), NewButton(Xftemps_Click, SourceLangue.baryxft),
                NewButton(Yftemps_Click, SourceLangue.baryyft));
            papillon = NewButton(papillon_Click, SourceLangue.positionbarytotal);
            var resultatGroup = AddItems(new RibbonGroup { Header = SourceLangue.resultats }, tempstrait, presssplitbut, Barysplitbut, papillon);
            
            ouvrvideo = NewButton(ouvrvideo_Click, SourceLangue.videoadd);
            videoenable = new RibbonCheckBox { Label = SourceLangue.afflectvideo };
            videoenable.SetBinding(RibbonCheckBox.IsCheckedProperty, new System.Windows.Data.Binding("Videoenable") { Mode = System.Windows.Data.BindingMode.TwoWay });
            videocontrole = new RibbonCheckBox { Label = SourceLangue.videocont };
            videocontrole.SetBinding(RibbonCheckBox.IsCheckedProperty, new System.Windows.Data.Binding("Videocontrol") { Mode = System.Windows.Data.BindingMode.TwoWay });
            synchronisation = NewButton(synchronisation_Click, SourceLangue.videosynch);
            var videoGroup = AddItems(new RibbonGroup { Header = SourceLangue.video }, ouvrvideo, videoenable, videocontrole, synchronisation);
            AnalyseTab = AddItems(new RibbonTab { Header = SourceLangue.analyse },
                fichierGroup, traitementGroup, affichageGroup, filtreGroup, lectureGroup, resultatGroup, videoGroup);
            AnalyseTab.Tag = "3";
            AnalyseTab.SetBinding(RibbonTab.IsEnabledProperty, new Binding("Analysetabenable"));
            
            // Onglet comparaison
            ouverturemultiple = NewButton(ouverturemultiple_Click, SourceLangue.chargmescomp);
            ajoutrapportcomp = NewButton(ajoutrapportcomp_Click, SourceLangue.ajoutrapport);
            var fichierCompGroup = AddItems(new RibbonGroup { Header = SourceLangue.mesures }, ouverturemultiple, ajoutrapportcomp);
            
            rogner2 = NewButton(rogner_Click, SourceLangue.rogner);
            multimodecheckbx = NewRibbonCheckBox(multimodecheckbx_Click, SourceLangue.simultane);
            deselectvoiesbut2 = NewButton(deselectvoiesbut_Click, SourceLangue.deselect);
            zoomauto2 = NewButton(zoomauto_Click, SourceLangue.zoomout);
            Yauto2 = NewButton(Yauto_Click, SourceLangue.ajusty);
            var traitementCompGroup = AddItems(new RibbonGroup { Header = SourceLangue.selection },
                rogner2, multimodecheckbx, deselectvoiesbut2, zoomauto2, Yauto2);
            
            playbutcomp = NewButton(playbutcomp_Click, SourceLangue.liremesure);
            Pausebutcomp = NewButton(Pausebut_Click, SourceLangue.pause);
            vitesselecturecomp = new Slider { Width = 100, Maximum = 100, ToolTip = SourceLangue.vitesse };
            vitesselecturecomp.SetBinding(Slider.ValueProperty, new Binding("Vitesselecture") { Mode = BindingMode.TwoWay });
            vitesselecturecomp.ValueChanged += vitesselecturecomp_ValueChanged;
            vitlectlblcomp = new Run();
            var lectureCompGroup = AddItems(new RibbonGroup { Header = SourceLangue.lecture },
                playbutcomp, Pausebutcomp, vitesselecturecomp, new TextBlock(vitlectlblcomp));
            
            tempstraitcomp = NewButton(tempstraitcomp_Click, SourceLangue.tempsactivation);
            moyennepressioncom = NewButton(moyennepressioncom_Click, SourceLangue.moycaptpied);
            moyenneparcaptcomp = NewButton(moyenneparcaptcomp_Click, SourceLangue.moyparcapt);
            impulsepulsecomp = NewButton(impulsepulsecomp_Click, SourceLangue.impulse);
            moyenpresssplitbutcomp = AddItems(NewSplitButton(moyennepressioncom_Click, SourceLangue.moycaptpied),
                moyennepressioncom, moyenneparcaptcomp, impulsepulsecomp);
            papilloncomp = NewButton(papilloncomp_Click, SourceLangue.positionbarytotal);
            var resultatCompGroup = AddItems(new RibbonGroup { Header = SourceLangue.resultats }, tempstraitcomp, moyenpresssplitbutcomp, papilloncomp);
            comparaisonTab = AddItems(new RibbonTab { Header = SourceLangue.comparaison },
                fichierCompGroup, traitementCompGroup, lectureCompGroup, resultatCompGroup);
            comparaisonTab.Tag = "4";
            comparaisonTab.SetBinding(RibbonTab.IsEnabledProperty, new Binding("Comparaisontabenable"));
            
            // Onglet rapport
            imprim = NewButton(imprim_Click, SourceLangue.imprimer);
            ajoutrapexam = NewButton(ajoutrapexam_Click, SourceLangue.ajoutrapexam);
            supprimpression = NewButton(supprimpression_Click, SourceLangue.supprillustr);
            ajoutcommentimpress = NewButton(ajoutcommentimpress_Click, SourceLangue.ajoutcomment);
            RaportTab = AddItems(new RibbonTab { Header = SourceLangue.rapport },
                AddItems(new RibbonGroup { Header = SourceLangue.rapport }, imprim, ajoutrapexam, supprimpression, ajoutcommentimpress));
            RaportTab.Tag = "5";
            RaportTab.SetBinding(RibbonTab.IsEnabledProperty, new Binding("Rapporttabenable"));
            
            AddItems(ribbon1, PatientTab, ExamenTab, MesureTab, AnalyseTab, comparaisonTab, RaportTab);
            
            // Zone de contenu
            contentcontrolgal = new ContentControl();
            // L'ecran de l'onglet vient de MainWindowViewModel.Elementducontentcontrol (DataContext) ;
            // TwoWay, pour qu'un Content pose dans le code (onglet rapport) ne coupe pas le lien.
            contentcontrolgal.SetBinding(ContentControl.ContentProperty,
                new System.Windows.Data.Binding("Elementducontentcontrol") { Mode = System.Windows.Data.BindingMode.TwoWay });
            
            // Barre d'etat
            StatusLabel1 = new Label();
            
            progress = new Label();
            progressanalyse = new ProgressBar();
            progressanalyse2 = new ProgressBar();
            analysegrid = new Grid();
            analysegrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            analysegrid.ColumnDefinitions.Add(new ColumnDefinition());
            analysegrid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetColumn(progressanalyse, 1);
            Grid.SetColumn(progressanalyse2, 2);
            analysegrid.Children.Add(progress);
            analysegrid.Children.Add(progressanalyse);
            analysegrid.Children.Add(progressanalyse2);
            
            // miniaturetemps place les bords depuis la gauche de laminiature, minitemps centre dedans : il lui faut leurs Width.
            minitemps = new Rectangle { Width = 100, Height = 10, Fill = Brushes.SteelBlue };
            borddroit = new Image { Width = 10, Height = 20, HorizontalAlignment = HorizontalAlignment.Left };
            bordgauche = new Image { Width = 10, Height = 20, HorizontalAlignment = HorizontalAlignment.Left };
            laminiature = new Grid { Width = 120, Height = 30 };
            laminiature.Children.Add(minitemps);
            laminiature.Children.Add(borddroit);
            laminiature.Children.Add(bordgauche);
            
            Batt1 = new Image();
            batterielevellabel = new Label();
            battlevprogressbar = new ProgressBar();
            Batt2 = new Image();
            batterielevellabel2 = new Label();
            battlevprogressbar2 = new ProgressBar();
            
            var statusPanel = new StackPanel { Orientation = Orientation.Horizontal };
            statusPanel.Children.Add(StatusLabel1);
            statusPanel.Children.Add(analysegrid);
            statusPanel.Children.Add(laminiature);
            statusPanel.Children.Add(Batt1);
            statusPanel.Children.Add(batterielevellabel);
            statusPanel.Children.Add(battlevprogressbar);
            statusPanel.Children.Add(Batt2);
            statusPanel.Children.Add(batterielevellabel2);
            statusPanel.Children.Add(battlevprogressbar2);
            
            var root = new Grid();
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(ribbon1, 0);
            Grid.SetRow(contentcontrolgal, 1);
            Grid.SetRow(statusPanel, 2);
            root.Children.Add(ribbon1);
            root.Children.Add(contentcontrolgal);
            root.Children.Add(statusPanel);
            
            Content = root;
        }
        
        private static T AddItems<T>(T control, params object[] items) where T : ItemsControl {
            foreach (object item in items) {
                control.Items.Add(item);
            }
            return control;
        }
        
        private static RibbonButton NewButton(RoutedEventHandler click, string texte) {
            var button = new RibbonButton();
            button.Label = texte;
            button.Click += click;
            return button;
        }
        
        private static RibbonApplicationMenuItem NewMenuItem(RoutedEventHandler click, string texte) {
            var menuItem = new RibbonApplicationMenuItem();
            menuItem.Header = texte;
            menuItem.Click += click;
            return menuItem;
        }
        
        private static RibbonSplitButton NewSplitButton(RoutedEventHandler click, string texte) {
            var splitButton = new RibbonSplitButton();
            splitButton.Label = texte;
            splitButton.Click += click;
            return splitButton;
        }
        
        private static RibbonCheckBox NewRibbonCheckBox(RoutedEventHandler click, string texte) {
            var checkBox = new RibbonCheckBox();
            checkBox.Label = texte;
            checkBox.Click += click;
            return checkBox;
        }
        
        private static CheckBox NewCheckBox(RoutedEventHandler click, string texte = null) {
            var checkBox = new CheckBox();
            checkBox.Content = texte;
            checkBox.Click += click;
            return checkBox;
        }
        
        private static Button NewPlainButton(RoutedEventHandler click, string texte) {
            var button = new Button();
            button.Content = texte;
            button.Click += click;
            return button;
        }
    }
}
