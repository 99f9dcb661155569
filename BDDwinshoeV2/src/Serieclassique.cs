/*
 * Wraps a point collection as a legend-less Visifire QuickLine series drawn without point markers.
 */
using Visifire.Charts;

namespace BDD_winshoeV2
{
  public class Serieclassique : DataSeries
  {
    public Serieclassique(DataPointCollection lespoints)
    {
      this.ShowInLegend = false;
      this.DataPoints = lespoints;
      this.RenderAs = RenderAs.QuickLine;
      this.MarkerEnabled = false;
    }
  }
}
