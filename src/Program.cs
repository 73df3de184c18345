/*
 * Command-line entry point that prints a usage line when given no arguments, prints a version
 * string for "version", or otherwise reads six lines from the named parameter file and passes five
 * of them to FirmaDocumento.FirmarDocumento. The sixth line names an error file. That file is
 * deleted before the call and rewritten only if the call throws, so its presence after a run marks
 * failure.
 */
using System;



namespace firmarFEL
{
    class Program
    {
        static void Main(string[] args)
        {


            string VERSION = "2019-01-30";//yyyy-MM-dd

            if (args.Length == 0)
            {
                System.Console.WriteLine("Uso: firmarFEL version | params.txt");
            }
            else if (args[0] == "version")
            {
                System.Console.WriteLine(VERSION);
            }
            else
            {

                System.IO.StreamReader file =
            new System.IO.StreamReader(args[0]);

                string documento = "";
                string certificado = "";
                string clave = "";
                string id = "";
                string destino = "";
                string archivoError = "";
                // error donde se escibe error si lo hay, se sobreescribe
                string error = "";
                try
                {
                    // Lines are read by position in this fixed order, and ReadLine returns null
                    // past the end of the file.
                    certificado = file.ReadLine();
                    clave = file.ReadLine();
                    documento = file.ReadLine();
                    id = file.ReadLine();
                    destino = file.ReadLine();
                    archivoError = file.ReadLine();
                }
                finally
                {
                    // The finally block closes the reader even if a read throws.
                    file.Close();


                }
                // File.Delete does nothing when the file does not exist, so this clears an old
                // report without needing an existence check.
                System.IO.File.Delete(archivoError);
                try
                {
                    System.Console.WriteLine("Firmando..." );
                    Firma.FirmaDocumento.FirmarDocumento(certificado, clave, documento, id, destino);

                }
                catch (Exception e)
                {
                    // Only the exception message is kept, and the process still returns normally.
                    error = "Error en la firma del documento, error reportado: "+ e.Message;


                }
                // error stays empty unless signing threw, so an empty error means success.
                if (error != "")
                {
                    System.IO.File.WriteAllText(archivoError, error);

                }




            }
        }
    }
}
