/*
 * Wraps the given DataPointCollection in a light-weight, selectable line series that has no
 * markers and does not appear in the legend.
 */
using System.Windows;
using Visifire.Charts;

namespace ChartVisifireUtility
{
    public class SerieclassiqueLine : DataSeries
    {

        public SerieclassiqueLine(DataPointCollection lespoints, bool quick = true)
        {
            this.ShowInLegend = false;
            this.DataPoints = lespoints;
            this.LightWeight = true;
            this.SelectionEnabled = true;
            // Quick is true by default and picks the QuickLine renderer; passing false uses the
            // regular Line renderer.
            if (quick)
            {
                this.RenderAs = RenderAs.QuickLine;
            }
            else
            {
                this.RenderAs = RenderAs.Line;
            }
            this.MarkerEnabled = false;
        }
    }
}
