using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.Generic;
using System.Resources;
using ZendeRia;

namespace Winshoes_wpf
{
	/// <summary>
	/// Interaction logic for memoirewinsh.xaml
	/// </summary>
	public partial class memoirewinsh : Window
	{
		//var
		public List<string> listmemoirewinsh2 = new List<string>();		
		ResourceManager lemanagerderesources = new ResourceManager(typeof(TranslationRes.SourceLangue));

		bool _listboxItemEnable = true;
		public bool ListboxItemEnable
		{
			get { return _listboxItemEnable; }
			set { _listboxItemEnable = value; }
		}

		//fonction
		public memoirewinsh()
		{
			InitializeComponent();
			//changer le label
			nomwinsh1.Content = Personnalisation.parametresactifs.NomProduitDistributeur + " 1:";
			nomwinsh2.Content = Personnalisation.parametresactifs.NomProduitDistributeur+ " 2:";
		}

		/// <summary>
		/// charge les winshoes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			//regarder si + d'un winshoe sont branche
			if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].serialPort1.IsOpen == true)
			{
				//mettre a jour le winshoe 1
				if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("list", true))
				{
					// Entries are added in EnrMemoire order, so a list index maps to a record and
					// to memory number index + 1.
					foreach (EnrMemWinshoe t in Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.EnrMemoire)
					{
						listBox1.Items.Add(t.Nomdelenregistrement);
					}
				}
				else //pas de reponse du winshoe on affiche l'existance du winshoe avec un X
				{
					listBox1.Items.Add("W-inshoe 1" + lemanagerderesources.GetString("nerepondpas") + ".");
					// A disabled list holding only a message prevents selecting a recording from
					// this device.
					listBox1.IsEnabled = false;
				}
			}
			else //le w-inshoes n'est pas branche en arrive

			{
				listBox1.Items.Add("W-inshoe 1 " + lemanagerderesources.GetString("nonconnecte"));
				listBox1.IsEnabled = false;
			}
			if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].serialPort1.IsOpen == true)
			{
				//mettre a jour le winshoe 2
				if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("list", true))
				{
					foreach (EnrMemWinshoe t in Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.EnrMemoire)
					{
						listBox3.Items.Add(t.Nomdelenregistrement);

					}
				}
				else //pas de reponse du winshoe on affiche l'existance du winshoe avec un X
				{
					listBox3.Items.Add("W-inshoe 2" + lemanagerderesources.GetString("nerepondpas")  + ".");
					listBox3.IsEnabled = false;
				}
			}
			else //le w-inshoes n'est pas branche en arrive
			{
				listBox3.Items.Add("W-inshoe 2 " + lemanagerderesources.GetString("nonconnecte") + ".");
				listBox3.IsEnabled = false;
			}
		}

		/// <summary>
		/// ferme la fenetre a la fin de la selection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button3_Click(object sender, RoutedEventArgs e)
		{
			// Hide keeps the instance so it can be shown again. DialogResult is left unchanged
			// here.
			Hide();
		}

		/// <summary>
		/// charge l'enregistrement du ou des winshoes dans les localisateurs
		/// appelee avec le bouton ok a la fin de la selection d'un enregistrement
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button2_Click(object sender, RoutedEventArgs e)
		{
			bool existeunbonchoixdememoire = false;
			if (0 <= listBox1.SelectedIndex) //on a bien recupere un numero d'enregistrement  
			{
				bool retourstatuswinshoe = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("unlockprod " + Varglobales.CODEDISTRIBUTEUR, true); //utiliser avec les te/ 3 lockte en etat d'attente
				// Loading goes ahead only when the device answers the unlock request and its
				// Verrouillage is not "lock".
				if ((retourstatuswinshoe == true) & (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Verrouillage != "lock"))
				{
					// Memory numbers on the device start at 1, so list index 0 is memory 1.
					int i = listBox1.SelectedIndex + 1;
					if (0 <= i)
					{
						//effacer le buffer reception et chargement}
						Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].effacerbuffer();
						Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].Treel = false;
						Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("status 3", true);
						//lire la semelle
						Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("sole", true);
						// With insole identification on, the insole IDNumber read by "sole" must
						// equal Regboitier[2].
						if (Winshoes_wpf.Properties.Settings.Default.identifiersemelle==true)
						{
							//on verifie le numero de semelle
							if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.Regboitier[2] != Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreSemelle.IDNumber)
							{
								MessageBox.Show(lemanagerderesources.GetString("semelledifferente") + "1" + lemanagerderesources.GetString("semelledifferente2"));
								// Returning here skips DialogResult and Hide, so the window stays
								// open. On a device 2 mismatch, device 1 has already been prepared
								// but has received no editb.
								return;
							}
						}
						
						// This is sent only after the insole check has passed.
						Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("statussole 11", true);
						//créer le tableau des 20 coef dans leregistresemelle
						Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].recupcoefetcreetable();

                        //charger l'enregistrement dans le tampon
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].telechargnumselect = i; //numero memoire
                        // This is set before device 2 is handled. If device 2 is refused, device 1
                        // still loads alone and the dialog returns true.
                        existeunbonchoixdememoire = true;
                        //mettre l'indexdebeutvoie a 0 pour winshoe 1
                        Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].indexdebvoie = 0;
						if (0 <= listBox3.SelectedIndex) //on a un choix pour w-inshoe 2
						{
							retourstatuswinshoe = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("unlockprod " + Varglobales.CODEDISTRIBUTEUR, true); //utiliser avec les te/ 3 lockte en etat d'attente
							if ((retourstatuswinshoe == true) & (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.Verrouillage != "lock"))
							{
								int j = listBox3.SelectedIndex + 1;
								if (0 <= j)
								{
									//effacer le buffer reception et chargement}
									Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].effacerbuffer();
									Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].Treel = false;
									//status
									Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("status 3", true);
									//lire la semelle
									Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("sole", true);
                                    if (Winshoes_wpf.Properties.Settings.Default.identifiersemelle == true)
									{
                                        //on verifie le numero de semelle
										if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.Regboitier[2] != Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreSemelle.IDNumber)
										{
											MessageBox.Show(lemanagerderesources.GetString("semelledifferente") + "2" + lemanagerderesources.GetString("semelledifferente2"));
											return;
										}
									}
									//trouver la latercite du premier choix si gauche gauche droite droite
									if (Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].lateralitecewinsh == "G")
									{
										Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].indexdebvoie = 0;
										Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].indexdebvoie = 9;
										Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].lateralitecewinsh = "D";
									}
									else
									{
										Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].indexdebvoie = 9;
										Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].indexdebvoie = 0;
										Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].lateralitecewinsh = "G";
									}
									//créer le tableau des 20 coef dans lerefsemelle
									Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].recupcoefetcreetable();
									//charger l'enregistrement dans le tampon
									Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].questionauwinshoe("editb " + j.ToString(), false);
								}
                                //memoriser le numero de memoire actuel
                                Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].telechargnumselect = j; //numero memoire
							}
						}
                        else Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].telechargnumselect = 0; //numero memoire
					}
					//charger l'enregistrement dans le tampon

					Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].questionauwinshoe("editb " + i.ToString(), false);
				}
			}
			// WPF accepts DialogResult only on a window opened with ShowDialog. It throws
			// otherwise.
			DialogResult = existeunbonchoixdememoire;
			Hide();
		}

		/// <summary>
		/// gère l'affichage de la memoire du winshoe avec le label actuellement visible
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			//affiche le memo concernant le winshoe 1
			laselectionW1.Content = listBox1.SelectedItem.ToString();
			// The device 2 label is emptied because its list is rebuilt below.
			laselectionW2.Content = "";
			//on recupere les heures de debut et de fin de l'enregistrement
			int heuredebutw1 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.EnrMemoire[listBox1.SelectedIndex].Timecodedebut;
			int heurefinw1 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[0].leregistreWinshoe.EnrMemoire[listBox1.SelectedIndex].Timecodefin;
			//supprimer les listbox2.
			listBox3.Items.Clear();
			//on fait la liste des heures des enregistrements correspondants possibles
			for (int i = 0; i < Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.EnrMemoire.Count; i++)
			{
				string nomenrwin2 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.EnrMemoire[i].Nomdelenregistrement;
				// Each entry is a ListBoxItem so it can be disabled on its own.
				// listBox3_SelectionChanged reads only ListBoxItem entries.
				ListBoxItem lediteur = new ListBoxItem();
				lediteur.Content = nomenrwin2 as string;
				//on recupere les heures de l'enregistrement de la liste de w2
				int heuredebutw2 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.EnrMemoire[i].Timecodedebut;
				int heurefinw2 = Varglobales.leswinshoesparenregistrements[0].LesWinshoes[1].leregistreWinshoe.EnrMemoire[i].Timecodefin;
				//on defini si l'enr du listbox2 est celui correspondant
				if ((heuredebutw2 >= heuredebutw1 & heuredebutw2 <= heurefinw1) | (heurefinw2 >= heuredebutw1 & heurefinw2 <= heurefinw1) | (heuredebutw2 <= heuredebutw1 & heurefinw2 >= heurefinw1) | (heuredebutw2 >= heuredebutw1 & heurefinw2 <= heurefinw1))
				{
					lediteur.IsEnabled = true;
				}
				else
				{
					lediteur.IsEnabled = false;
				}
				// Non-overlapping records are still added, only disabled, so listBox3 indexes stay
				// aligned with device 2's EnrMemoire.
				listBox3.Items.Add(lediteur);
			}
		}

		/// <summary>
		/// gere l'affichage change de label pour la personne qui regarde
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listBox3_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The type test skips the plain text messages added at load and the null selection
			// left after clearing.
			if (listBox3.SelectedItem is ListBoxItem)
			{
				ListBoxItem c = (ListBoxItem)listBox3.SelectedItem;
				string ss = (string)c.Content;
				laselectionW2.Content = ss;
			}
		}
	}
}
