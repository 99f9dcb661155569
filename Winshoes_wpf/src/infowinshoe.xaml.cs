/*
 * Fills a device panel once, in the constructor, from the given Winshoe: its number, its first box
 * register entry and the distributor product name.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Net.Mail;
using ZendeRia;

namespace Winshoes_wpf
{
	public partial class infowinshoe : UserControl
	{
		public infowinshoe(Winshoe lewinshoe)
		{
			InitializeComponent();

			// Any order value other than 1 is shown as "2".
			if (lewinshoe.WinshIdentifieOrdreCom == 1) { numduwinshoe.Content = "1"; }
			else { numduwinshoe.Content = "2"; }
			nomwinshoelbl.Content = lewinshoe.leregistreWinshoe.Regboitier[0];
			nomtextbloc.Text = Personnalisation.parametresactifs.NomProduitDistributeur;
		}
	}
}
