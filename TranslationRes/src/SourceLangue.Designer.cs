namespace TranslationRes {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la recherche de chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder.
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez le fichier .ResX, puis exécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SourceLangue {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SourceLangue() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TranslationRes.SourceLangue", typeof(SourceLangue).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour effectuer une recherche
        ///   de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string a {
            get {
                return ResourceManager.GetString("a", resourceCulture);
            }
        }
        
        public static string adresse {
            get {
                return ResourceManager.GetString("adresse", resourceCulture);
            }
        }
        
        public static string Adressepar {
            get {
                return ResourceManager.GetString("Adressepar", resourceCulture);
            }
        }
        
        public static string afflectvideo {
            get {
                return ResourceManager.GetString("afflectvideo", resourceCulture);
            }
        }
        
        public static string age {
            get {
                return ResourceManager.GetString("age", resourceCulture);
            }
        }
        
        public static string ajoutbdd {
            get {
                return ResourceManager.GetString("ajoutbdd", resourceCulture);
            }
        }
        
        public static string ajoutcomment {
            get {
                return ResourceManager.GetString("ajoutcomment", resourceCulture);
            }
        }
        
        public static string ajoutpatient {
            get {
                return ResourceManager.GetString("ajoutpatient", resourceCulture);
            }
        }
        
        public static string ajoutpraticien {
            get {
                return ResourceManager.GetString("ajoutpraticien", resourceCulture);
            }
        }
        
        public static string ajoutrapexam {
            get {
                return ResourceManager.GetString("ajoutrapexam", resourceCulture);
            }
        }
        
        public static string ajoutrapport {
            get {
                return ResourceManager.GetString("ajoutrapport", resourceCulture);
            }
        }
        
        public static string ajusty {
            get {
                return ResourceManager.GetString("ajusty", resourceCulture);
            }
        }
        
        public static string analyse {
            get {
                return ResourceManager.GetString("analyse", resourceCulture);
            }
        }
        
        public static string analysesmatphone {
            get {
                return ResourceManager.GetString("analysesmatphone", resourceCulture);
            }
        }
        
        public static string annuler {
            get {
                return ResourceManager.GetString("annuler", resourceCulture);
            }
        }
        
        public static string ans {
            get {
                return ResourceManager.GetString("ans", resourceCulture);
            }
        }
        
        public static string anteropostunit {
            get {
                return ResourceManager.GetString("anteropostunit", resourceCulture);
            }
        }
        
        public static string appliquer {
            get {
                return ResourceManager.GetString("appliquer", resourceCulture);
            }
        }
        
        public static string arretenr {
            get {
                return ResourceManager.GetString("arretenr", resourceCulture);
            }
        }
        
        public static string assistpara {
            get {
                return ResourceManager.GetString("assistpara", resourceCulture);
            }
        }
        
        public static string attendre10s {
            get {
                return ResourceManager.GetString("attendre10s", resourceCulture);
            }
        }
        
        public static string attention {
            get {
                return ResourceManager.GetString("attention", resourceCulture);
            }
        }
        
        public static string b3d {
            get {
                return ResourceManager.GetString("b3d", resourceCulture);
            }
        }
        
        public static string backupok {
            get {
                return ResourceManager.GetString("backupok", resourceCulture);
            }
        }
        
        public static string bary3d {
            get {
                return ResourceManager.GetString("bary3d", resourceCulture);
            }
        }
        
        public static string baryfx {
            get {
                return ResourceManager.GetString("baryfx", resourceCulture);
            }
        }
        
        public static string baryxft {
            get {
                return ResourceManager.GetString("baryxft", resourceCulture);
            }
        }
        
        public static string baryyft {
            get {
                return ResourceManager.GetString("baryyft", resourceCulture);
            }
        }
        
        public static string baryyxtotal {
            get {
                return ResourceManager.GetString("baryyxtotal", resourceCulture);
            }
        }
        
        public static string basepasactive {
            get {
                return ResourceManager.GetString("basepasactive", resourceCulture);
            }
        }
        
        public static string bdd {
            get {
                return ResourceManager.GetString("bdd", resourceCulture);
            }
        }
        
        public static string BDD_winshoeV2_boutrechercher {
            get {
                return ResourceManager.GetString("BDD_winshoeV2_boutrechercher", resourceCulture);
            }
        }
        
        public static string BDD_winshoeV2_motif {
            get {
                return ResourceManager.GetString("BDD_winshoeV2_motif", resourceCulture);
            }
        }
        
        public static string BDD_winshoeV2_note {
            get {
                return ResourceManager.GetString("BDD_winshoeV2_note", resourceCulture);
            }
        }
        
        public static string BDD_winshoeV2_patienttitre {
            get {
                return ResourceManager.GetString("BDD_winshoeV2_patienttitre", resourceCulture);
            }
        }
        
        public static string bddpasajour {
            get {
                return ResourceManager.GetString("bddpasajour", resourceCulture);
            }
        }
        
        public static string bddpaversion {
            get {
                return ResourceManager.GetString("bddpaversion", resourceCulture);
            }
        }
        
        public static string bddverrou {
            get {
                return ResourceManager.GetString("bddverrou", resourceCulture);
            }
        }
        
        public static string capteur {
            get {
                return ResourceManager.GetString("capteur", resourceCulture);
            }
        }
        
        public static string centrepression {
            get {
                return ResourceManager.GetString("centrepression", resourceCulture);
            }
        }
        
        public static string changer {
            get {
                return ResourceManager.GetString("changer", resourceCulture);
            }
        }
        
        public static string chargepla {
            get {
                return ResourceManager.GetString("chargepla", resourceCulture);
            }
        }
        
        public static string chargmescomp {
            get {
                return ResourceManager.GetString("chargmescomp", resourceCulture);
            }
        }
        
        public static string choiscomm {
            get {
                return ResourceManager.GetString("choiscomm", resourceCulture);
            }
        }
        
        public static string choisirimprimante {
            get {
                return ResourceManager.GetString("choisirimprimante", resourceCulture);
            }
        }
        
        public static string choispatexem {
            get {
                return ResourceManager.GetString("choispatexem", resourceCulture);
            }
        }
        
        public static string choixcomm {
            get {
                return ResourceManager.GetString("choixcomm", resourceCulture);
            }
        }
        
        public static string client {
            get {
                return ResourceManager.GetString("client", resourceCulture);
            }
        }
        
        public static string cliquezbouton {
            get {
                return ResourceManager.GetString("cliquezbouton", resourceCulture);
            }
        }
        
        public static string cnil1 {
            get {
                return ResourceManager.GetString("cnil1", resourceCulture);
            }
        }
        
        public static string cnil2 {
            get {
                return ResourceManager.GetString("cnil2", resourceCulture);
            }
        }
        
        public static string cnil3 {
            get {
                return ResourceManager.GetString("cnil3", resourceCulture);
            }
        }
        
        public static string codepost {
            get {
                return ResourceManager.GetString("codepost", resourceCulture);
            }
        }
        
        public static string commandes {
            get {
                return ResourceManager.GetString("commandes", resourceCulture);
            }
        }
        
        public static string commdesactiv {
            get {
                return ResourceManager.GetString("commdesactiv", resourceCulture);
            }
        }
        
        public static string commentaires {
            get {
                return ResourceManager.GetString("commentaires", resourceCulture);
            }
        }
        
        public static string communication {
            get {
                return ResourceManager.GetString("communication", resourceCulture);
            }
        }
        
        public static string comparaison {
            get {
                return ResourceManager.GetString("comparaison", resourceCulture);
            }
        }
        
        public static string compb {
            get {
                return ResourceManager.GetString("compb", resourceCulture);
            }
        }
        
        public static string compteexiste {
            get {
                return ResourceManager.GetString("compteexiste", resourceCulture);
            }
        }
        
        public static string confirmsuppr {
            get {
                return ResourceManager.GetString("confirmsuppr", resourceCulture);
            }
        }
        
        public static string confirmsuppr2 {
            get {
                return ResourceManager.GetString("confirmsuppr2", resourceCulture);
            }
        }
        
        public static string confirmsupprexam {
            get {
                return ResourceManager.GetString("confirmsupprexam", resourceCulture);
            }
        }
        
        public static string confirmsupprexam2 {
            get {
                return ResourceManager.GetString("confirmsupprexam2", resourceCulture);
            }
        }
        
        public static string confsupprpratitien {
            get {
                return ResourceManager.GetString("confsupprpratitien", resourceCulture);
            }
        }
        
        public static string connect1 {
            get {
                return ResourceManager.GetString("connect1", resourceCulture);
            }
        }
        
        public static string connecte {
            get {
                return ResourceManager.GetString("connecte", resourceCulture);
            }
        }
        
        public static string connecter {
            get {
                return ResourceManager.GetString("connecter", resourceCulture);
            }
        }
        
        public static string connencours {
            get {
                return ResourceManager.GetString("connencours", resourceCulture);
            }
        }
        
        public static string connexion {
            get {
                return ResourceManager.GetString("connexion", resourceCulture);
            }
        }
        
        public static string connexionechoue {
            get {
                return ResourceManager.GetString("connexionechoue", resourceCulture);
            }
        }
        
        public static string consigneconnect1 {
            get {
                return ResourceManager.GetString("consigneconnect1", resourceCulture);
            }
        }
        
        public static string consigneconnect2 {
            get {
                return ResourceManager.GetString("consigneconnect2", resourceCulture);
            }
        }
        
        public static string consigneetalon1 {
            get {
                return ResourceManager.GetString("consigneetalon1", resourceCulture);
            }
        }
        
        public static string consigneetalon2 {
            get {
                return ResourceManager.GetString("consigneetalon2", resourceCulture);
            }
        }
        
        public static string consigneetalon3 {
            get {
                return ResourceManager.GetString("consigneetalon3", resourceCulture);
            }
        }
        
        public static string consignelater1 {
            get {
                return ResourceManager.GetString("consignelater1", resourceCulture);
            }
        }
        
        public static string consignelater2 {
            get {
                return ResourceManager.GetString("consignelater2", resourceCulture);
            }
        }
        
        public static string consignelater3 {
            get {
                return ResourceManager.GetString("consignelater3", resourceCulture);
            }
        }
        
        public static string contenu {
            get {
                return ResourceManager.GetString("contenu", resourceCulture);
            }
        }
        
        public static string coordonnees {
            get {
                return ResourceManager.GetString("coordonnees", resourceCulture);
            }
        }
        
        public static string copies {
            get {
                return ResourceManager.GetString("copies", resourceCulture);
            }
        }
        
        public static string correspondant {
            get {
                return ResourceManager.GetString("correspondant", resourceCulture);
            }
        }
        
        public static string creele {
            get {
                return ResourceManager.GetString("creele", resourceCulture);
            }
        }
        
        public static string creerexam {
            get {
                return ResourceManager.GetString("creerexam", resourceCulture);
            }
        }
        
        public static string creermesbdd {
            get {
                return ResourceManager.GetString("creermesbdd", resourceCulture);
            }
        }
        
        public static string creerpatient {
            get {
                return ResourceManager.GetString("creerpatient", resourceCulture);
            }
        }
        
        public static string creerpraticien {
            get {
                return ResourceManager.GetString("creerpraticien", resourceCulture);
            }
        }
        
        public static string d {
            get {
                return ResourceManager.GetString("d", resourceCulture);
            }
        }
        
        public static string dans {
            get {
                return ResourceManager.GetString("dans", resourceCulture);
            }
        }
        
        public static string date {
            get {
                return ResourceManager.GetString("date", resourceCulture);
            }
        }
        
        public static string debenreg {
            get {
                return ResourceManager.GetString("debenreg", resourceCulture);
            }
        }
        
        public static string debselect {
            get {
                return ResourceManager.GetString("debselect", resourceCulture);
            }
        }
        
        public static string debutparanalyse {
            get {
                return ResourceManager.GetString("debutparanalyse", resourceCulture);
            }
        }
        
        public static string deconnecte {
            get {
                return ResourceManager.GetString("deconnecte", resourceCulture);
            }
        }
        
        public static string deconnecter {
            get {
                return ResourceManager.GetString("deconnecter", resourceCulture);
            }
        }
        
        public static string depanteropostbary {
            get {
                return ResourceManager.GetString("depanteropostbary", resourceCulture);
            }
        }
        
        public static string depmediolatbary {
            get {
                return ResourceManager.GetString("depmediolatbary", resourceCulture);
            }
        }
        
        public static string deselect {
            get {
                return ResourceManager.GetString("deselect", resourceCulture);
            }
        }
        
        public static string detection {
            get {
                return ResourceManager.GetString("detection", resourceCulture);
            }
        }
        
        public static string detectok {
            get {
                return ResourceManager.GetString("detectok", resourceCulture);
            }
        }
        
        public static string detectpas {
            get {
                return ResourceManager.GetString("detectpas", resourceCulture);
            }
        }
        
        public static string detectpas2 {
            get {
                return ResourceManager.GetString("detectpas2", resourceCulture);
            }
        }
        
        public static string donneeesperdues {
            get {
                return ResourceManager.GetString("donneeesperdues", resourceCulture);
            }
        }
        
        public static string donneeesperdues1 {
            get {
                return ResourceManager.GetString("donneeesperdues1", resourceCulture);
            }
        }
        
        public static string droit {
            get {
                return ResourceManager.GetString("droit", resourceCulture);
            }
        }
        
        public static string duractivcapteurs {
            get {
                return ResourceManager.GetString("duractivcapteurs", resourceCulture);
            }
        }
        
        public static string duree {
            get {
                return ResourceManager.GetString("duree", resourceCulture);
            }
        }
        
        public static string durenr {
            get {
                return ResourceManager.GetString("durenr", resourceCulture);
            }
        }
        
        public static string effacegraph {
            get {
                return ResourceManager.GetString("effacegraph", resourceCulture);
            }
        }
        
        public static string effacepatient {
            get {
                return ResourceManager.GetString("effacepatient", resourceCulture);
            }
        }
        
        public static string effacercartesd {
            get {
                return ResourceManager.GetString("effacercartesd", resourceCulture);
            }
        }
        
        public static string enrannul {
            get {
                return ResourceManager.GetString("enrannul", resourceCulture);
            }
        }
        
        public static string enrcours {
            get {
                return ResourceManager.GetString("enrcours", resourceCulture);
            }
        }
        
        public static string enregistrement {
            get {
                return ResourceManager.GetString("enregistrement", resourceCulture);
            }
        }
        
        public static string enroffline {
            get {
                return ResourceManager.GetString("enroffline", resourceCulture);
            }
        }
        
        public static string enronline {
            get {
                return ResourceManager.GetString("enronline", resourceCulture);
            }
        }
        
        public static string enrpassync {
            get {
                return ResourceManager.GetString("enrpassync", resourceCulture);
            }
        }
        
        public static string enrtermin {
            get {
                return ResourceManager.GetString("enrtermin", resourceCulture);
            }
        }
        
        public static string enrtermpassav {
            get {
                return ResourceManager.GetString("enrtermpassav", resourceCulture);
            }
        }
        
        public static string enrtermsavbdd {
            get {
                return ResourceManager.GetString("enrtermsavbdd", resourceCulture);
            }
        }
        
        public static string enrtermsavbddpb {
            get {
                return ResourceManager.GetString("enrtermsavbddpb", resourceCulture);
            }
        }
        
        public static string enrtermsavbddpbcsv {
            get {
                return ResourceManager.GetString("enrtermsavbddpbcsv", resourceCulture);
            }
        }
        
        public static string entrenumcom1 {
            get {
                return ResourceManager.GetString("entrenumcom1", resourceCulture);
            }
        }
        
        public static string entrenumcom2 {
            get {
                return ResourceManager.GetString("entrenumcom2", resourceCulture);
            }
        }
        
        public static string envoyer {
            get {
                return ResourceManager.GetString("envoyer", resourceCulture);
            }
        }
        
        public static string erreurcreaexam {
            get {
                return ResourceManager.GetString("erreurcreaexam", resourceCulture);
            }
        }
        
        public static string erreurimportwinpod {
            get {
                return ResourceManager.GetString("erreurimportwinpod", resourceCulture);
            }
        }
        
        public static string erreurouvfichier {
            get {
                return ResourceManager.GetString("erreurouvfichier", resourceCulture);
            }
        }
        
        public static string erreurparafichier {
            get {
                return ResourceManager.GetString("erreurparafichier", resourceCulture);
            }
        }
        
        public static string erreurs {
            get {
                return ResourceManager.GetString("erreurs", resourceCulture);
            }
        }
        
        public static string etalonok {
            get {
                return ResourceManager.GetString("etalonok", resourceCulture);
            }
        }
        
        public static string etalonpaverif {
            get {
                return ResourceManager.GetString("etalonpaverif", resourceCulture);
            }
        }
        
        public static string etapepanecess {
            get {
                return ResourceManager.GetString("etapepanecess", resourceCulture);
            }
        }
        
        public static string etsauvmodif {
            get {
                return ResourceManager.GetString("etsauvmodif", resourceCulture);
            }
        }
        
        public static string examen {
            get {
                return ResourceManager.GetString("examen", resourceCulture);
            }
        }
        
        public static string existedeja {
            get {
                return ResourceManager.GetString("existedeja", resourceCulture);
            }
        }
        
        public static string exportcsv {
            get {
                return ResourceManager.GetString("exportcsv", resourceCulture);
            }
        }
        
        public static string exporttoutpat {
            get {
                return ResourceManager.GetString("exporttoutpat", resourceCulture);
            }
        }
        
        public static string exportvideo {
            get {
                return ResourceManager.GetString("exportvideo", resourceCulture);
            }
        }
        
        public static string femme {
            get {
                return ResourceManager.GetString("femme", resourceCulture);
            }
        }
        
        public static string fermeturesoft {
            get {
                return ResourceManager.GetString("fermeturesoft", resourceCulture);
            }
        }
        
        public static string fermfenetre {
            get {
                return ResourceManager.GetString("fermfenetre", resourceCulture);
            }
        }
        
        public static string fichcorromp {
            get {
                return ResourceManager.GetString("fichcorromp", resourceCulture);
            }
        }
        
        public static string fichierimplant {
            get {
                return ResourceManager.GetString("fichierimplant", resourceCulture);
            }
        }
        
        public static string fichierpardejapresent {
            get {
                return ResourceManager.GetString("fichierpardejapresent", resourceCulture);
            }
        }
        
        public static string fichtelecharg {
            get {
                return ResourceManager.GetString("fichtelecharg", resourceCulture);
            }
        }
        
        public static string filtre {
            get {
                return ResourceManager.GetString("filtre", resourceCulture);
            }
        }
        
        public static string finselect {
            get {
                return ResourceManager.GetString("finselect", resourceCulture);
            }
        }
        
        public static string force {
            get {
                return ResourceManager.GetString("force", resourceCulture);
            }
        }
        
        public static string forcechaquecapteur {
            get {
                return ResourceManager.GetString("forcechaquecapteur", resourceCulture);
            }
        }
        
        public static string forcegf {
            get {
                return ResourceManager.GetString("forcegf", resourceCulture);
            }
        }
        
        public static string forcepascal {
            get {
                return ResourceManager.GetString("forcepascal", resourceCulture);
            }
        }
        
        public static string forcepsi {
            get {
                return ResourceManager.GetString("forcepsi", resourceCulture);
            }
        }
        
        public static string freqenr {
            get {
                return ResourceManager.GetString("freqenr", resourceCulture);
            }
        }
        
        public static string g {
            get {
                return ResourceManager.GetString("g", resourceCulture);
            }
        }
        
        public static string gauche {
            get {
                return ResourceManager.GetString("gauche", resourceCulture);
            }
        }
        
        public static string generaux {
            get {
                return ResourceManager.GetString("generaux", resourceCulture);
            }
        }
        
        public static string gestcomptpat {
            get {
                return ResourceManager.GetString("gestcomptpat", resourceCulture);
            }
        }
        
        public static string grand {
            get {
                return ResourceManager.GetString("grand", resourceCulture);
            }
        }
        
        public static string graphique {
            get {
                return ResourceManager.GetString("graphique", resourceCulture);
            }
        }
        
        public static string grosenr {
            get {
                return ResourceManager.GetString("grosenr", resourceCulture);
            }
        }
        
        public static string homme {
            get {
                return ResourceManager.GetString("homme", resourceCulture);
            }
        }
        
        public static string horslignereconn {
            get {
                return ResourceManager.GetString("horslignereconn", resourceCulture);
            }
        }
        
        public static string identifiant {
            get {
                return ResourceManager.GetString("identifiant", resourceCulture);
            }
        }
        
        public static string identifoblig {
            get {
                return ResourceManager.GetString("identifoblig", resourceCulture);
            }
        }
        
        public static string ignore {
            get {
                return ResourceManager.GetString("ignore", resourceCulture);
            }
        }
        
        public static string ilfautcreeexam {
            get {
                return ResourceManager.GetString("ilfautcreeexam", resourceCulture);
            }
        }
        
        public static string imagefich {
            get {
                return ResourceManager.GetString("imagefich", resourceCulture);
            }
        }
        
        public static string imageprec {
            get {
                return ResourceManager.GetString("imageprec", resourceCulture);
            }
        }
        
        public static string imagesuiv {
            get {
                return ResourceManager.GetString("imagesuiv", resourceCulture);
            }
        }
        
        public static string imperial {
            get {
                return ResourceManager.GetString("imperial", resourceCulture);
            }
        }
        
        public static string importcsv {
            get {
                return ResourceManager.GetString("importcsv", resourceCulture);
            }
        }
        
        public static string importerreur {
            get {
                return ResourceManager.GetString("importerreur", resourceCulture);
            }
        }
        
        public static string importpat {
            get {
                return ResourceManager.GetString("importpat", resourceCulture);
            }
        }
        
        public static string importwinpod {
            get {
                return ResourceManager.GetString("importwinpod", resourceCulture);
            }
        }
        
        public static string imprbilan {
            get {
                return ResourceManager.GetString("imprbilan", resourceCulture);
            }
        }
        
        public static string imprimante {
            get {
                return ResourceManager.GetString("imprimante", resourceCulture);
            }
        }
        
        public static string imprimer {
            get {
                return ResourceManager.GetString("imprimer", resourceCulture);
            }
        }
        
        public static string imprimrapport {
            get {
                return ResourceManager.GetString("imprimrapport", resourceCulture);
            }
        }
        
        public static string impulse {
            get {
                return ResourceManager.GetString("impulse", resourceCulture);
            }
        }
        
        public static string impulsecaptdroit {
            get {
                return ResourceManager.GetString("impulsecaptdroit", resourceCulture);
            }
        }
        
        public static string impulsecaptgauche {
            get {
                return ResourceManager.GetString("impulsecaptgauche", resourceCulture);
            }
        }
        
        public static string impulsechaquecapt {
            get {
                return ResourceManager.GetString("impulsechaquecapt", resourceCulture);
            }
        }
        
        public static string impulsetp {
            get {
                return ResourceManager.GetString("impulsetp", resourceCulture);
            }
        }
        
        public static string inclmesbdd {
            get {
                return ResourceManager.GetString("inclmesbdd", resourceCulture);
            }
        }
        
        public static string indetermine {
            get {
                return ResourceManager.GetString("indetermine", resourceCulture);
            }
        }
        
        public static string info {
            get {
                return ResourceManager.GetString("info", resourceCulture);
            }
        }
        
        public static string informations {
            get {
                return ResourceManager.GetString("informations", resourceCulture);
            }
        }
        
        public static string initenreg {
            get {
                return ResourceManager.GetString("initenreg", resourceCulture);
            }
        }
        
        public static string initialiser {
            get {
                return ResourceManager.GetString("initialiser", resourceCulture);
            }
        }
        
        public static string initialiserinfo {
            get {
                return ResourceManager.GetString("initialiserinfo", resourceCulture);
            }
        }
        
        public static string initreussi {
            get {
                return ResourceManager.GetString("initreussi", resourceCulture);
            }
        }
        
        public static string interrogatoire {
            get {
                return ResourceManager.GetString("interrogatoire", resourceCulture);
            }
        }
        
        public static string langue {
            get {
                return ResourceManager.GetString("langue", resourceCulture);
            }
        }
        
        public static string latautoma {
            get {
                return ResourceManager.GetString("latautoma", resourceCulture);
            }
        }
        
        public static string latera4 {
            get {
                return ResourceManager.GetString("latera4", resourceCulture);
            }
        }
        
        public static string lateralconsigne {
            get {
                return ResourceManager.GetString("lateralconsigne", resourceCulture);
            }
        }
        
        public static string lateralitepat {
            get {
                return ResourceManager.GetString("lateralitepat", resourceCulture);
            }
        }
        
        public static string lateralitepb {
            get {
                return ResourceManager.GetString("lateralitepb", resourceCulture);
            }
        }
        
        public static string lecture {
            get {
                return ResourceManager.GetString("lecture", resourceCulture);
            }
        }
        
        public static string lepatient {
            get {
                return ResourceManager.GetString("lepatient", resourceCulture);
            }
        }
        
        public static string liersempla {
            get {
                return ResourceManager.GetString("liersempla", resourceCulture);
            }
        }
        
        public static string liremesure {
            get {
                return ResourceManager.GetString("liremesure", resourceCulture);
            }
        }
        
        public static string logicielnontrouve {
            get {
                return ResourceManager.GetString("logicielnontrouve", resourceCulture);
            }
        }
        
        public static string logipaajour {
            get {
                return ResourceManager.GetString("logipaajour", resourceCulture);
            }
        }
        
        public static string mail {
            get {
                return ResourceManager.GetString("mail", resourceCulture);
            }
        }
        
        public static string majwinpod {
            get {
                return ResourceManager.GetString("majwinpod", resourceCulture);
            }
        }
        
        public static string manipsimult {
            get {
                return ResourceManager.GetString("manipsimult", resourceCulture);
            }
        }
        
        public static string manqueinfos {
            get {
                return ResourceManager.GetString("manqueinfos", resourceCulture);
            }
        }
        
        public static string max3dval {
            get {
                return ResourceManager.GetString("max3dval", resourceCulture);
            }
        }
        
        public static string maxparcapt {
            get {
                return ResourceManager.GetString("maxparcapt", resourceCulture);
            }
        }
        
        public static string mdperr {
            get {
                return ResourceManager.GetString("mdperr", resourceCulture);
            }
        }
        
        public static string mediolatunit {
            get {
                return ResourceManager.GetString("mediolatunit", resourceCulture);
            }
        }
        
        public static string memsmartphone {
            get {
                return ResourceManager.GetString("memsmartphone", resourceCulture);
            }
        }
        
        public static string memwinshoe {
            get {
                return ResourceManager.GetString("memwinshoe", resourceCulture);
            }
        }
        
        public static string mesrealle {
            get {
                return ResourceManager.GetString("mesrealle", resourceCulture);
            }
        }
        
        public static string mesure {
            get {
                return ResourceManager.GetString("mesure", resourceCulture);
            }
        }
        
        public static string mesurechaqcapt {
            get {
                return ResourceManager.GetString("mesurechaqcapt", resourceCulture);
            }
        }
        
        public static string mesures {
            get {
                return ResourceManager.GetString("mesures", resourceCulture);
            }
        }
        
        public static string mesureuc_examrea {
            get {
                return ResourceManager.GetString("mesureuc_examrea", resourceCulture);
            }
        }
        
        public static string mesureuc_heuremes {
            get {
                return ResourceManager.GetString("mesureuc_heuremes", resourceCulture);
            }
        }
        
        public static string Mesureuc_PatExam {
            get {
                return ResourceManager.GetString("Mesureuc_PatExam", resourceCulture);
            }
        }
        
        public static string metrique {
            get {
                return ResourceManager.GetString("metrique", resourceCulture);
            }
        }
        
        public static string miroir {
            get {
                return ResourceManager.GetString("miroir", resourceCulture);
            }
        }
        
        public static string miseajoursyst {
            get {
                return ResourceManager.GetString("miseajoursyst", resourceCulture);
            }
        }
        
        public static string mode {
            get {
                return ResourceManager.GetString("mode", resourceCulture);
            }
        }
        
        public static string modifexam {
            get {
                return ResourceManager.GetString("modifexam", resourceCulture);
            }
        }
        
        public static string modificationpatien {
            get {
                return ResourceManager.GetString("modificationpatien", resourceCulture);
            }
        }
        
        public static string modifications {
            get {
                return ResourceManager.GetString("modifications", resourceCulture);
            }
        }
        
        public static string modificationuser {
            get {
                return ResourceManager.GetString("modificationuser", resourceCulture);
            }
        }
        
        public static string modifier {
            get {
                return ResourceManager.GetString("modifier", resourceCulture);
            }
        }
        
        public static string modifierexam {
            get {
                return ResourceManager.GetString("modifierexam", resourceCulture);
            }
        }
        
        public static string modifpatient {
            get {
                return ResourceManager.GetString("modifpatient", resourceCulture);
            }
        }
        
        public static string moinspages {
            get {
                return ResourceManager.GetString("moinspages", resourceCulture);
            }
        }
        
        public static string motdepasse {
            get {
                return ResourceManager.GetString("motdepasse", resourceCulture);
            }
        }
        
        public static string moycaptdupied {
            get {
                return ResourceManager.GetString("moycaptdupied", resourceCulture);
            }
        }
        
        public static string moycaptpied {
            get {
                return ResourceManager.GetString("moycaptpied", resourceCulture);
            }
        }
        
        public static string moyparcapt {
            get {
                return ResourceManager.GetString("moyparcapt", resourceCulture);
            }
        }
        
        public static string nbpatmodif {
            get {
                return ResourceManager.GetString("nbpatmodif", resourceCulture);
            }
        }
        
        public static string nbwinsh {
            get {
                return ResourceManager.GetString("nbwinsh", resourceCulture);
            }
        }
        
        public static string necessite {
            get {
                return ResourceManager.GetString("necessite", resourceCulture);
            }
        }
        
        public static string nele {
            get {
                return ResourceManager.GetString("nele", resourceCulture);
            }
        }
        
        public static string nerepondpas {
            get {
                return ResourceManager.GetString("nerepondpas", resourceCulture);
            }
        }
        
        public static string nivdautorisation {
            get {
                return ResourceManager.GetString("nivdautorisation", resourceCulture);
            }
        }
        
        public static string nom {
            get {
                return ResourceManager.GetString("nom", resourceCulture);
            }
        }
        
        public static string nomimageexistdeja {
            get {
                return ResourceManager.GetString("nomimageexistdeja", resourceCulture);
            }
        }
        
        public static string nomutilispaspresent {
            get {
                return ResourceManager.GetString("nomutilispaspresent", resourceCulture);
            }
        }
        
        public static string nomutilispaspresent2 {
            get {
                return ResourceManager.GetString("nomutilispaspresent2", resourceCulture);
            }
        }
        
        public static string nonconnecte {
            get {
                return ResourceManager.GetString("nonconnecte", resourceCulture);
            }
        }
        
        public static string notes {
            get {
                return ResourceManager.GetString("notes", resourceCulture);
            }
        }
        
        public static string nouvcompte {
            get {
                return ResourceManager.GetString("nouvcompte", resourceCulture);
            }
        }
        
        public static string nouveau {
            get {
                return ResourceManager.GetString("nouveau", resourceCulture);
            }
        }
        
        public static string nouvexamnon {
            get {
                return ResourceManager.GetString("nouvexamnon", resourceCulture);
            }
        }
        
        public static string numcapt {
            get {
                return ResourceManager.GetString("numcapt", resourceCulture);
            }
        }
        
        public static string numdoss {
            get {
                return ResourceManager.GetString("numdoss", resourceCulture);
            }
        }
        
        public static string numerodepages {
            get {
                return ResourceManager.GetString("numerodepages", resourceCulture);
            }
        }
        
        public static string numportcom {
            get {
                return ResourceManager.GetString("numportcom", resourceCulture);
            }
        }
        
        public static string ok {
            get {
                return ResourceManager.GetString("ok", resourceCulture);
            }
        }
        
        public static string okstart {
            get {
                return ResourceManager.GetString("okstart", resourceCulture);
            }
        }
        
        public static string optionimpression {
            get {
                return ResourceManager.GetString("optionimpression", resourceCulture);
            }
        }
        
        public static string options {
            get {
                return ResourceManager.GetString("options", resourceCulture);
            }
        }
        
        public static string ordi {
            get {
                return ResourceManager.GetString("ordi", resourceCulture);
            }
        }
        
        public static string orientation {
            get {
                return ResourceManager.GetString("orientation", resourceCulture);
            }
        }
        
        public static string ouvbdd {
            get {
                return ResourceManager.GetString("ouvbdd", resourceCulture);
            }
        }
        
        public static string ouvportcom {
            get {
                return ResourceManager.GetString("ouvportcom", resourceCulture);
            }
        }
        
        public static string ouvrezcom {
            get {
                return ResourceManager.GetString("ouvrezcom", resourceCulture);
            }
        }
        
        public static string pages {
            get {
                return ResourceManager.GetString("pages", resourceCulture);
            }
        }
        
        public static string papier {
            get {
                return ResourceManager.GetString("papier", resourceCulture);
            }
        }
        
        public static string par {
            get {
                return ResourceManager.GetString("par", resourceCulture);
            }
        }
        
        public static string parabluetooth {
            get {
                return ResourceManager.GetString("parabluetooth", resourceCulture);
            }
        }
        
        public static string paracontruct {
            get {
                return ResourceManager.GetString("paracontruct", resourceCulture);
            }
        }
        
        public static string parageneraux {
            get {
                return ResourceManager.GetString("parageneraux", resourceCulture);
            }
        }
        
        public static string parametres {
            get {
                return ResourceManager.GetString("parametres", resourceCulture);
            }
        }
        
        public static string paramterminofflin {
            get {
                return ResourceManager.GetString("paramterminofflin", resourceCulture);
            }
        }
        
        public static string partagepatients {
            get {
                return ResourceManager.GetString("partagepatients", resourceCulture);
            }
        }
        
        public static string pasdenrcours {
            get {
                return ResourceManager.GetString("pasdenrcours", resourceCulture);
            }
        }
        
        public static string pasdenremem {
            get {
                return ResourceManager.GetString("pasdenremem", resourceCulture);
            }
        }
        
        public static string pasfichselect {
            get {
                return ResourceManager.GetString("pasfichselect", resourceCulture);
            }
        }
        
        public static string pasmarche {
            get {
                return ResourceManager.GetString("pasmarche", resourceCulture);
            }
        }
        
        public static string patajdatabase {
            get {
                return ResourceManager.GetString("patajdatabase", resourceCulture);
            }
        }
        
        public static string pathologie {
            get {
                return ResourceManager.GetString("pathologie", resourceCulture);
            }
        }
        
        public static string patient {
            get {
                return ResourceManager.GetString("patient", resourceCulture);
            }
        }
        
        public static string patientaujdui {
            get {
                return ResourceManager.GetString("patientaujdui", resourceCulture);
            }
        }
        
        public static string patienter {
            get {
                return ResourceManager.GetString("patienter", resourceCulture);
            }
        }
        
        public static string pause {
            get {
                return ResourceManager.GetString("pause", resourceCulture);
            }
        }
        
        public static string paysage {
            get {
                return ResourceManager.GetString("paysage", resourceCulture);
            }
        }
        
        public static string pbconnbdd {
            get {
                return ResourceManager.GetString("pbconnbdd", resourceCulture);
            }
        }
        
        public static string pbinitbdd {
            get {
                return ResourceManager.GetString("pbinitbdd", resourceCulture);
            }
        }
        
        public static string pbrestaurbdd {
            get {
                return ResourceManager.GetString("pbrestaurbdd", resourceCulture);
            }
        }
        
        public static string persofond {
            get {
                return ResourceManager.GetString("persofond", resourceCulture);
            }
        }
        
        public static string petit {
            get {
                return ResourceManager.GetString("petit", resourceCulture);
            }
        }
        
        public static string pieddroit {
            get {
                return ResourceManager.GetString("pieddroit", resourceCulture);
            }
        }
        
        public static string piedgauche {
            get {
                return ResourceManager.GetString("piedgauche", resourceCulture);
            }
        }
        
        public static string placement2 {
            get {
                return ResourceManager.GetString("placement2", resourceCulture);
            }
        }
        
        public static string plalibre {
            get {
                return ResourceManager.GetString("plalibre", resourceCulture);
            }
        }
        
        public static string plasym {
            get {
                return ResourceManager.GetString("plasym", resourceCulture);
            }
        }
        
        public static string pluaff {
            get {
                return ResourceManager.GetString("pluaff", resourceCulture);
            }
        }
        
        public static string pluspages {
            get {
                return ResourceManager.GetString("pluspages", resourceCulture);
            }
        }
        
        public static string poids {
            get {
                return ResourceManager.GetString("poids", resourceCulture);
            }
        }
        
        public static string pointure {
            get {
                return ResourceManager.GetString("pointure", resourceCulture);
            }
        }
        
        public static string portrait {
            get {
                return ResourceManager.GetString("portrait", resourceCulture);
            }
        }
        
        public static string posbaryxy {
            get {
                return ResourceManager.GetString("posbaryxy", resourceCulture);
            }
        }
        
        public static string positionbarytotal {
            get {
                return ResourceManager.GetString("positionbarytotal", resourceCulture);
            }
        }
        
        public static string praticien {
            get {
                return ResourceManager.GetString("praticien", resourceCulture);
            }
        }
        
        public static string prenom {
            get {
                return ResourceManager.GetString("prenom", resourceCulture);
            }
        }
        
        public static string prescription {
            get {
                return ResourceManager.GetString("prescription", resourceCulture);
            }
        }
        
        public static string probcharg {
            get {
                return ResourceManager.GetString("probcharg", resourceCulture);
            }
        }
        
        public static string probconnexion {
            get {
                return ResourceManager.GetString("probconnexion", resourceCulture);
            }
        }
        
        public static string probleme {
            get {
                return ResourceManager.GetString("probleme", resourceCulture);
            }
        }
        
        public static string probmem {
            get {
                return ResourceManager.GetString("probmem", resourceCulture);
            }
        }
        
        public static string profession {
            get {
                return ResourceManager.GetString("profession", resourceCulture);
            }
        }
        
        public static string quitter {
            get {
                return ResourceManager.GetString("quitter", resourceCulture);
            }
        }
        
        public static string quitterinfo {
            get {
                return ResourceManager.GetString("quitterinfo", resourceCulture);
            }
        }
        
        public static string quittermaj {
            get {
                return ResourceManager.GetString("quittermaj", resourceCulture);
            }
        }
        
        public static string rapport {
            get {
                return ResourceManager.GetString("rapport", resourceCulture);
            }
        }
        
        public static string raz3 {
            get {
                return ResourceManager.GetString("raz3", resourceCulture);
            }
        }
        
        public static string razoffset {
            get {
                return ResourceManager.GetString("razoffset", resourceCulture);
            }
        }
        
        public static string reboot {
            get {
                return ResourceManager.GetString("reboot", resourceCulture);
            }
        }
        
        public static string redemmarordi {
            get {
                return ResourceManager.GetString("redemmarordi", resourceCulture);
            }
        }
        
        public static string remplchampsoblig {
            get {
                return ResourceManager.GetString("remplchampsoblig", resourceCulture);
            }
        }
        
        public static string restaufond {
            get {
                return ResourceManager.GetString("restaufond", resourceCulture);
            }
        }
        
        public static string restaurbdd {
            get {
                return ResourceManager.GetString("restaurbdd", resourceCulture);
            }
        }
        
        public static string restaurer {
            get {
                return ResourceManager.GetString("restaurer", resourceCulture);
            }
        }
        
        public static string restaurerinfo {
            get {
                return ResourceManager.GetString("restaurerinfo", resourceCulture);
            }
        }
        
        public static string restaurreuss {
            get {
                return ResourceManager.GetString("restaurreuss", resourceCulture);
            }
        }
        
        public static string resultats {
            get {
                return ResourceManager.GetString("resultats", resourceCulture);
            }
        }
        
        public static string resynchro {
            get {
                return ResourceManager.GetString("resynchro", resourceCulture);
            }
        }
        
        public static string rogner {
            get {
                return ResourceManager.GetString("rogner", resourceCulture);
            }
        }
        
        public static string sauvbdd {
            get {
                return ResourceManager.GetString("sauvbdd", resourceCulture);
            }
        }
        
        public static string sauvbddquestion {
            get {
                return ResourceManager.GetString("sauvbddquestion", resourceCulture);
            }
        }
        
        public static string sauvegpla {
            get {
                return ResourceManager.GetString("sauvegpla", resourceCulture);
            }
        }
        
        public static string selectelem {
            get {
                return ResourceManager.GetString("selectelem", resourceCulture);
            }
        }
        
        public static string selection {
            get {
                return ResourceManager.GetString("selection", resourceCulture);
            }
        }
        
        public static string selectpat {
            get {
                return ResourceManager.GetString("selectpat", resourceCulture);
            }
        }
        
        public static string semelledifferente {
            get {
                return ResourceManager.GetString("semelledifferente", resourceCulture);
            }
        }
        
        public static string semelledifferente2 {
            get {
                return ResourceManager.GetString("semelledifferente2", resourceCulture);
            }
        }
        
        public static string semnonconn {
            get {
                return ResourceManager.GetString("semnonconn", resourceCulture);
            }
        }
        
        public static string semnonconn2 {
            get {
                return ResourceManager.GetString("semnonconn2", resourceCulture);
            }
        }
        
        public static string sempasconnect {
            get {
                return ResourceManager.GetString("sempasconnect", resourceCulture);
            }
        }
        
        public static string semproteg {
            get {
                return ResourceManager.GetString("semproteg", resourceCulture);
            }
        }
        
        public static string sereconnecter {
            get {
                return ResourceManager.GetString("sereconnecter", resourceCulture);
            }
        }
        
        public static string sexe {
            get {
                return ResourceManager.GetString("sexe", resourceCulture);
            }
        }
        
        public static string si {
            get {
                return ResourceManager.GetString("si", resourceCulture);
            }
        }
        
        public static string signal {
            get {
                return ResourceManager.GetString("signal", resourceCulture);
            }
        }
        
        public static string signalperdu {
            get {
                return ResourceManager.GetString("signalperdu", resourceCulture);
            }
        }
        
        public static string simultane {
            get {
                return ResourceManager.GetString("simultane", resourceCulture);
            }
        }
        
        public static string smartphone {
            get {
                return ResourceManager.GetString("smartphone", resourceCulture);
            }
        }
        
        public static string sujet {
            get {
                return ResourceManager.GetString("sujet", resourceCulture);
            }
        }
        
        public static string supprbdd {
            get {
                return ResourceManager.GetString("supprbdd", resourceCulture);
            }
        }
        
        public static string suppression {
            get {
                return ResourceManager.GetString("suppression", resourceCulture);
            }
        }
        
        public static string supprexam {
            get {
                return ResourceManager.GetString("supprexam", resourceCulture);
            }
        }
        
        public static string supprillustr {
            get {
                return ResourceManager.GetString("supprillustr", resourceCulture);
            }
        }
        
        public static string supprmesure {
            get {
                return ResourceManager.GetString("supprmesure", resourceCulture);
            }
        }
        
        public static string supprpatient {
            get {
                return ResourceManager.GetString("supprpatient", resourceCulture);
            }
        }
        
        public static string supprpratitien1 {
            get {
                return ResourceManager.GetString("supprpratitien1", resourceCulture);
            }
        }
        
        public static string synchrowinpod {
            get {
                return ResourceManager.GetString("synchrowinpod", resourceCulture);
            }
        }
        
        public static string taille {
            get {
                return ResourceManager.GetString("taille", resourceCulture);
            }
        }
        
        public static string tailleactuelle {
            get {
                return ResourceManager.GetString("tailleactuelle", resourceCulture);
            }
        }
        
        public static string tailleimpression {
            get {
                return ResourceManager.GetString("tailleimpression", resourceCulture);
            }
        }
        
        public static string tel1 {
            get {
                return ResourceManager.GetString("tel1", resourceCulture);
            }
        }
        
        public static string tel2 {
            get {
                return ResourceManager.GetString("tel2", resourceCulture);
            }
        }
        
        public static string telecharencours {
            get {
                return ResourceManager.GetString("telecharencours", resourceCulture);
            }
        }
        
        public static string telecharg {
            get {
                return ResourceManager.GetString("telecharg", resourceCulture);
            }
        }
        
        public static string telecharger {
            get {
                return ResourceManager.GetString("telecharger", resourceCulture);
            }
        }
        
        public static string telecharginterup {
            get {
                return ResourceManager.GetString("telecharginterup", resourceCulture);
            }
        }
        
        public static string telechsmatphone {
            get {
                return ResourceManager.GetString("telechsmatphone", resourceCulture);
            }
        }
        
        public static string telechtermin {
            get {
                return ResourceManager.GetString("telechtermin", resourceCulture);
            }
        }
        
        public static string telencours {
            get {
                return ResourceManager.GetString("telencours", resourceCulture);
            }
        }
        
        public static string telephone {
            get {
                return ResourceManager.GetString("telephone", resourceCulture);
            }
        }
        
        public static string temps {
            get {
                return ResourceManager.GetString("temps", resourceCulture);
            }
        }
        
        public static string tempsactivation {
            get {
                return ResourceManager.GetString("tempsactivation", resourceCulture);
            }
        }
        
        public static string tempsactivdroit {
            get {
                return ResourceManager.GetString("tempsactivdroit", resourceCulture);
            }
        }
        
        public static string tempsactivgauche {
            get {
                return ResourceManager.GetString("tempsactivgauche", resourceCulture);
            }
        }
        
        public static string tempsenregistr {
            get {
                return ResourceManager.GetString("tempsenregistr", resourceCulture);
            }
        }
        
        public static string tempsreel {
            get {
                return ResourceManager.GetString("tempsreel", resourceCulture);
            }
        }
        
        public static string tempss {
            get {
                return ResourceManager.GetString("tempss", resourceCulture);
            }
        }
        
        public static string terminer {
            get {
                return ResourceManager.GetString("terminer", resourceCulture);
            }
        }
        
        public static string titre {
            get {
                return ResourceManager.GetString("titre", resourceCulture);
            }
        }
        
        public static string titrerapport {
            get {
                return ResourceManager.GetString("titrerapport", resourceCulture);
            }
        }
        
        public static string toutepages {
            get {
                return ResourceManager.GetString("toutepages", resourceCulture);
            }
        }
        
        public static string tpsactuel {
            get {
                return ResourceManager.GetString("tpsactuel", resourceCulture);
            }
        }
        
        public static string traitencours {
            get {
                return ResourceManager.GetString("traitencours", resourceCulture);
            }
        }
        
        public static string traiter {
            get {
                return ResourceManager.GetString("traiter", resourceCulture);
            }
        }
        
        public static string unites {
            get {
                return ResourceManager.GetString("unites", resourceCulture);
            }
        }
        
        public static string unwinshnorep {
            get {
                return ResourceManager.GetString("unwinshnorep", resourceCulture);
            }
        }
        
        public static string utilisateur {
            get {
                return ResourceManager.GetString("utilisateur", resourceCulture);
            }
        }
        
        public static string valeur {
            get {
                return ResourceManager.GetString("valeur", resourceCulture);
            }
        }
        
        public static string validation {
            get {
                return ResourceManager.GetString("validation", resourceCulture);
            }
        }
        
        public static string valider {
            get {
                return ResourceManager.GetString("valider", resourceCulture);
            }
        }
        
        public static string verifetalon {
            get {
                return ResourceManager.GetString("verifetalon", resourceCulture);
            }
        }
        
        public static string verifrad1 {
            get {
                return ResourceManager.GetString("verifrad1", resourceCulture);
            }
        }
        
        public static string verifrad2 {
            get {
                return ResourceManager.GetString("verifrad2", resourceCulture);
            }
        }
        
        public static string verionbddpb {
            get {
                return ResourceManager.GetString("verionbddpb", resourceCulture);
            }
        }
        
        public static string verrou {
            get {
                return ResourceManager.GetString("verrou", resourceCulture);
            }
        }
        
        public static string video {
            get {
                return ResourceManager.GetString("video", resourceCulture);
            }
        }
        
        public static string videoadd {
            get {
                return ResourceManager.GetString("videoadd", resourceCulture);
            }
        }
        
        public static string videocont {
            get {
                return ResourceManager.GetString("videocont", resourceCulture);
            }
        }
        
        public static string videoimport {
            get {
                return ResourceManager.GetString("videoimport", resourceCulture);
            }
        }
        
        public static string videosynch {
            get {
                return ResourceManager.GetString("videosynch", resourceCulture);
            }
        }
        
        public static string ville {
            get {
                return ResourceManager.GetString("ville", resourceCulture);
            }
        }
        
        public static string vitesse {
            get {
                return ResourceManager.GetString("vitesse", resourceCulture);
            }
        }
        
        public static string vitesse2 {
            get {
                return ResourceManager.GetString("vitesse2", resourceCulture);
            }
        }
        
        public static string voulsauv {
            get {
                return ResourceManager.GetString("voulsauv", resourceCulture);
            }
        }
        
        public static string vue3d {
            get {
                return ResourceManager.GetString("vue3d", resourceCulture);
            }
        }
        
        public static string winpodnonsync {
            get {
                return ResourceManager.GetString("winpodnonsync", resourceCulture);
            }
        }
        
        public static string winpodsoftabs {
            get {
                return ResourceManager.GetString("winpodsoftabs", resourceCulture);
            }
        }
        
        public static string winshpasrep {
            get {
                return ResourceManager.GetString("winshpasrep", resourceCulture);
            }
        }
        
        public static string xunit {
            get {
                return ResourceManager.GetString("xunit", resourceCulture);
            }
        }
        
        public static string yunit {
            get {
                return ResourceManager.GetString("yunit", resourceCulture);
            }
        }
        
        public static string zoomout {
            get {
                return ResourceManager.GetString("zoomout", resourceCulture);
            }
        }
    }
}
