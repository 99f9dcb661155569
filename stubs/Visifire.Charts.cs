// Stand-in de Visifire.Charts / Visifire.Commons (moteur de graphiques) : garde ce que l'appelant règle, ne dessine rien.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Visifire.Commons
{
    /// <summary>
    /// Only Circle here; Visifire's MarkerTypes also has Square, Triangle, Cross, Diamond and Line.
    /// </summary>
    public enum MarkerTypes { Circle }
}

namespace Visifire.Charts
{
    /// <summary>
    /// Only the chart types listed here exist in this stub; Visifire's RenderAs also has others
    /// such as Bar, Area and Pie.
    /// </summary>
    public enum RenderAs { Column, StackedColumn, Line, QuickLine, Spline, Point, Bubble }

    /// <summary>
    /// Only Solid here; Visifire also defines Dashed and Dotted.
    /// </summary>
    public enum LineStyles { Solid }

    /// <summary>MarkerTypes sans qualification sous Visifire.Charts (Graphique2D) : mêmes valeurs que Visifire.Commons.MarkerTypes.</summary>
    public static class MarkerTypes
    {
        public const Visifire.Commons.MarkerTypes Circle = Visifire.Commons.MarkerTypes.Circle;
    }

    /// <summary>Le graphique : un Control (il va dans Grid.Children) qui garde ses séries, axes, titres, légendes et lignes.</summary>
    public class Chart : Control
    {
        public ObservableCollection<DataSeries> Series { get; } = new ObservableCollection<DataSeries>();
        public ObservableCollection<Axis> AxesX { get; } = new ObservableCollection<Axis>();
        public ObservableCollection<Axis> AxesY { get; } = new ObservableCollection<Axis>();
        public ObservableCollection<Title> Titles { get; } = new ObservableCollection<Title>();
        public ObservableCollection<Legend> Legends { get; } = new ObservableCollection<Legend>();
        public ObservableCollection<TrendLine> TrendLines { get; } = new ObservableCollection<TrendLine>();
        /// <summary>
        /// Only stored here; no theme is loaded, unlike Visifire, where a name such as Theme1 picks
        /// the chart's style.
        /// </summary>
        public string Theme { get; set; }
        public bool View3D { get; set; }
        public bool AnimationEnabled { get; set; }
        public bool IndicatorEnabled { get; set; }
        public bool ScrollingEnabled { get; set; }
        public bool ZoomingEnabled { get; set; }
        public bool ToolTipEnabled { get; set; }
        public bool ToolBarEnabled { get; set; }
    }

    /// <summary>Une série. Name est libre ("mesure :3", "marqueur") : ce n'est pas un nom d'élément WPF.</summary>
    public class DataSeries
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public Visibility Visibility { get; set; }
        public RenderAs RenderAs { get; set; }
        public DataPointCollection DataPoints { get; set; } = new DataPointCollection();
        public bool? ShowInLegend { get; set; }
        public bool? MarkerEnabled { get; set; }
        public bool? LabelEnabled { get; set; }
        public bool SelectionEnabled { get; set; }
        public bool? ShadowEnabled { get; set; }
        public bool? LightWeight { get; set; }
        public Brush Color { get; set; }
        public string LegendText { get; set; }
        public string ToolTipText { get; set; }
        public double? LineThickness { get; set; }
        public Brush MarkerColor { get; set; }
        public double? MarkerSize { get; set; }
        public Visifire.Commons.MarkerTypes MarkerType { get; set; }
        public Thickness? MarkerBorderThickness { get; set; }
        public Brush MarkerBorderColor { get; set; }
        public Thickness BorderThickness { get; set; }
    }

#pragma warning disable 67 // rien n'est dessiné, donc aucun point n'est survolé ni cliqué
    public class DataPoint
    {
        public string Name { get; set; }
        public object Tag { get; set; }
        public object XValue { get; set; }
        public double YValue { get; set; }
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event EventHandler<MouseEventArgs> MouseEnter;
        public event EventHandler<MouseEventArgs> MouseLeave;
    }
#pragma warning restore 67

    public class DataPointCollection : ObservableCollection<DataPoint>
    {
    }

    public class Axis
    {
        public string Title { get; set; }
        public object AxisMinimum { get; set; }
        public object AxisMaximum { get; set; }
        /// <summary>Sans rendu, la plage en vigueur est celle que l'appelant a réglée (0 sinon).</summary>
        public double ActualAxisMinimum { get { return Convert.ToDouble(AxisMinimum ?? 0); } }
        public double ActualAxisMaximum { get { return Convert.ToDouble(AxisMaximum ?? 0); } }
        public string ValueFormatString { get; set; }
        public bool ViewportRangeEnabled { get; set; }
        public AxisLabels AxisLabels { get; set; } = new AxisLabels();
    }

    public class AxisLabels
    {
        public bool? Enabled { get; set; }
    }

    public class Title
    {
        public string Text { get; set; }
    }

    public class Legend
    {
        public bool DockInsidePlotArea { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
    }

    public class TrendLine
    {
        public Orientation Orientation { get; set; }
        public Brush LineColor { get; set; }
        public LineStyles LineStyle { get; set; }
        public double LineThickness { get; set; }
        public object StartValue { get; set; }
        public object Value { get; set; }
        public string ToolTipText { get; set; }
    }

    public class AxisZoomEventArgs : EventArgs
    {
    }
}
