using System;
using System.Windows.Forms;

namespace TransferKScale
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada: sin argumentos abre la ventana, con argumentos los ejecuta una vez
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0) Application.Run(new Transfer());
            else Application.Run(new Transfer(args));
        }
    }
}
