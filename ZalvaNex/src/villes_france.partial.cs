/*
 * Holds one city row, with its department, names, postal code, commune and coordinates.
 */
namespace ZalvaNex
{
    public class villes_france
    {

        public int ville_id { get; set; }
        public string ville_departement { get; set; }
        public string ville_nom { get; set; }
        public string ville_nom_reel { get; set; }
        public string ville_code_postal { get; set; }
        public string ville_commune { get; set; }
        public string ville_arrondissement { get; set; }
        /// <summary>
        /// Longitude and latitude are kept as strings, so callers must parse them before any
        /// numeric use.
        /// </summary>
        public string ville_longitude_deg { get; set; }
        public string ville_latitude_deg { get; set; }
    }
}
