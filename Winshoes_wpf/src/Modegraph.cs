namespace Modegraph
{
    /// <summary>
    /// Type de graphique 2D affiché.
    /// </summary>
    public enum Modemanipulation
    {
        NULL,
        COURBETEMPS,
        BARGRAPH,
        COURBE2D
    }

    /// <summary>
    /// Analyse affichée par le graphique 2D.
    /// </summary>
    public enum Modeanalyse
    {
        TEMPSACTIVATION,
        IMPULSE,
        PRESSIONCAPT,
        MOYPRESSCAPT,
        MAXPRESSIONCAPT,
        MOYPRESSIONPIED,
        CDPXY,
        CDPXFT,
        CDPYFT,
        PAPILLON
    }
}
