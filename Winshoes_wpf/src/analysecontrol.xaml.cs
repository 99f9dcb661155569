/*
 * Creates the analysis view and binds it to a new AnalysecontrolViewModel, which stays reachable
 * through lanalysecontrolVM.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Net.Mail;


namespace Winshoes_wpf
{
	public partial class analysecontrol : UserControl
	{
		public string infostableau;
		public AnalysecontrolViewModel lanalysecontrolVM;

		public analysecontrol()
		{
			InitializeComponent();
			lanalysecontrolVM = new AnalysecontrolViewModel();
			this.DataContext = lanalysecontrolVM;
			infostableau = "coucou";
		}
	}
}
