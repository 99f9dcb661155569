using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Controls;
using ZalvaNex;

namespace Winshoes_wpf
{
  /// <summary>
  /// Control usercontrol showing measurement and Live view
  /// </summary>
  public partial class mesurecontrol : UserControl
  {
    //ViewModel
    public MesureControlViewModel lamesureVM;

    /// <summary>
    /// Constructor
    /// </summary>
    public mesurecontrol(WinshoedatabaseEntities1 uncontext, ExamenSet unexamen)
    {

      this.InitializeComponent();

      // Insert code required on object creation below this point.
      lamesureVM = new MesureControlViewModel(uncontext, unexamen);



      // Bindings in the XAML resolve against this view model, so it is built first from the given
      // context and exam.
      this.DataContext = lamesureVM;
    }
    private void effacelistbox1but_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      Varglobales.Lamesurecontrol.listbox1.Items.Clear();
    }
  }
}
