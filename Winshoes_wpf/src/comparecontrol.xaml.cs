/*
 * Hosts the comparison view; the constructor only loads its markup.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Net.Mail;


namespace Winshoes_wpf
{
	public partial class comparecontrol : UserControl
	{
		public comparecontrol()
		{
			InitializeComponent();
		}
	}
}
