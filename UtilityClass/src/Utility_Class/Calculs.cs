/*
 * Provides small helpers for a WPF application: two holders for a bool or an int, a one-way
 * converter that turns a measurement system into a unit label, and a static class of hex decoding,
 * AES string encryption, bitmap conversion, moving-average filters and recursive directory
 * copying, plus kernel32 declarations for reading INI sections. Both hex decoders split the text
 * with StringToByteArray and reverse the bytes on little-endian hosts, so the hex is read
 * most-significant byte first. The filters change the Array passed in and also return it, and they
 * average through moyenne(Array); moymobinv smooths a copy so it can subtract the result from the
 * untouched input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Data; 
using System.Data;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Drawing;


namespace Utility_Class
{
    /// <summary>
    /// Carries one bool, fixed at construction; it does not derive from EventArgs.
    /// </summary>
    public class BoolEventArgs
    {
        public BoolEventArgs(bool b)
        {
            lebooleen = b;
        }

        /// <summary>
        /// The private setter means only the constructor assigns the value.
        /// </summary>
        public bool lebooleen { get; private set; }
    }

    /// <summary>
    /// Carries one int, fixed at construction, in the same way as BoolEventArgs.
    /// </summary>
    public class IntEventArgs
    {
        public IntEventArgs(int b)
        {
            leint = b;
        }

        public int leint { get; private set; }
    }

    public class UnitesConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        /// The parameter picks the quantity and the bound value picks the system, so value
        /// "imperial" with parameter "masse" gives "lbs". A null value gives "Format incorrect", a
        /// non-string value gives "Attention", and a null or unknown parameter falls to the outer
        /// default and gives an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return "Format incorrect";

            else if (value is string)
            {
                string laquantite = (string)value;
                string lastring = "";

                switch ((string)parameter)
                {
                    case "longueur":

                        switch (laquantite)
                        {
                            case "metrique":
                                lastring = "cm";
                                break;
                            case "imperial":
                                lastring = "inches";
                                break;
                            // Any other system string, including empty, falls back to the metric
                            // label.
                            default:
                                lastring = "cm";
                                break;
                        }
                        break;

                    case "masse":

                        switch (laquantite)
                        {
                            case "metrique":
                                lastring = "kg";
                                break;
                            case "imperial":
                                lastring = "lbs";
                                break;
                            default:
                                lastring = "kg";
                                break;
                        }
                        break;

                    default:
                        break;
                }
                return lastring;
            }

            return "Attention";
        }

        /// <summary>
        /// The converter works one way only, so a TwoWay binding that writes back gets this
        /// exception.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }


    public static class GeneralMethods
    {
        /// <summary>
        /// Reads the first 24 hex characters as three 8-character big-endian signed 32-bit
        /// integers, each divided by 1e5. For example "000186A0" gives bytes 00 01 86 A0, so
        /// 100000, so 1.0, while "FFFFFFFF" gives -1, so -0.00001. Input shorter than 24 characters
        /// makes Substring throw.
        /// </summary>
        public static double[] hextodouble(string valeurenhex)
        {
            double[] tabvaleurstrie = new double[3];
            for (int i = 0; i < 3; i++)
            {
                byte[] monarray2;
                monarray2 = StringToByteArray(valeurenhex.Substring(i * 8, 8));
                // BitConverter reads in host order, so the bytes are reversed here to match the
                // most-significant-first hex text.
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(monarray2);
                }
                int valeurenint = BitConverter.ToInt32(monarray2, 0);
                tabvaleurstrie[i] = valeurenint / 1e5;
            }

            return tabvaleurstrie;
        }

        /// <summary>
        /// Key must be a valid AES length (16, 24 or 32 bytes) and IV 16 bytes, or the Key and IV
        /// setters throw. Empty inputs are rejected with ArgumentNullException just like null ones.
        /// </summary>
        public static byte[] EncryptStringToBytes_Aes(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");
            byte[] encrypted;

            // Create an Aes object
            // with the specified key and IV.
            using (System.Security.Cryptography.Aes aesAlg = System.Security.Cryptography.Aes.Create())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                System.Security.Cryptography.ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption.
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (System.Security.Cryptography.CryptoStream csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, encryptor, System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        // The text is written through the StreamWriter's default UTF-8 encoding
                        // into the encrypting stream.
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            //Write all data to the stream.
                            swEncrypt.Write(plainText);
                        }
                        // ToArray is read only after the writer is disposed, because disposing it
                        // closes the CryptoStream, which writes the final padded block;
                        // MemoryStream.ToArray still works on a closed stream.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }

            // Return the encrypted bytes from the memory stream.
            return encrypted;
        }

        /// <summary>
        /// Turns each pair of hex digits into one byte, so "0AFF" gives 0x0A, 0xFF. With an odd
        /// length the last Substring(i, 2) throws.
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
        {
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }

        /// <summary>
        /// Reverses EncryptStringToBytes_Aes and needs the same Key and IV. The StreamReader
        /// decodes the plaintext as UTF-8 unless a byte-order mark says otherwise.
        /// </summary>
        public static string DecryptStringFromBytes_Aes(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("IV");

            // Declare the string used to hold
            // the decrypted text.
            string plaintext = null;

            // Create an Aes object
            // with the specified key and IV.
            using (System.Security.Cryptography.Aes aesAlg = System.Security.Cryptography.Aes.Create())
            {
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create a decrytor to perform the stream transform.
                System.Security.Cryptography.ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for decryption.
                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (System.Security.Cryptography.CryptoStream csDecrypt = new System.Security.Cryptography.CryptoStream(msDecrypt, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // Read the decrypted bytes from the decrypting stream
                            // and place them in a string.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

            return plaintext;
        }

        /// <summary>
        /// Reads the first 20 hex characters as five 4-character big-endian signed 16-bit integers,
        /// each divided by a divisor chosen by its position. For example group 3 "03E8" is 1000,
        /// and 1000 / 1e5 gives 0.01.
        /// </summary>
        public static double[] hextodoubleV3(string valeurenhex)
        {
            double[] tabvaleurstrie = new double[5];
            double division = 1;

                for (int i = 0; i < 5; i++)
                {
                    string sousstring = valeurenhex.Substring(i * 4, 4);
                    // i only runs from 0 to 4, so the default branch is never taken and every
                    // group gets its own divisor.
                    switch (i)
                    {
                        case (0):
                            division = 1e13;
                            break;
                        case (1):
                            division = 1e10;
                            break;
                        case (2):
                            division = 1e7;
                            break;
                        case (3):
                            division = 1e5;
                            break;
                        case (4):
                            division = 1e3;
                            break;
                        default:
                            break;
                    }
                    byte[] monarray2 = StringToByteArray(sousstring);
                    if (BitConverter.IsLittleEndian)
                    {
                        Array.Reverse(monarray2);
                    }
                    // Int16 keeps the sign, so "FFFF" gives -1 before the division.
                    Int16 valeurenint = BitConverter.ToInt16(monarray2, 0);
                    tabvaleurstrie[i] = valeurenint / division;
                }                    

            return tabvaleurstrie;
        }

        /// <summary>
        /// Converts a double into a hex string
        /// </summary>
        /// <param name="data">Double value to convert</param>
        /// <returns>The double value as a hex string</returns>
        public static String DoubleToHex(double data)
        {
            // The bytes come in host order and are joined by dashes, so 1.0 on a little-endian
            // host gives "00-00-00-00-00-00-F0-3F". StringToByteArray cannot read this back
            // because of the dashes.
            return BitConverter.ToString(BitConverter.GetBytes(data));
        }

        /// <summary>
        /// Converts a given string into an array of bytes
        /// </summary>
        /// <param name="str">String to convert into byte array</param>
        /// <returns>The string as a byte array</returns>
        public static byte[] GetBytes(string str)
        {
            // Copies the raw UTF-16 code units, two bytes per char in host order, with no text
            // encoding, so "AB" on a little-endian host gives 41 00 42 00.
            byte[] bytes = new byte[str.Length * sizeof(char)];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Does the same pairwise conversion as HexStringToByteArray, and both hex decoders use it.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }

        public static System.Windows.Media.Imaging.BitmapImage BitmapToBitmapimage(System.Drawing.Bitmap cebitmap)
        {
            System.IO.MemoryStream memory2 = new System.IO.MemoryStream();
            // The bitmap is encoded as BMP into memory and then rewound, so the BitmapImage
            // decodes from the first byte.
            cebitmap.Save(memory2, System.Drawing.Imaging.ImageFormat.Bmp);
            memory2.Seek(0, System.IO.SeekOrigin.Begin);
            System.Windows.Media.Imaging.BitmapImage bitmapCeSource = new System.Windows.Media.Imaging.BitmapImage();
            bitmapCeSource.BeginInit();
            bitmapCeSource.StreamSource = memory2;
            bitmapCeSource.EndInit();
            // Freezing makes the image immutable so it can be used from threads other than the one
            // that built it.
            bitmapCeSource.Freeze();
            return bitmapCeSource;
        }

        /// <summary>
        /// Permet un moyennage glissant sur un tableau de donnees.
        /// </summary>
        public static System.Array moymob1pass(System.Array datavoiesautre, int parametre)
        {
            Array moybuffer = Array.CreateInstance(typeof(double), datavoiesautre.Length);
            Array budf = Array.CreateInstance(typeof(double), parametre);
            // Forward mean of the parametre samples starting at i. The last parametre - 1 entries
            // of moybuffer stay 0.
            for (int i = 0; i <= datavoiesautre.Length - parametre; i++)
            {
                Array.Copy(datavoiesautre, i, budf, 0, parametre);
                moybuffer.SetValue(moyenne(budf), i);
            }
            // Writes the forward means back so each one lands near the middle of its window,
            // reading only moybuffer so the in-place writes do not feed later results. For length
            // 10 and parametre 4, i runs from 7 down to 2 and data[i] takes moybuffer[i - 1], the
            // mean of data[i-1..i+2], while indices 0, 1, 8 and 9 keep their input values.
            for (int i = datavoiesautre.Length - (parametre/2 + 1); i > parametre / 2 - 1; i--)
            {
                datavoiesautre.SetValue(moybuffer.GetValue(Convert.ToInt32(i - (parametre / 2 - 1))), i);
            }
            return datavoiesautre;
        }

        /// <summary>
        /// Returns a new list and leaves the input as it is. Column 0 of each row is copied, and
        /// columns 1 to 9 become the forward mean over parametre rows starting at row i. For 10
        /// rows and parametre 3, rows 0 to 5 are filled, so row 5 averages rows 5 to 7, and rows 6
        /// to 9 keep zeros in columns 1 to 9.
        /// </summary>
        public static List<double[]> moymobquick(List<double[]> lesdonnees, int parametre)
        {
            List<double[]> lesdonnees3 = new List<double[]>();
            for (int k =0; k<lesdonnees.Count;k++)
            {
                // Output rows always hold 10 values, so each input row needs at least 10 entries.
                lesdonnees3.Add(new double[10]);
                lesdonnees3[k][0]=lesdonnees[k][0];
            }
            Array lesdonnees2 = Array.CreateInstance(typeof(double), parametre);
            for (int j = 1; j < 10; j++) //on traite chaque donnee successivement
            {
                // With parametre + 1 rows or fewer, nothing is averaged and only column 0 is
                // filled.
                if (lesdonnees.Count > parametre + 1)
                {
                    for (int i = 0; i < lesdonnees.Count - (1 + parametre); i++)
                    {
                        for (int pp = 0; pp < parametre; pp++) lesdonnees2.SetValue(lesdonnees[i + pp][j], pp);
                        lesdonnees3[i][j] = (double)moyenne(lesdonnees2);
                    }
                }
            }
            return lesdonnees3;
        }

        /// <summary>
        /// Moyenne glissante deux fois, avec compensation des effets de bord
        /// </summary>
        public static System.Array moymob2pass(this System.Array datavoiesautre, int parametre)
        {
            // An empty array comes back unchanged. Otherwise the array needs at least 100
            // elements, because the padding reads indices 0 to 99.
            if (datavoiesautre.Length > 0)
            {
                Array moybuffer = Array.CreateInstance(typeof(double), datavoiesautre.Length);
                Array budf = Array.CreateInstance(typeof(double), parametre / 2);
                Array buffarray;
                double[] bufferdouble;

                buffarray = Array.CreateInstance(typeof(double), datavoiesautre.Length + 200);
                bufferdouble = new double[100];
                // Pads the start with 100 values reflected through the first sample (2*x0 - xi),
                // so buffarray[99 + k] holds xk once the copy below runs.
                for (int i = 99; i > -1; i--) bufferdouble[99 - i] = 2 * (double)datavoiesautre.GetValue(0) - (double)datavoiesautre.GetValue(i);
                Array.Copy(bufferdouble, 0, buffarray, 0, 100);
                Array.Copy(datavoiesautre, 1, buffarray, 100, datavoiesautre.Length - 1);
                bufferdouble = new double[100];
                // Pads the end the same way, reflected through the last sample, so the smoothing
                // has data beyond both edges.
                for (int i = 0; i < 100; i++) bufferdouble[i] = 2 * (double)datavoiesautre.GetValue(datavoiesautre.Length - 1) - (double)datavoiesautre.GetValue(datavoiesautre.Length - 1 - i);
                Array.Copy(bufferdouble, 1, buffarray, datavoiesautre.Length + 99, 99);

                // Forward in-place mean over parametre / 2 samples. Each step reads only indices i
                // and above, which this pass has not yet overwritten.
                for (int i = 0; i < buffarray.Length - (1 + parametre / 2); i++)
                {
                    Array.Copy(buffarray, i, budf, 0, parametre / 2);
                    buffarray.SetValue(moyenne(budf), i);
                }
                // Backward in-place mean over parametre / 2 samples. Chained with the forward
                // pass, the shift cancels: for parametre 4 each point becomes (x[j-1] + 2*x[j] +
                // x[j+1]) / 4.
                for (int i = buffarray.Length; i > parametre / 2; i--)
                {
                    Array.Copy(buffarray, i - parametre / 2, budf, 0, parametre / 2);
                    buffarray.SetValue(moyenne(budf), i - 1);
                }
                // Offset 99 undoes the padding, so input index k gets its smoothed value back.
                Array.Copy(buffarray, 99, datavoiesautre, 0, datavoiesautre.Length);
            }
            return datavoiesautre;
        }
        /// <summary>
        /// Permet un moyennage glissant sur un tableau de donnees
        /// </summary>
        public static System.Array moymobinv(System.Array datavoiesautre, int leparametre)
        {
            Array datavoiesbuf = Array.CreateInstance(typeof(double), datavoiesautre.Length);
            Array.Copy(datavoiesautre, datavoiesbuf, datavoiesautre.Length);
            datavoiesbuf = moymob1pass(datavoiesbuf, leparametre);
            for (int i = 0; i < datavoiesautre.Length; i++)
            {
                datavoiesautre.SetValue((double)datavoiesautre.GetValue(i) -  (double)datavoiesbuf.GetValue(i), i);
            }
            return datavoiesautre;
        }

        public static System.Array redresser(System.Array datavoiesautre)
        {
            for (int i = 0; i < datavoiesautre.Length; i++)
            {
                // The cast to double means the array must hold doubles; an int[] throws
                // InvalidCastException here.
                datavoiesautre.SetValue(Math.Abs((double)datavoiesautre.GetValue(i)), i);
            }
            return datavoiesautre;
        }

        public static double moyenne(this Array data)
        {
            double lamoyenne = 0;
            for (int i = 0; i < data.Length; i++)
                lamoyenne = lamoyenne + Convert.ToDouble(data.GetValue(i));
            return lamoyenne / data.Length;
        }

        /// <summary>
        /// Averages element by element and truncates toward zero through the int cast, so 3 and 4
        /// give 3. Index 0 is copied from data2 rather than averaged. If the lengths differ, every
        /// other entry stays 0.
        /// </summary>
        public static int[] moyenne(Array data, int[] data2)
        {
            int[] lamoyenne = new int[data.Length];
            if (data.Length == data2.Length)
            {
                for (int i = 1; i < data.Length; i++)
                    lamoyenne[i] = (int)((Convert.ToDouble(data.GetValue(i)) + data2[i]) / 2);
            }
            lamoyenne[0] = data2[0];
            return lamoyenne;
        }

        /// <summary>
        /// Averages the arrays element by element from index 1, and index 0 is taken from the last
        /// array. For example [a,2,4] and [b,6,8] give [b,4,6]. If any length differs from the
        /// first array, all zeros come back, and an empty list throws at lesdonnees[0].
        /// </summary>
        public static double[] moyenne(List<Array> lesdonnees)
        {
            double[] lamoyenne = new double[lesdonnees[0].Length];
            for (int k = 0; k < lesdonnees.Count; k++)
            if (lesdonnees[k].Length != lesdonnees[0].Length) { return lamoyenne; }
            double buff = 0;
            for (int i = 1; i < lamoyenne.Count(); i++)
            {
                buff = 0;
                for (int j = 0; j < lesdonnees.Count; j++)
                    buff = buff + (double)lesdonnees[j].GetValue(i);
                lamoyenne[i] = buff / lesdonnees.Count;
                    
            }
            lamoyenne[0] = (double)lesdonnees[lesdonnees.Count-1].GetValue(0);
            return lamoyenne;
        }

        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool overwrite = true, List<string> exclusion = null)
        {
            // Get the subdirectories for the specified directory.
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(sourceDirName);
            System.IO.DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new System.IO.DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // If the destination directory doesn't exist, create it. 
            if (!System.IO.Directory.Exists(destDirName))
            {
                System.IO.Directory.CreateDirectory(destDirName);
            }
            // Get the files in the directory and copy them to the new location.
            System.IO.FileInfo[] files = dir.GetFiles();
            foreach (System.IO.FileInfo file in files)
            {
                string temppath = System.IO.Path.Combine(destDirName, file.Name);
                if (exclusion != null)
                {
                    string extention = System.IO.Path.GetExtension(file.FullName);
                    bool exclure = false;
                    foreach (string s in exclusion)
                    {
                        // The exclusion entries are compared, ignoring case, with GetExtension's
                        // result, which includes the dot. So ".log" skips "a.LOG", but "log"
                        // matches nothing.
                        if (s.ToLower() == extention.ToLower()) { exclure = true;}
                    }
                    // Excluded files are only skipped; the recursive call passes the same list
                    // down so it applies at every level.
                    if (!exclure) file.CopyTo(temppath, overwrite);
                }
                else file.CopyTo(temppath, overwrite);          
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (System.IO.DirectoryInfo subdir in dirs)
                {
                    string temppath = System.IO.Path.Combine(destDirName, subdir.Name);
                    // Each subdirectory is copied with the same overwrite and exclusion settings
                    // into a folder of the same name under the destination.
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs, overwrite, exclusion);
                }
            }
        }
    }
    /// <summary>
    /// Declares the ANSI (A) kernel32 profile functions, so each char in the byte buffer is one
    /// byte and nSize can equal the buffer length.
    /// </summary>
    public class WIN32Wrapper
    {
        // http://www.pinvoke.net/default.aspx/kernel32.getprivateprofilesectionnames
        // http://www.pinvoke.net/default.aspx/kernel32.getprivateprofilesection
        #region DllImports

        /// <summary>
        /// Retrieves a buffer that contains all section names in the named file.
        /// </summary>
        /// <param name="lpReturnedString">a buffer that receives the section names associated with the named file</param>
        /// <param name="nSize">the size of the buffer pointed to by the lpReturnedString parameter, in characters. The maximum profile section size allowed is 32,767 characters</param>
        /// <param name="lpFileName">the name of the initialization file. If this parameter is Nothing, the function uses the Win.ini file. If this parameter does not contain a full path to the file, the system searches for the file in the Windows directory</param>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileSectionNamesA")]
        public static extern Int32 GetPrivateProfileSectionNames(
               [MarshalAs(UnmanagedType.LPArray)]
                byte[] lpReturnedString,
               Int32 nSize,
               String lpFileName);

        /// <summary>
        /// Fills the byte buffer with the key=value lines of the section named lpAppName, each
        /// ending with a null byte.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileSectionA")]
        public static extern Int32 GetPrivateProfileSection(
               String lpAppName,
               [MarshalAs(UnmanagedType.LPArray)]
                byte[] lpReturnedString,
               Int32 nSize,
               String lpFileName);
        #endregion
    }
}
