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

                string N1 = "";
                string N2 = "";
                string N3 = "";
                string N4 = "";
                string N5 = "";
                string N6 = "";
                // N7 donde se escibe error si lo hay, se sobreescribe
                string N7 = "";
                try
                {
                    // The parameter file is read in the order N2, N3, N1, N4, N5, N6; N6 is the
                    // path of the error file.
                    N2 = file.ReadLine();
                    N3 = file.ReadLine();
                    N1 = file.ReadLine();
                    N4 = file.ReadLine();
                    N5 = file.ReadLine();
                    N6 = file.ReadLine();
                }
                finally
                {
                    file.Close();


                }
                // The old error file is deleted first, so after this run the file exists only if
                // this signing failed.
                System.IO.File.Delete(N6);
                try
                {
                    System.Console.WriteLine("Firmando..." );
                    Firma.FirmaDocumento.FirmarDocumento(N2, N3, N1, N4, N5);

                }
                catch (Exception e)
                {
                    N7 = "Error en la firma del documento, error reportado: "+ e.Message;


                }
                // N7 stays empty unless signing threw, so an empty N7 means success.
                if (N7 != "")
                {
                    System.IO.File.WriteAllText(N6, N7);

                }




            }
        }
    }
}
