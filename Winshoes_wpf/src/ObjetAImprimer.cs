using System.Windows.Media.Imaging;
using System.IO;

namespace Winshoes_wpf
{
    /// <summary>
    /// Classe <see cref="ObjetAImprimer" />.
    /// </summary>
    public class ObjetAImprimer
    {
        // Propriétés

        /// <summary>
        /// Accesseur de la propriété LaPhoto.
        /// </summary>
        public BitmapSource LaPhoto { get; set; }

        /// <summary>
        /// Champ LeCommentaire.
        /// </summary>
        public string LeCommentaire = "";

        /// <summary>
        /// Accesseur de la propriété Limagestream.
        /// </summary>
        public Stream Limagestream { get; set; }

        /// <summary>
        /// Constructeur de la classe <see cref="ObjetAImprimer"/>.
        /// </summary>
        public ObjetAImprimer(BitmapSource image, string lecommentaire = "", Stream imagestream = null)
        {
            // Arguments are kept as given; without them the comment is an empty string and
            // Limagestream is null, so readers must allow for null.
            LaPhoto = image;
            LeCommentaire = lecommentaire;
            Limagestream = imagestream;
        }
    }
}
