/*
 * Sets up a Visifire chart with fixed defaults when it is constructed: Theme2, 2D, animated, no
 * scrolling and no toolbar. It adds a placeholder title, a legend docked top-right inside the plot
 * area, one titled X axis and one titled Y axis, and a red vertical trend line at zero. The two
 * flags turn the indicator and tooltips on or off.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Visifire.Charts;

namespace ChartVisifireUtility
{
    public class ChartClassique : Chart
    {

        public ChartClassique(bool traitverticalsouris = true, bool tooltipbenable = false)
        {
            this.Theme = "Theme2";
            this.View3D = false;
            this.ScrollingEnabled = false;
            this.AnimationEnabled = true;
            // The first flag sets IndicatorEnabled and defaults to true, while tooltips stay off
            // unless the second flag is passed as true.
            this.IndicatorEnabled = traitverticalsouris;
            this.ToolTipEnabled = tooltipbenable;
            this.ToolBarEnabled = false;
            this.Titles.Add(new Visifire.Charts.Title()
                {
                    Text = "TITLE"
                });
            this.Legends.Add(new Visifire.Charts.Legend()
            {
                DockInsidePlotArea = true,
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Top
            });

            var axeY = new Visifire.Charts.Axis()
            {
                Title = "Y axis"
            };

            var axeX = new Visifire.Charts.Axis()
            {
                Title = "X axis"
            };

            this.AxesX.Add(axeX);
            this.AxesY.Add(axeY);

            // A solid red vertical trend line, 2 thick, with StartValue 0, so it marks the zero
            // value.
            var newTrendline = new Visifire.Charts.TrendLine()
            {
                Orientation = Orientation.Vertical,
                LineColor = new SolidColorBrush(Colors.Red),
                LineStyle = Visifire.Charts.LineStyles.Solid,
                LineThickness = 2,
                StartValue = 0
            };
            this.TrendLines.Add(newTrendline);
        }
    }
}
