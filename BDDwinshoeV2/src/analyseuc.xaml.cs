/*
 * Hosts the analysis user control and supplies a WPF value converter that turns a
 * ZalvaNex.Correspondants object into its Nom for display. Conversion back is refused with
 * NotSupportedException.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Visifire.Charts;

using BDD_winshoeV2.ViewModels;

namespace BDD_winshoeV2
{
    /// <summary>
    /// Interaction logic for AnalyseUC.xaml
    /// </summary>
    public partial class AnalyseUC : UserControl
    {
        public AnalyseUC()
        {
            InitializeComponent();
        }
    }

    public class NomcorresConverters : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value and a value of any other type get different fixed messages instead of a
            // name.
            if (value == null) return "Format incorrect";
            if (value is ZalvaNex.Correspondants)
            {
                return ((ZalvaNex.Correspondants)value).Nom;
            }
            else return "Attention, patient sans nom";
        }
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    
}
