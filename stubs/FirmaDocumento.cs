// Stand-in for the Firma library: signs with plain XML-DSig, without XAdES properties.
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Firma
{
    public static class FirmaDocumento
    {
        public static void FirmarDocumento(string certificado, string clave, string documento, string id, string destino)
        {
            var cert = X509CertificateLoader.LoadPkcs12FromFile(certificado, clave);
            var xml = new XmlDocument { PreserveWhitespace = true };
            xml.Load(documento);
            var firma = new SignedXml(xml) { SigningKey = cert.GetRSAPrivateKey() };
            firma.AddReference(new Reference("#" + id));
            firma.KeyInfo.AddClause(new KeyInfoX509Data(cert));
            firma.ComputeSignature();
            xml.DocumentElement.AppendChild(xml.ImportNode(firma.GetXml(), true));
            xml.Save(Path.Combine(destino, Path.GetFileName(documento)));
        }
    }
}
