/*
 * Wraps the given DataPointCollection in a series drawn as shadowed, labelled, selectable columns
 * with a 1-thick border and no markers.
 */
using System.Windows;
using Visifire.Charts;

namespace ChartVisifireUtility
{
    public class SerieClassiqueBar : DataSeries
    {
        public SerieClassiqueBar(DataPointCollection lespoints)
        {
            this.RenderAs = RenderAs.Column;
            this.LabelEnabled = true;
            this.SelectionEnabled = true;
            this.MarkerEnabled = false;
            this.ShadowEnabled = true;
            this.BorderThickness = new Thickness(1);
            this.DataPoints = lespoints;
        }
    }
}
