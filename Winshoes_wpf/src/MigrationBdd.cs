/*
 * Upgrades the database schema by at most one version step per call, adding a table and columns
 * through UtilitairesBDD and then writing the new version into BddversionSet. quelleetape maps
 * version numbers to step numbers, and UpgradeBddManager runs the step for the active version
 * while it is below the software's step.
 */
using System;

using ZalvaNex;
using System.Data.SqlClient;

using System.Runtime.Remoting;
using System.Windows; 

namespace Winshoes_wpf
{
    class MigrationBdd
    {
        /// <summary>
        /// Returns true only when a step completed. For example, with active 1.01 and software 1.03
        /// (steps 1 and 3), one call moves the base to 1.02 and returns true, and a second call is
        /// needed for 1.03. Within a step, each change runs only if the previous one succeeded, and
        /// the version is written last, so a failed change leaves the version number as it was.
        /// </summary>
        public bool UpgradeBddManager(double versionbddactive, double versionbddsoft)
        {
            ZalvaNex.UtilitairesBDD df = new UtilitairesBDD();

            bool resultat = false;

            int etapebddactive = quelleetape(versionbddactive);
            int etapelog = quelleetape(versionbddsoft);

            int i = etapebddactive;
            int j = 0;
            int maxbddactualise = 1;
            try
            {
                // An unknown active version maps to step 0, which has no case, so i does not move
                // and the break below ends the loop with false. An unknown software version gives
                // etapelog 0, so the loop never runs.
                while ((i < etapelog) & (j < maxbddactualise))
                {
                    int etapeavant = i;
                    switch (i)
                    {
                        case 1:        
                            if (df.ajoutcolonnetable("BddversionSet", "IDcode", "20")) // passage bdd 1.01 a 1.02
                                if (df.ajoutcolonnetable("PatientSet", "Mail", "50"))
                                    if (df.ajoutcolonnetable("PatientSet", "Lateralisation", "50"))
                                        if (df.ajoutcolonnetable("MesureSet", "Video1", "150"))
                                            if (df.ajoutcolonnetable("MesureSet", "Video2", "150"))
                                                if (df.ajoutcolonnetable("MesureSet", "Video3", "150"))
                                                    if (df.ajoutcolonnetable("MesureSet", "Triggers", "100"))
                                                        if (df.ajoutcolonnetable("ExamenSet", "Rapport1", "150"))
                                                            if (df.ajoutcolonnetable("ExamenSet", "Rapport2", "150"))
                                                                if (df.ajoutcolonnetable("ExamenSet", "Rapport3", "150"))
                                                                    if (df.ajoutunetable("SemelleSet"))
                                                                        if (df.ajoutcolonnetable("SemelleSet", "Numeroserie", "50"))
                                                                            if (df.ajoutcolonnetable("SemelleSet", "Placement", "150"))
                                                                                if (df.changervaleurstring("BddversionSet", "Version", "1.02"))
                                                                                {
                                                                                    i++;
                                                                                    j++;
                                                                                    resultat = true;
                                                                                }
                            break;

                        case 2:                            
                            if (df.ajoutcolonnetable("MesureSet", "Synchrovideo", "30")) // passage bdd 1.02 a 1.03
                                if (df.ajoutcolonnetable("MesureSet", "Cadremin", "30"))
                                    if (df.ajoutcolonnetable("MesureSet", "Cadremax", "30"))
                                    if (df.changervaleurstring("BddversionSet", "Version", "1.03"))
                                    {
                                        i++;
                                        j++;
                                        resultat = true;
                                    }
                            break;

                    }
                    // Leaves the loop when a step's chain failed or no case matched, since i would
                    // otherwise never change.
                    if (i == etapeavant) break;
                }




            }
            catch
            {
                // An exception returns false; changes already made before it are not reverted
                // here.
                resultat = false;
            }

            return resultat;

        }


        /// <summary>
        /// Compares doubles exactly, so only values equal to the literals 1.01, 1.02 and 1.03 are
        /// recognised.
        /// </summary>
        private int quelleetape(double version) // 0-> base de réference
        {
            int resultat = 0;

            if (version == 1.01) resultat = 1; // migration bdd de 1.01 a  1.02

            if (version == 1.02) resultat = 2; // migration de 1.02 a 1.03

            if (version == 1.03) resultat = 3; // migration de 1.03 a 1.04

            return resultat;

        }

       
    }

}
