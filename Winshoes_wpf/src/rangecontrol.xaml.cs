using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Winshoes_wpf
  {
  /// <summary>
  /// Réglage graphe  entre bornes
  /// </summary>

  public partial class Rangecontrol : UserControl
  {
    /// <summary>
    /// minimum balayage
    /// </summary>
    public static DependencyProperty MinimumProperty =
      DependencyProperty.Register("Minimum", typeof(double), typeof(Rangecontrol),
      new UIPropertyMetadata(0.0));
    /// <summary>
    /// Valeur de l'ancre borne de départ
    /// </summary>
    public static DependencyProperty LowerValueProperty =
      DependencyProperty.Register("LowerValue", typeof(double), typeof(Rangecontrol),
      new UIPropertyMetadata(0.0));
    /// <summary>
    /// Valaeur de l'ancre du milieu
    /// </summary>
    public static DependencyProperty MiddleValueProperty =
      DependencyProperty.Register("MiddleValue", typeof(double), typeof(Rangecontrol),
      new UIPropertyMetadata(0.0));
    /// <summary>
    /// Valeur de l'ancre de fin
    /// </summary>
    public static DependencyProperty UpperValueProperty =
      DependencyProperty.Register("UpperValue", typeof(double), typeof(Rangecontrol),
      new UIPropertyMetadata(0.0));
    /// <summary>
    /// Valeur processing max
    /// </summary>
    public static DependencyProperty MaximumProperty =
      DependencyProperty.Register("Maximum", typeof(double), typeof(Rangecontrol),
      new UIPropertyMetadata(1.0));

    /// <summary>
    /// ViewModel
    /// </summary>
    public RangeControlViewModel leRangeVM;

    public bool superralentivideo = false;

    /// <summary>
    /// le contructeur
    /// </summary>
    public Rangecontrol()
    {
      this.InitializeComponent();
      // Insert code required on object creation below this point.
      leRangeVM = new RangeControlViewModel();
      this.DataContext = leRangeVM;

    }

    /// <summary>
    /// Modifie les extremes depuis le bouton du la barre principale
    /// </summary>
    /// <param name="lemin">la valeur min</param>
    /// <param name="lemax">la valeur max</param>
    public void ModifierExtremes(double lemin, double lemax)
    {
      // All three sliders share one range; WPF coerces any slider Value outside the new range back
      // into it.
      LowerSlider.Minimum = lemin;
      middleSlider.Minimum = lemin;
      UpperSlider.Minimum = lemin;
      LowerSlider.Maximum = lemax;
      middleSlider.Maximum = lemax;
      UpperSlider.Maximum = lemax;
    }

    /// <summary>
    ///  Minimum
    /// </summary>
    public double Minimum
    {
      get { return (double)GetValue(MinimumProperty); }
      set { SetValue(MinimumProperty, value); }
    }
    /// <summary>
    /// Valeur Lower
    /// </summary>
    public double LowerValue
    {
      get { return (double)GetValue(LowerValueProperty); }
      set { SetValue(LowerValueProperty, value); }
    }
    /// <summary>
    /// Valeur du milieu
    /// </summary>
    public double MiddleValue
    {
      get { return (double)GetValue(MiddleValueProperty); }
      set { SetValue(MiddleValueProperty, value); }
    }
    /// <summary>
    /// Valeur de fin
    /// </summary>
    public double UpperValue
    {
      get { return (double)GetValue(UpperValueProperty); }
      set { SetValue(UpperValueProperty, value); }
    }
    /// <summary>
    /// Maximum
    /// </summary>
    public double Maximum
    {
      get { return (double)GetValue(MaximumProperty); }
      set { SetValue(MaximumProperty, value); }
    }

    /// <summary>
    /// Bornage graphe
    /// </summary>
    /// <remarks>Met à jour graphe</remarks>
    private void LowerSlider_LostMouseCapture(object sender, MouseEventArgs e)
    {
      // Keeps the lower bound at least 0.01 below the upper one, e.g. upper 5.00 puts lower at
      // 4.99, or at the slider minimum when 4.99 would fall below it.
      if ((UpperSlider.Value - LowerSlider.Value) < 0.01)
      {
        if ((LowerSlider.Minimum) <= (UpperSlider.Value - 0.01))
        {
          LowerSlider.Value = (UpperSlider.Value - 0.01);
        }
        else
        {
          LowerSlider.Value = LowerSlider.Minimum;
        }
      }
      // A negative numgraph3Dactif redraws the 2D graph automatically; otherwise only bound index
      // 0 is reframed with the new lower value.
      if (Varglobales.numgraph3Dactif < 0)
      {
        MainWinshoe.main.graph2Dautomatique((bool)false);
      }
      else leRangeVM.recadregraph2D(0, LowerSlider.Value, false);


    }

    /// <summary>
    /// Bornage graphe
    /// </summary>
    /// <remarks>Met à jour graphe</remarks>
    private void UpperSlider_LostMouseCapture(object sender, MouseEventArgs e)
    {
      // Pushes the upper bound to 0.01 above the lower one only if that stays within Maximum;
      // otherwise both values are left as they are.
      if ((UpperSlider.Value - LowerSlider.Value) < 0.01)
      {
        if ((UpperSlider.Maximum) >= (LowerSlider.Value + 0.01))
        {
          UpperSlider.Value = (LowerSlider.Value + 0.01);
        }
      }
      // Same choice as for the lower slider, with index 1 for the upper bound.
      if (Varglobales.numgraph3Dactif < 0)
      {
        MainWinshoe.main.graph2Dautomatique((bool)false);
      }
      else leRangeVM.recadregraph2D(1, UpperSlider.Value, false);
    }


    /// <summary>
    /// Bornage image axe Z
    /// </summary>
    /// <remarks>Image 3D</remarks>
    private void middleSlider_LostMouseCapture(object sender, MouseEventArgs e)
    {
      // numgraph3Dactif is used as an index into leswinshoesparenregistrements, so it must be
      // non-negative here.
      if (!(Varglobales.numgraph3Dactif < 0))
      {

        double sert2 = LowerSlider.Value;
        // A negative lower value is stored as 0; the upper value is stored unchanged.
        if (sert2 < 0) sert2 = 0;
        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[0] = sert2;
        Varglobales.leswinshoesparenregistrements[Varglobales.numgraph3Dactif].Limitesslider[1] = UpperSlider.Value;
      }
    }




  }

}
