using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Net.Mail;
using WriteableBitmapEx;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;

namespace Winshoes_wpf
{
	/// <summary>
	/// cree une zone permettant d'y inclure des images provenant de windows vers la zone ou cette fenetre apparait d'en selectionner des supprimer modifier avant d'eventuellement apercu
	/// s'en servir comme support pour l'impression.
	/// </summary>
	public partial class ImagesAImprimer : UserControl
	{
		/// <summary>
		/// The constructor only builds the XAML layout. It sets no data context and adds no
		/// handlers, so the view depends on its markup alone.
		/// </summary>
		public ImagesAImprimer()
		{
			// Required to initialize variables
			InitializeComponent();
		}
	}
}
