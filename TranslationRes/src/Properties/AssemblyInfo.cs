using System.Resources;

// Les textes de la table sont en français : c'est sa langue neutre.
[assembly: NeutralResourcesLanguage("fr")]
