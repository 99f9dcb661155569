/*
 * Reads an INI file through WIN32Wrapper's profile calls and maps the Patient and DossierMedical
 * sections into a fixed 15-slot string array. Convert first fetches the null-separated list of
 * section names, growing its buffer until the list fits. It then fetches each section's key=value
 * lines the same way and splits them with GetToken. Slot 0 is always "M"; other slots stay empty
 * unless a matching key is found, and keys in any other section are read but ignored.
 */
using System;
using System.Resources;
using System.Text;
using System.Windows;

namespace Utility_Class
{
    public class IniRead
    {
        /// <summary>
        /// Starting byte size for both buffer loops; it is doubled on each overflow.
        /// </summary>
        private const int INITIAL_BUFFER_SIZE = 1024;

        public static string[] Convert(string strINIFileName)
        {
            char[] delimiter = new char[1] { '=' };
            string strData = null;
            int intByteCount;
            int intBufferSize;
            string strSectionName;
            int intIndex1 = 0;
            int intIndex2;
            string strKey, strValue, strSection;

            //Premier caractere = methode creation/update patient
            byte[] byteData = new byte[1];
            // Result layout: 0 "M", 1 Nom, 2 Prenom, 3 DateNaissance, 4 sexe, 5 Poids, 6 Taille, 7
            // Pointure, 8 Adr1, 9 Ville, 10 CP, 11 tel1, 12 tel2, 13 email, 14 remarque.
            string[] str_Champ = new string[15];

            // Every slot starts as "" so callers get empty strings, not nulls, for absent keys.
            for (intIndex1 = 0; intIndex1 < str_Champ.Length; intIndex1++)
            {
                str_Champ[intIndex1] = "";
            }

            str_Champ[0] = "M";

            //Get all the section names
            intBufferSize = INITIAL_BUFFER_SIZE;
            do
            {
                //Allocate a block of memory
                byteData = new byte[intBufferSize];

                //Call GetPrivateProfileSectionNames
                intByteCount = WIN32Wrapper.GetPrivateProfileSectionNames(byteData, intBufferSize, strINIFileName);

                // A zero count leaves an all-zero buffer, so the first token is empty, no section
                // is parsed and the defaults are returned. Otherwise a count of size minus 2 is
                // taken as overflow: with 1024 bytes a return of 1022 retries with 2048.
                if (intByteCount == 0)
                {
                    break;
                }

                //Check for overflow
                if (intByteCount == intBufferSize - 2)
                {
                    //If overflow, allocate twice as much memory
                    //and try again
                    intBufferSize = intBufferSize * 2;
                }
                else
                {
                    break;
                }
            } while (true);

            //Convert the bytes to string
            strData = Encoding.ASCII.GetString(byteData);

            //Parse the returned string into individual section name


            //Get the first section
            intIndex1 = 0;


            // new char[1] holds a single '\0', the separator of the returned list; the loop ends
            // at the first empty token, which is where the trailing nulls begin.
            strSectionName = GetToken(strData, new char[1], intIndex1);

            while (strSectionName.Length > 0)
            {
                //Get all the key, values within the section
                intBufferSize = INITIAL_BUFFER_SIZE;

           

                do
                {
                    byteData = new byte[intBufferSize];

                    // Same grow-and-retry loop as for section names, restarting at
                    // INITIAL_BUFFER_SIZE for each section.
                    intByteCount = WIN32Wrapper.GetPrivateProfileSection(strSectionName, byteData, intBufferSize, strINIFileName);

                    if (intByteCount == 0)
                        break;

                    if (intByteCount == intBufferSize - 2)
                    {
                        intBufferSize = intBufferSize * 2;
                    }
                    else
                    {
                        break;
                    }

                } while (true);

                // Section contents are decoded with Encoding.Default, while section names use
                // ASCII, so non-ASCII values follow the system code page.
                strSection = Encoding.Default.GetString(byteData);

                //Parse each key-value pair
                intIndex2 = 0;
                strValue = GetToken(strSection, new char[1], intIndex2);

                while (strValue.Length > 0)
                {
                    // The key is the text before the first '='. The value is everything after key
                    // plus '=', so "Nom=A=B" gives key "Nom" and value "A=B". A line with no '='
                    // gives the whole line as key and "" as value.
                    strKey = GetToken(strValue, delimiter, 0);

                    //Check to make sure that the value returned exists
                    if (strValue.Length > strKey.Length + 1)
                    {
                        strValue = strValue.Substring(strKey.Length + 1);
                    }
                    else
                    {
                        strValue = "";
                    }

                    if (strSectionName == "Patient")
                    {
                        switch (strKey)
                        {
                            case "Nom":
                                str_Champ[1] = strValue;
                                break;
                            case "Prenom":
                                str_Champ[2] = strValue;
                                break;
                            case "DateNaissance":
                                // An 8-character value is reordered as its last two characters,
                                // the middle two, then the first four, joined by slashes. Any
                                // other length leaves slot 3 empty.
                                if (strValue.Length == 8)
                                    str_Champ[3] = strValue.Substring(6, 2) + "/" + strValue.Substring(4, 2) + "/" + strValue.Substring(0, 4);
                                break;
                            case "sexe":
                                str_Champ[4] = strValue;
                                break;
                            case "Adr1":
                                str_Champ[8] = strValue;
                                break;
                            case "Ville":
                                str_Champ[9] = strValue;
                                break;
                            case "CP":
                                str_Champ[10] = strValue;
                                break;
                            case "tel1":
                                str_Champ[11] = strValue;
                                break;
                            case "tel2":
                                str_Champ[12] = strValue;
                                break;
                            case "email":
                                str_Champ[13] = strValue;
                                break;
                            case "remarque":
                                // "##" in the remark is turned into CRLF line breaks.
                                string s = strValue.Replace("##", "\r\n");
                                str_Champ[14] = s;
                                break;
                        }
                    }
                    if (strSectionName == "DossierMedical")
                    {
                        switch (strKey)
                        {
                            case "Poids":
                                str_Champ[5] = strValue;
                                break;
                            case "Taille":
                                str_Champ[6] = strValue;
                                break;
                            case "Pointure":
                                str_Champ[7] = strValue;
                                break;
                        }
                    }
                    // The next line is found by index, re-splitting the whole section each time;
                    // the first empty token ends the section.
                    strValue = GetToken(strSection, new char[1], ++intIndex2);
                }

                strSectionName = GetToken(strData, new char[1], ++intIndex1);

            }

            return str_Champ;

        }

        /// <summary>
        /// Returns the intIndex-th piece of strText split on delimiter, or "" when the index is
        /// past the last piece. With '=' and index 0 this is the text before the first '='.
        /// </summary>
        private static string GetToken(string strText, char[] delimiter, int intIndex)
        {
            string strTextReturn = "";
            string[] strTemp = strText.Split(delimiter);

            if (strTemp.GetUpperBound(0) >= intIndex)
            {
                strTextReturn = strTemp[intIndex];
            }

            return strTextReturn;
        }
    }
}
