/*
 * Runs the console program in-process through its entry point and checks its standard output or
 * the error file it writes. The signing test gives the program a parameter file, first with a
 * wrong password and then with the right one. It then checks the signature in the output with
 * SignedXml, and checks that the signature fails once the signed content is changed.
 */
using System;
using System.IO;
using System.Security.Cryptography.Xml;
using System.Xml;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// Calls the entry point of the assembly that holds FirmaDocumento, passing the whole args
    /// array as its single argument.
    /// </summary>
    static void Run(params string[] args) =>
        typeof(Firma.FirmaDocumento).Assembly.EntryPoint.Invoke(null, new object[] { args });

    [Fact]
    public void PrintsVersionOrUsage()
    {
        var salida = new StringWriter();
        Console.SetOut(salida);
        Run("version");
        Assert.Equal("2019-01-30", salida.ToString().Trim());
        // The same writer still holds the first run's output, so this check covers the text of
        // both runs.
        Run();
        Assert.Contains("Uso:", salida.ToString());
    }

    [Fact]
    public void SignsDocumentOrWritesError()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        var xml = Path.Combine(dir, "factura.xml");
        File.WriteAllText(xml, "<DTE><DatosEmision ID=\"DatosEmision\">100</DatosEmision></DTE>");
        var error = Path.Combine(dir, "error.txt");
        var parametros = Path.Combine(dir, "params.txt");
        void Firmar(string clave)
        {
            // The parameter lines are, in order: certificate file, password, document, reference
            // ID, output folder and error file path.
            File.WriteAllLines(parametros, new[] { Path.Combine(AppContext.BaseDirectory, "prueba.p12"), clave, xml, "DatosEmision", Directory.CreateDirectory(dir + "/firmado").FullName, error });
            Run(parametros);
        }

        Firmar("mala");
        Assert.StartsWith("Error en la firma del documento", File.ReadAllText(error));
        Firmar("prueba");
        // The successful run must leave no error file, not even the one the failing run wrote.
        Assert.False(File.Exists(error));
        var firmado = new XmlDocument { PreserveWhitespace = true };
        firmado.Load(dir + "/firmado/factura.xml");
        var firma = new SignedXml(firmado);
        // With no key passed, CheckSignature below verifies with the key from the certificate
        // embedded in KeyInfo.
        firma.LoadXml((XmlElement)firmado.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
        Assert.True(firma.CheckSignature());
        // FirstChild is the DatosEmision element that the signature references, so changing its
        // text changes its digest.
        firmado.DocumentElement.FirstChild.InnerText = "999";
        Assert.False(firma.CheckSignature());
    }
}
