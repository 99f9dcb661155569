// Stand-in du fournisseur DPAPI des fichiers de configuration (DataProtectionConfigurationProvider de Windows), que Mono n'a pas.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Stubs
{
    /// <summary>
    /// Chiffre la section comme le fait le fournisseur DPAPI de Windows : le XML de la section, en UTF-16,
    /// passe par ProtectedData (portée machine sauf useMachineProtection="false", entropie keyEntropy)
    /// et s'écrit en base 64 dans EncryptedData/CipherData/CipherValue.
    /// </summary>
    public sealed class DpapiProtectedConfigurationProvider : ProtectedConfigurationProvider
    {
        private DataProtectionScope portee = DataProtectionScope.LocalMachine;
        private byte[] entropie;

        public override void Initialize(string name, NameValueCollection config)
        {
            if (config["useMachineProtection"] == "false")
                portee = DataProtectionScope.CurrentUser;
            if (config["keyEntropy"] != null)
                entropie = Encoding.Unicode.GetBytes(config["keyEntropy"]);
            base.Initialize(name, config);
        }

        public override XmlNode Encrypt(XmlNode node)
        {
            byte[] chiffre = ProtectedData.Protect(Encoding.Unicode.GetBytes(node.OuterXml), entropie, portee);
            return Charger("<EncryptedData><CipherData><CipherValue>" + Convert.ToBase64String(chiffre) + "</CipherValue></CipherData></EncryptedData>");
        }

        public override XmlNode Decrypt(XmlNode encryptedNode)
        {
            // Mono passe le document dont EncryptedData est la racine, le .NET Framework l'élément lui-même.
            XmlNode donnees = (encryptedNode as XmlDocument)?.DocumentElement ?? encryptedNode;
            byte[] chiffre = Convert.FromBase64String(donnees["CipherData"]["CipherValue"].InnerText);
            return Charger(Encoding.Unicode.GetString(ProtectedData.Unprotect(chiffre, entropie, portee)));
        }

        private static XmlNode Charger(string xml)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }
    }
}
