/*
 * Sends, deletes or fetches seven fixed folders of files between this PC and scales through a
 * KScale object, driven either by command-line arguments or by buttons on the form. On load it
 * opens an appended log, builds the folder table DirVectorCheck and creates missing local folders.
 * It then either parses StartP and runs one action, or fills the folder list and, depending on
 * whether KScale reports any scales, the scale combo box or the four IP boxes. When no scale
 * database is available, every action overwrites the address of scale slot 0 with a typed or given
 * IP and targets that slot. On closing, the log is closed and, without a database, the last IP is
 * saved to ipServidora.txt for the next start.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using TransferKScale.Recursos_Localizables;  //Recursos

namespace TransferKScale
{
    /// <summary>
    /// Click handlers for transfer, erase and get write their failures to sw, which is opened first
    /// in Form1_Load and closed only in Form1_FormClosing.
    /// </summary>
    public class Transfer : Form
    {
        /// <summary>
        /// Nombre del fichero de registros
        /// </summary>
        private const string fic = "log.txt";
        /// <summary>
        /// Nombre del fichero de IPs del servidor
        /// </summary>
        private const string ipfile = "ipServidora.txt";
        /// <summary>
        /// Número de directorios en el vector de check box
        /// </summary>
        public const int NumDirectories = 7;
        /// <summary>
        /// Número máximo de balanzas
        /// </summary>
        public const int MaxBal = 10;

        /// <summary>
        /// Opened in append mode with the system default encoding on a relative path, so the log
        /// lands in the current working directory.
        /// </summary>
        private StreamWriter sw;        
        /// <summary>
        /// Created, written and closed only inside Form1_FormClosing.
        /// </summary>
        private StreamWriter ipFileServidora;
        /// <summary>
        /// Null until Form1_Load creates it; its Bal[0] entry is overwritten with the typed IP
        /// whenever FlagDBScales is false.
        /// </summary>
        private KScale TouchKScale;
        /// <summary>
        /// Seven rows of {flag, name, path}; the flag is the string "TRUE" or "FALSE", not a bool.
        /// The name at index 1 is at once the local folder created by CheckDirectories, the label
        /// in CheckLBFolders and the word matched after -dir. Row i matches list item i+1, because
        /// item 0 is the "all" entry.
        /// </summary>
        private String[][] DirVectorCheck;
        /// <summary>
        /// Set only by the parameterized constructor and null otherwise, which is why
        /// ReadStartUpParam runs only when FlagStartUp is true.
        /// </summary>
        private String[] StartP;      

        /// <summary>
        /// Parámetros de inicio
        /// </summary>
        public struct StartUpParam
        {
            public string W2Do;         // Que tiene que hacer la aplicación
            public bool OverW;          // Sobrescribir si/no
            /// <summary>
            /// Receives any argument that contains a backslash, with every backslash removed; for
            /// example "\\Server" becomes "Server". It stays null if no such argument is given.
            /// </summary>
            public string ipDest;       // IP destino
            public bool Hide;           // Esconder la ventana
        }

        /// <summary>
        /// Lee los parámetros de inicio
        /// </summary>
        /// <param name="StartUpP">Cadena de parámetros</param>
        /// <returns>Parámetros de inicio leídos</returns>
        private StartUpParam ReadStartUpParam(String[] StartUpP)
        {
            // Only a dash argument resets sDir, so plain words after -dir keep selecting folders
            // until the next dash; "-dir Images Labels" selects both.
            bool sDir = false;      // Tiene *.*
            // Set by -do or -dir; "-o" and "-h" do not set it, so with only those options every
            // folder is still copied.
            bool sP = false;        // Comprobar si hay parámetros
            StartUpParam QParam;    // Param devuelve

            // Defaults hold when no argument changes them: the Transfer action, no overwrite, and
            // a visible window.
            QParam = new StartUpParam();
            QParam.OverW = false;               // No sobrescribir
            QParam.W2Do = "Transfer";           // Transferir ficheros a la balanza
            QParam.Hide = false;                // Aplicacion visible por defecto

            // Arguments are tested in order: backslash first, so a destination containing a dash
            // is still a destination; then dash options; then folder names while sDir is set; else
            // the action word.
            foreach (String Param in StartUpP)
            {
                if (Param.Contains("\\"))
                {
                    QParam.ipDest = Param.Replace("\\", "");
                }
                else if (Param.Contains("-"))
                {
                    // Matching is exact, so "-O" or "-dir=Images" fall into default, which only
                    // ends folder selection.
                    switch (Param)
                    {
                        case "-do": // Ip del destino
                            sDir = false;
                            sP = true;
                            break;
                        case "-dir": // Elegir direccion en concreto
                            sDir = true;
                            sP = true;
                            break;
                        case "-o" : // Sobrescribir
                            sDir = false;
                            QParam.OverW = true;
                            break;
                        case "-h" : // Ocultar
                            sDir = false;
                            QParam.Hide = true;
                            break;
                        default:
                            sDir = false;
                            break;
                    }
                }
                else if (sDir == true)
                {
                    // This is a case-sensitive comparison against the display name. Unknown names
                    // are silently ignored, and a match sets the flag in place in the shared row.
                    foreach (String[] ss in DirVectorCheck)
                    {
                        if (Param == ss[1])
                            ss[0] = "TRUE";
                    }
                }
                else
                {
                    // An unrecognized word resets the action to Transfer, so the last action word
                    // wins; "Delete Images" without -dir ends up as Transfer.
                    switch (Param)
                    {
                        case "Transfer":
                            {
                                QParam.W2Do = "Transfer";
                                break;
                            }
                        case "Delete":
                            {
                                QParam.W2Do = "Delete";
                                break;
                            }
                        case "Getfiles":
                            {
                                QParam.W2Do = "Getfiles";
                                break;
                            }
                        default:
                            {
                                QParam.W2Do = "Transfer";
                                break;
                            }
                    }
                }
            }
            // Because sP is set, "-dir" with no names, or "-do" without "-dir", leaves every flag
            // "FALSE".
            if (sP == false)            // Hay que transferir todo si no hay parámetros adicional
            {
                foreach (String[] ss in DirVectorCheck)
                {
                    ss[0] = "TRUE"; 
                }
            }
            return (QParam);
        }

        /// <summary>
        /// Ejecutar los perámetros
        /// </summary>
        /// <param name="ExecParam">Parámetros tipo StartUpParam</param>
        public void ExecParameters(StartUpParam ExecParam)
        {
            // Any failure from the chosen operation is rethrown with the message "No Scale on
            // DataBase", which Form1_Load matches to show the database error; the original becomes
            // the InnerException. A W2Do outside the three values does nothing.
            try      // Ejecutar los parámetros
            {
                switch (ExecParam.W2Do)
                {
                    case "Transfer":
                        ExecPTransfer(ExecParam);
                        break;
                    case "Delete":
                        ExecPDelete(ExecParam);
                        break;
                    case "Getfiles":
                        ExecPGetfiles(ExecParam);
                        break;
                }
            }
            catch (Exception eMyErr)
            {
                throw new InvalidOperationException(
                        "No Scale on DataBase", eMyErr);
            }
        }

        /// <summary>
        /// Ejecutar los parámetros de la transferencia
        /// </summary>
        /// <param name="ExecParam">Parámetros</param>
        private void ExecPTransfer(StartUpParam ExecParam)
        {
            try
            {
                // "All" means every scale and "Server" means database entry 0. Any other value,
                // including null when no backslash argument was given, is treated as the address.
                switch (ExecParam.ipDest)
                {
                    case "All":     // Ejecución para todas las balanzas de la red
                        // FlagDBScales is false only when KScale reported zero scales at load, so
                        // "All" and "Server" need a database.
                        if (FlagDBScales) TouchKScale.TransferFilesNet(ExecParam.OverW);
                        else throw new InvalidOperationException(
                                        "No Scale on DataBase");
                        break;
                    case "Server":
                        if (FlagDBScales) TouchKScale.TransferFiles(0, ExecParam.OverW);
                        else throw new InvalidOperationException(
                                        "No Scale on DataBase");
                        break;
                    default:
                        // Slot 0 is reused: its address is replaced and nBal set to 1, so
                        // TransferFiles(0, …) targets the given address. IpServidora is also
                        // written to ipServidora.txt at close when FlagDBScales is false.
                        IpServidora = ExecParam.ipDest;
                        TouchKScale.Bal[0].ipConvert = IpServidora;
                        TouchKScale.Bal[0].nBal = 1;
                        TouchKScale.TransferFiles(0, ExecParam.OverW);
                        break;
                }
            }
            catch (Exception eMyPar)
            {
                // Only the message survives here; ExecParameters then wraps it again under its
                // fixed message.
                throw new InvalidOperationException(eMyPar.Message);
            }
        }   

        /// <summary>
        /// Ejecutar los parámetros del borrado
        /// </summary>
        /// <param name="ExecParam">Parámetros</param>
        private void ExecPDelete(StartUpParam ExecParam)
        {
            try
            {
                switch (ExecParam.ipDest)
                {
                    // Same destination rules as ExecPTransfer, but deletion has no overwrite
                    // option.
                    case "All":     // Borrar en todas las balanzas de la red
                        if (FlagDBScales) TouchKScale.DeleteFilesNet();
                        else throw new InvalidOperationException(
                                        "No Scale on DataBase");
                        break;
                    case "Server":
                        if (FlagDBScales) TouchKScale.DeleteFiles(0);
                        else throw new InvalidOperationException(
                                        "No Scale on DataBase");
                        break;
                    default:
                        // Same reuse of slot 0 as in ExecPTransfer, so the delete reaches the
                        // given address.
                        IpServidora = ExecParam.ipDest;
                        TouchKScale.Bal[0].ipConvert = IpServidora;
                        TouchKScale.Bal[0].nBal = 1;
                        TouchKScale.DeleteFiles(0);
                        break;
                }
            }
            catch (Exception eMyPar)
            {
                throw new InvalidOperationException(eMyPar.Message);
            }
        }

        /// <summary>
        /// Ejecutar los parámetros de la recepción de ficheros
        /// </summary>
        /// <param name="ExecParam">Parámetros</param>
        private void ExecPGetfiles(StartUpParam ExecParam)
        {
            try
            {
                switch (ExecParam.ipDest)
                {
                    // Both labels share this branch, so receiving always reads from index 0 and
                    // never from each scale.
                    case "All":     // Como en BtGetFiles_Click, se copia desde la servidora
                    case "Server":
                        if (FlagDBScales) TouchKScale.ReceiveFiles(0, ExecParam.OverW);
                        else throw new InvalidOperationException(
                                        "No Scale on DataBase");
                        break;
                    default:
                        IpServidora = ExecParam.ipDest;
                        TouchKScale.Bal[0].ipConvert = IpServidora;
                        TouchKScale.Bal[0].nBal = 1;
                        TouchKScale.ReceiveFiles(0, ExecParam.OverW);
                        break;
                }
            }
            catch (Exception eMyPar)
            {
                throw new InvalidOperationException(eMyPar.Message);
            }
        }

        /// <summary>
        /// Holds the address used without a database: read from ipServidora.txt at load, replaced
        /// by FormIpServ or a command-line address, and saved at close.
        /// </summary>
        public String IpServidora = String.Empty;       // IP del PC servidora
        /// <summary>
        /// Starts true and is cleared in Form1_Load when KScale has zero scales. It chooses between
        /// the combo box and the IP boxes, and decides whether ipServidora.txt is rewritten on
        /// close.
        /// </summary>
        public bool FlagDBScales = true;                // Flag de db de balanzas
        /// <summary>
        /// Set only by the parameterized constructor; Form1_Load branches on it.
        /// </summary>
        public bool FlagStartUp = false;                // Flag de arranque desde comand line
               

        /// <summary>
        /// The button-mode form loses its title and control box at construction; the command-line
        /// form does this later, and only when it is not hidden.
        /// </summary>
        public Transfer()   // Constructor
        {
            InitializeComponent();
            //  Removes form's title and border
            this.Text = string.Empty;
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        /// <summary>
        /// Arguments are only stored here, because parsing them needs DirVectorCheck, which
        /// Form1_Load builds.
        /// </summary>
        public Transfer(String[] StartParameters)   // Constructor parametrizable
        {
            InitializeComponent();
            FlagStartUp = true;
            StartP = StartParameters;
        }

        /// <summary>
        /// Evento del form
        /// </summary>
        /// <param name="sender">No hace nada</param>
        /// <param name="e">No hace nada</param>
        private void Form1_Load(object sender, EventArgs e)
        {
            StartUpParam CommandLineParam;

            // Order matters: the log must exist before anything writes to it, and DirVectorCheck
            // must exist before CheckDirectories, ReadStartUpParam and the KScale constructor use
            // it.
            try
            {
                // Mensaje de estado inicial
                sw = new StreamWriter(fic, true, Encoding.Default);
                // The timestamped start line separates runs in the appended log.
                sw.WriteLine("\r\n" + DateTime.Now.ToString()
                    + " " + StringResources.Log_InitApplication + "\r\n");

                //Inicialización del vector de directorios a transferir
                DirVectorCheck = new String[NumDirectories][];
                // Every flag starts "FALSE"; the command line or the checked list turns folders
                // on.
                InitDirectoryVector("FALSE");   // Inicializa el vector
                CheckDirectories();             // Comprueba directorios

                // Traduce la app
                AplicarIdioma();
                // Shows the executing assembly's four-part version, prefixed with "V: ".
                LbAssemblyVersion.Text = "V: " +
                    Assembly.GetExecutingAssembly().GetName().Version.ToString();

                // Command-line mode runs one action during Load instead of waiting for button
                // clicks.
                if (FlagStartUp == true)                // Se invoca desde Parámetros
                {
                    CommandLineParam = ReadStartUpParam(StartP);
                    if (CommandLineParam.Hide == true) this.Hide();
                    else
                    {
                        // textBox2 is the large multiline box passed to KScale in this mode, while
                        // button mode passes textBox1.
                        textBox2.Visible = true;
                        // Removes form's title and border
                        this.Text = string.Empty;
                        ControlBox = false;
                        FormBorderStyle = FormBorderStyle.FixedDialog;
                    }

                    // KScale receives the log writer, the limit of 10 scales, the shared folder
                    // table and the output box.
                    TouchKScale = new KScale(sw, MaxBal, DirVectorCheck, textBox2);

                    // With zero scales, "All" and "Server" throw, but an explicit address still
                    // works through slot 0.
                    if (TouchKScale.NumBal == 0) FlagDBScales = false;
                    
                    // A failure here lands in the catch below, which shows a message box and
                    // closes the form.
                    ExecParameters(CommandLineParam);
                    
                    // A visible command-line run stays open after the action until the user closes
                    // it.
                    if (CommandLineParam.Hide == true)
                        Close();
                }
                else    // Inicializaciones estándar
                {
                    // Button mode: KScale writes its output to textBox1.
                    TouchKScale = new KScale(sw, MaxBal, DirVectorCheck, textBox1);
                    // Folder names follow the designer's "all" item, so list index i+1 maps to
                    // DirVectorCheck[i].
                    PopulateChBListFolders();

                    if (TouchKScale.NumBal == 0)
                    {
                        FlagDBScales = false;
                        // Restores the previous address into the four boxes; an empty or missing
                        // file leaves them blank.
                        IpServidora = GetIpFromFile(ipfile);
                        if (IpServidora != String.Empty) WriteIpTB(IpServidora);
                    }
                    else
                    {
                        // Scales follow the two fixed entries, so combo index i+2 maps to Bal[i];
                        // the button handlers subtract 2.
                        PopulateCBScales();
                    }
                    Elements2Show(FlagDBScales);
                }
            }
            catch (Exception eMyErr)
            {
                // Errors are told apart by exact message text, so changing a thrown message
                // silently changes which box appears; other messages close with no box.
                if (eMyErr.Message == "No Unit2Map")
                {
                    MessageBox.Show(
                        StringResources.Ms_ErrLocalDrive + "\r\n" +
                        StringResources.Ms_AppToClose, StringResources.Ms_ErrLocalDrive_Title);
                }
                else if (eMyErr.Message == "No Scale on DataBase")
                {
                    MessageBox.Show(
                        StringResources.Ms_ErrReadDB + "\r\n" +
                        StringResources.Ms_AppToClose, StringResources.Ms_ErrReadDB_Title);
                }
                // Any failure during load closes the form.
                Close();
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The end line pairs with the start line written in Form1_Load.
            sw.WriteLine("\r\n" + DateTime.Now.ToString()
                + " " + StringResources.Log_EndApplication + "\r\n");
            sw.Close();

            if (FlagDBScales == false)
            {
                // Overwrites the file (append false) with IpServidora, which may be empty if
                // FormIpServ last rejected the input.
                ipFileServidora = new StreamWriter(ipfile, false, Encoding.Default);
                ipFileServidora.WriteLine(IpServidora);
                ipFileServidora.Close();
            }
        }

        /// <summary>
        /// Aplicar el idioma
        /// </summary>
        private void AplicarIdioma()
        {
            BtTransferFiles.Text = StringResources.Bt_Transfer;
            BtGetFiles.Text = StringResources.Bt_GetFiles;
            chBxOverWrite.Text = StringResources.Lb_ChxBoxOverwrite;
            LbDestinoEnvio.Text = StringResources.Lb_SendDestin;
            // Items[0] of CheckLBFolders and Items[0] and [1] of CbScales come from the designer,
            // so they exist before anything is appended.
            CheckLBFolders.Items[0] = StringResources.Lb_ChxListAllFolders;
            CbScales.Items[0] = StringResources.CB_ScaleDestServer;
            CbScales.Items[1] = StringResources.CB_ScaleDestAll;
        }

        /// <summary>
        /// Activar/Desactivar los elementos de la pantalla
        /// </summary>
        /// <param name="flElement2Show">False: Esconder, True: Mostrar</param>
        private void Elements2Show(Boolean flElement2Show)
        {
            //Mostrar todos
            textBox1.Visible = true;
            chBxOverWrite.Visible = true;
            CheckLBFolders.Visible = true;
            BtTransferFiles.Visible = true;
            BtGetFiles.Visible = true;
            BtEraseFiles.Visible = true;
            BtClose.Visible = true;
            //Esconder o mostrar los adicionados
            CbScales.Visible = flElement2Show;
            // True shows the combo box and its label and hides the four IP boxes; false does the
            // reverse, so only one way to pick a target is visible.
            LbDestinoEnvio.Visible = flElement2Show;
            TBip1.Visible = !flElement2Show;
            TBip2.Visible = !flElement2Show;
            TBip3.Visible = !flElement2Show;
            TBip4.Visible = !flElement2Show;
            LbIpServidora.Visible = !flElement2Show;
        }

        /// <summary>
        /// Poblar el combobox de balanzas
        /// </summary>
        private void PopulateCBScales()
        {
            // Each entry reads "<Lb_Scale> <nBal>: <ipConvert>"; for example, Bal[0] with nBal 3
            // appears at combo index 2 as scale 3.
            for (int i = 0; i < TouchKScale.NumBal; i++)
            {
                String auxCBScales = StringResources.Lb_Scale + " "
                    + TouchKScale.Bal[i].nBal + ": " + TouchKScale.Bal[i].ipConvert;
                CbScales.Items.Add(auxCBScales);
            }
        }

        /// <summary>
        /// Colocar checkbox de carpetas
        /// </summary>
        private void PopulateChBListFolders()
        {
            // Adds the display name at index 1 of each row, in table order.
            foreach (String[] Vector in DirVectorCheck)
            {
                CheckLBFolders.Items.Add(Vector[1]);
            }
        }

        /// <summary>
        /// Inicializar los vectores de directorio
        /// </summary>
        /// <param name="Copiar">True: Copiar, False: No copiar</param>
        private void InitDirectoryVector(String Copiar)
        {
            // The names in column 1 are also the local directories checked by CheckDirectories,
            // and the relative paths in column 2 go to KScale with the table.
            DirVectorCheck[0] = new String[] { Copiar, "Images", "resources\\icons\\item" };
            DirVectorCheck[1] = new String[] { Copiar, "Publicity", "resources\\publi" };
            DirVectorCheck[2] = new String[] { Copiar, "Tickets", "printer\\ticket" };
            DirVectorCheck[3] = new String[] { Copiar, "Labels", "printer\\label" };
            DirVectorCheck[4] = new String[] { Copiar, "Logos", "printer\\images" };
            DirVectorCheck[5] = new String[] { Copiar, "Keyboard", "keyboard1" };
            DirVectorCheck[6] = new String[] { Copiar, "Vendors", "resources\\icons\\vendor" };
        }

        /// <summary>
        /// Comprobar si existen los directorios y crearlos
        /// </summary> 
        private void CheckDirectories()
        {
            // Creates each named folder relative to the working directory. A null name would end
            // the loop by forcing i past NumDirectories, but all seven names are set by
            // InitDirectoryVector.
            for (int i = 0; i < NumDirectories; i++)
            {
                if (DirVectorCheck[i][1] != null)
                {
                    if (!Directory.Exists(DirVectorCheck[i][1]))
                    {
                        Directory.CreateDirectory(DirVectorCheck[i][1]);
                    }
                }
                else i = 100;
            }
        }

        /// <summary>
        /// Completar la ip en la interfaz
        /// </summary>
        /// <param name="ip">Cadena con la ip</param>
        private void WriteIpTB(String ip)
        {
            try
            {
                // Needs at least four dot-separated parts; fewer throw IndexOutOfRangeException
                // before any box is set, and extra parts are ignored. Trimming strips the line
                // break that WriteLine leaves after the last part in the file.
                String[] TBips = ip.Split('.');
                for (int i = 0; i < 4; i++)
                {
                    TBips[i] = TBips[i].Trim();
                }
                // Filling a box with a three-character part also fires TBip_TextChanged, which
                // queues a Tab keystroke.
                TBip1.Text = TBips[0];
                TBip2.Text = TBips[1];
                TBip3.Text = TBips[2];
                TBip4.Text = TBips[3];
            }
            catch
            {
                // Reports only to the console, so the boxes simply stay blank.
                Console.WriteLine("No se pudo recuperar la ip almacenada en el fichero");
            }
        }

        /// <summary>
        /// Formar la IP del PC servidora
        /// </summary>
        /// <returns>Cadena con la ip. Vacía si incorrecta</returns>
        private String FormIpServ()
        {
            String ipFormada = String.Empty;
            String[] textIP4 = new String[4];
            try
            {
                textIP4[0] = TBip1.Text;
                textIP4[1] = TBip2.Text;
                textIP4[2] = TBip3.Text;
                textIP4[3] = TBip4.Text;

                for (int i = 0; i < 4; i++)     // Forma la ip
                {
                    // Convert.ToInt16 throws on an empty or non-numeric box, and a value of 256 or
                    // more throws explicitly; both reach the catch below.
                    if (Convert.ToInt16(textIP4[i]) < 256)
                    {
                        ipFormada += textIP4[i] + '.';
                    }
                    else throw new InvalidOperationException();     // Ip incorrecta
                }
                ipFormada = ipFormada.Remove(ipFormada.Length - 1);
                return ipFormada;
            }
            catch (Exception)
            {
                Console.WriteLine("Ip incorrecta");
                MessageBox.Show(StringResources.Ms_ErrIncorrectIp);
                // The empty string is the failure signal, and every caller skips the action when
                // it gets one.
                return String.Empty;
            }
        }

        /// <summary>
        /// Leer la ip desde un fichero
        /// </summary>
        /// <param name="ipfile">Nombre del fichero</param>
        /// <returns>Ip tipo string</returns>
        private String GetIpFromFile(String ipfile)
        {
            // A missing file or a read error gives an empty string. Content is returned raw,
            // including any trailing line break, which WriteIpTB trims.
            String ipRead = String.Empty;

            try
            {
                if (File.Exists(ipfile))
                {
                    ipRead = File.ReadAllText(ipfile);
                }
                return (ipRead);
            }
            catch (Exception) { return String.Empty; }
        }

        /// <summary>
        /// Evento de las cajas de texto
        /// </summary>
        /// <param name="sender">No se usa </param>
        /// <param name="e">No se usa</param>
        private void TBip_TextChanged(object sender, EventArgs e)
        {
            // The same handler serves all four IP boxes, so the box is taken from sender.
            TextBox TBipSender = (TextBox)sender;
            String auxstr = TBipSender.Text;

            if (auxstr.Length > 0)
            {
                // Typing "." removes it and tabs to the next box. Setting Text fires this handler
                // again, but the shortened text ends without a dot and is shorter than 3, so no
                // second Tab is sent.
                if (auxstr[auxstr.Length - 1] == '.') // Por si introducen un .
                {
                    TBipSender.Text = auxstr.Remove(auxstr.Length - 1);
                    SendKeys.Send("{TAB}");
                }
                else
                {
                    // Reaching 3 characters, the MaxLength of each box, also moves focus on with a
                    // Tab.
                    if (auxstr.Length == 3)
                    {
                        SendKeys.Send("{TAB}");
                    }
                }
            }
        }

        /// <summary>
        /// Evento de botón de transferencia/modificación de ficheros
        /// </summary>
        /// <param name="sender">No se usa</param>
        /// <param name="e">No se usa</param>
        private void BtTransferFiles_Click(object sender, EventArgs e)
        {
            try
            {
                // Buttons stay disabled for the whole action, and the finally block re-enables
                // them even after a failure.
                EnableButtons(false);

                if (FlagDBScales == true)
                {
                    // SelectedItem is null when no destination is chosen, so the click then only
                    // logs a NullReferenceException.
                    String sScale = CbScales.SelectedItem.ToString();

                    switch (CbScales.SelectedIndex)
                    {
                        case 0:         // Transferir al servidor
                            TouchKScale.TransferFiles(0, chBxOverWrite.Checked);
                            break;
                        case 1:         // Transferir a todos
                            TouchKScale.TransferFilesNet(chBxOverWrite.Checked);
                            break;
                        default:            // Transferir a la balanza elegida en el combo box
                            // For example, combo index 4 maps to Bal[2], the third scale from the
                            // database.
                            TouchKScale.TransferFiles(CbScales.SelectedIndex - 2, chBxOverWrite.Checked);
                            break;
                    }
                }
                else
                {
                    // Without a database the typed IP is used; an invalid IP shows a message in
                    // FormIpServ and nothing is sent.
                    IpServidora = FormIpServ();
                    if (IpServidora != String.Empty)
                    {
                        TouchKScale.Bal[0].ipConvert = IpServidora;
                        TouchKScale.Bal[0].nBal = 1;
                        TouchKScale.TransferFiles(0, chBxOverWrite.Checked);
                    }
                }
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost cause rather than any wrapper.
                sw.WriteLine(DateTime.Now.ToString()
                    + " " + StringResources.Log_ErrParamTransfer + ": " + ex.GetBaseException().Message);

                sw.WriteLine(StringResources.Log_StopTransfer);
            }
            finally
            {
                EnableButtons(true);
            }
        }

        /// <summary>
        /// Evento del botón de borrado de ficheros
        /// </summary>
        /// <param name="sender">No hace nada</param>
        /// <param name="e">No hace nada</param>
        private void BtEraseFiles_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult Result1;

                // Two OK answers are needed, and Cancel at either step leaves everything
                // untouched.
                Result1 = MessageBox.Show(
                    StringResources.Ms_ConfirmErase, 
                    StringResources.Ms_ConfirmTitle,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                
                if (Result1 == System.Windows.Forms.DialogResult.OK)        // Primera confirmación
                {
                    Result1 = MessageBox.Show(
                        StringResources.Ms_Confirm2ndConf,
                        StringResources.Ms_ConfirmTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                    
                    if (Result1 == System.Windows.Forms.DialogResult.OK)
                    {
                        // Buttons are disabled only after both confirmations, but the finally
                        // block re-enables them on every path.
                        EnableButtons(false);
                        if (FlagDBScales == true)
                        {
                            String sScale = CbScales.SelectedItem.ToString();

                            switch (CbScales.SelectedIndex)
                            {
                                case 0:         // Borrar ficheros en el servidor
                                    TouchKScale.DeleteFiles(0);
                                    break;
                                case 1:         // Borrar ficheros en todas las balanzas
                                    TouchKScale.DeleteFilesNet();
                                    break;
                                default:            // Borrar ficheros en la balanza elegida en el combobox
                                    // Same index mapping as the transfer handler: combo index
                                    // minus 2 gives the Bal index.
                                    TouchKScale.DeleteFiles(CbScales.SelectedIndex - 2);
                                    break;
                            }
                        }
                        else
                        {
                            // Same use of slot 0 with the typed IP as in BtTransferFiles_Click.
                            IpServidora = FormIpServ();
                            if (IpServidora != String.Empty)
                            {
                                TouchKScale.Bal[0].ipConvert = IpServidora;
                                TouchKScale.Bal[0].nBal = 1;
                                TouchKScale.DeleteFiles(0);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                sw.WriteLine(DateTime.Now.ToString() 
                    + " Error getting files: " + ex.GetBaseException().Message);
                sw.WriteLine("Stopped - Deleting files from Scale");
            }
            finally
            {
                EnableButtons(true);
            }
        }

        /// <summary>
        /// Evento del botón de desescarga de ficheros
        /// </summary>
        /// <param name="sender">No hace nada</param>
        /// <param name="e">No hace nada</param>
        private void BtGetFiles_Click(object sender, EventArgs e)
        {
            try
            {
                EnableButtons(false);
                
                if (FlagDBScales == true)
                {
                    string sScale = CbScales.SelectedItem.ToString();

                    // Index 1 ("all") still receives only from index 0, the same as case 0.
                    switch (CbScales.SelectedIndex)
                    {
                        case 0:         // Copiar desde el servidor
                            TouchKScale.ReceiveFiles(0, chBxOverWrite.Checked);
                            break;
                        case 1:         // Copiar desde todas
                            TouchKScale.ReceiveFiles(0, chBxOverWrite.Checked);
                            break;
                        default:            // Copiar desde la balanza elegida en el combobox
                            // Combo index minus 2 selects the scale, as in the other handlers.
                            TouchKScale.ReceiveFiles(CbScales.SelectedIndex - 2, chBxOverWrite.Checked);
                            break;
                    }
                }
                else
                {
                    IpServidora = FormIpServ();
                    if (IpServidora != String.Empty)
                    {
                        TouchKScale.Bal[0].ipConvert = IpServidora;
                        TouchKScale.Bal[0].nBal = 1;
                        TouchKScale.ReceiveFiles(0, chBxOverWrite.Checked);
                    }
                }
            }
            catch (Exception ex)
            {
                sw.WriteLine(DateTime.Now.ToString() + " Error copying files: " + ex.GetBaseException().Message);
                sw.WriteLine("Stop - Copying files from Scales.");
            }
            finally
            {
                EnableButtons(true);
            }
        }

        /// <summary>
        /// Evento del botón de cerrar
        /// </summary>
        /// <param name="sender">No hace nada</param>
        /// <param name="e">No hace nada</param>
        private void BtClose_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on open forms, so the log is closed and the IP
            // file saved here too.
            Application.Exit();
        }

        /// <summary>
        /// Habilitar o Deshabilitar botones y checkbox
        /// </summary>
        /// <param name="flagEnable">False: Deshab, True: Hab</param>
        private void EnableButtons(Boolean flagEnable)
        {
            // The combo box, the folder list and the IP boxes stay enabled while an action runs.
            BtTransferFiles.Enabled = flagEnable;
            BtGetFiles.Enabled = flagEnable;
            BtClose.Enabled = flagEnable;
            BtEraseFiles.Enabled = flagEnable;
            chBxOverWrite.Enabled = flagEnable;
        }

        /// <summary>
        /// Elegir todas y deseleccionar todas las carpetas
        /// </summary>
        /// <param name="sender">No se usa</param>
        /// <param name="e">No se usa</param>
        private void CheckLBFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Checking item 0 ("all") checks items 1 and up and sets their flags; unchecking it
            // clears nothing.
            if (CheckLBFolders.SelectedIndex == 0)
            {
                if (CheckLBFolders.GetItemChecked(0))
                {
                    for (int i = 1; i < CheckLBFolders.Items.Count; i++)
                    {
                        CheckLBFolders.SetItemChecked(i, true);
                        // List item i corresponds to table row i-1 because of the leading "all"
                        // entry.
                        DirVectorCheck[i - 1][0] = "TRUE";
                    }
                }
            }
            else
            {
                // Changing any single folder unchecks "all" and then copies that item's check
                // state into its flag.
                CheckLBFolders.SetItemChecked(0, false);
                if (CheckLBFolders.GetItemChecked(CheckLBFolders.SelectedIndex))
                {
                    DirVectorCheck[CheckLBFolders.SelectedIndex - 1][0] = "TRUE";
                }
                else DirVectorCheck[CheckLBFolders.SelectedIndex - 1][0] = "FALSE";
            }
        }

        /** Elementos generados por diseño **/
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes designer components when disposing is true, then lets the base Form release the
        /// window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: the working controls start hidden until Form1_Load shows them, and only
        /// BtClose, LbAssemblyVersion and LbProgressTransfer start visible. The four IP boxes have
        /// MaxLength 3 and share TBip_TextChanged. CbScales starts with two items and
        /// CheckLBFolders with one.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Transfer));
            this.TBip1 = new System.Windows.Forms.TextBox();
            this.TBip2 = new System.Windows.Forms.TextBox();
            this.TBip3 = new System.Windows.Forms.TextBox();
            this.TBip4 = new System.Windows.Forms.TextBox();
            this.CbScales = new System.Windows.Forms.ComboBox();
            this.LbDestinoEnvio = new System.Windows.Forms.Label();
            this.LbIpServidora = new System.Windows.Forms.Label();
            this.BtTransferFiles = new System.Windows.Forms.Button();
            this.chBxOverWrite = new System.Windows.Forms.CheckBox();
            this.LbProgressTransfer = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.CheckLBFolders = new System.Windows.Forms.CheckedListBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.BtClose = new System.Windows.Forms.Button();
            this.BtGetFiles = new System.Windows.Forms.Button();
            this.BtEraseFiles = new System.Windows.Forms.Button();
            this.LbAssemblyVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TBip1
            // 
            this.TBip1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBip1.Location = new System.Drawing.Point(209, 94);
            this.TBip1.MaxLength = 3;
            this.TBip1.Name = "TBip1";
            this.TBip1.Size = new System.Drawing.Size(40, 23);
            this.TBip1.TabIndex = 3;
            this.TBip1.Tag = "1";
            this.TBip1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TBip1.Visible = false;
            this.TBip1.TextChanged += new System.EventHandler(this.TBip_TextChanged);
            // 
            // TBip2
            // 
            this.TBip2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBip2.Location = new System.Drawing.Point(255, 94);
            this.TBip2.MaxLength = 3;
            this.TBip2.Name = "TBip2";
            this.TBip2.Size = new System.Drawing.Size(40, 23);
            this.TBip2.TabIndex = 4;
            this.TBip2.Tag = "2";
            this.TBip2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TBip2.Visible = false;
            this.TBip2.TextChanged += new System.EventHandler(this.TBip_TextChanged);
            // 
            // TBip3
            // 
            this.TBip3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBip3.Location = new System.Drawing.Point(301, 94);
            this.TBip3.MaxLength = 3;
            this.TBip3.Name = "TBip3";
            this.TBip3.Size = new System.Drawing.Size(40, 23);
            this.TBip3.TabIndex = 5;
            this.TBip3.Tag = "3";
            this.TBip3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TBip3.Visible = false;
            this.TBip3.TextChanged += new System.EventHandler(this.TBip_TextChanged);
            // 
            // TBip4
            // 
            this.TBip4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TBip4.Location = new System.Drawing.Point(347, 94);
            this.TBip4.MaxLength = 3;
            this.TBip4.Name = "TBip4";
            this.TBip4.Size = new System.Drawing.Size(40, 23);
            this.TBip4.TabIndex = 6;
            this.TBip4.Tag = "4";
            this.TBip4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TBip4.Visible = false;
            this.TBip4.TextChanged += new System.EventHandler(this.TBip_TextChanged);
            // 
            // CbScales
            // 
            this.CbScales.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CbScales.FormattingEnabled = true;
            this.CbScales.Items.AddRange(new object[] {
            "Servidora",
            "Todas"});
            this.CbScales.Location = new System.Drawing.Point(219, 51);
            this.CbScales.Name = "CbScales";
            this.CbScales.Size = new System.Drawing.Size(158, 22);
            this.CbScales.TabIndex = 7;
            this.CbScales.Visible = false;
            // 
            // LbDestinoEnvio
            // 
            this.LbDestinoEnvio.AutoSize = true;
            this.LbDestinoEnvio.BackColor = System.Drawing.Color.Transparent;
            this.LbDestinoEnvio.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbDestinoEnvio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.LbDestinoEnvio.Location = new System.Drawing.Point(213, 25);
            this.LbDestinoEnvio.Name = "LbDestinoEnvio";
            this.LbDestinoEnvio.Size = new System.Drawing.Size(170, 17);
            this.LbDestinoEnvio.TabIndex = 8;
            this.LbDestinoEnvio.Text = "Envío de Modificaciones";
            this.LbDestinoEnvio.Visible = false;
            // 
            // LbIpServidora
            // 
            this.LbIpServidora.AutoSize = true;
            this.LbIpServidora.BackColor = System.Drawing.Color.Transparent;
            this.LbIpServidora.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbIpServidora.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.LbIpServidora.Location = new System.Drawing.Point(264, 74);
            this.LbIpServidora.Name = "LbIpServidora";
            this.LbIpServidora.Size = new System.Drawing.Size(69, 16);
            this.LbIpServidora.TabIndex = 9;
            this.LbIpServidora.Text = "IP Server";
            this.LbIpServidora.Visible = false;
            // 
            // BtTransferFiles
            // 
            this.BtTransferFiles.BackColor = System.Drawing.Color.Transparent;
            this.BtTransferFiles.BackgroundImage = global::TransferKScale.Properties.Resources.boton_pc_a_balanza;
            this.BtTransferFiles.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BtTransferFiles.FlatAppearance.BorderSize = 0;
            this.BtTransferFiles.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtTransferFiles.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtTransferFiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtTransferFiles.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtTransferFiles.ForeColor = System.Drawing.Color.Gray;
            this.BtTransferFiles.Location = new System.Drawing.Point(428, 202);
            this.BtTransferFiles.Name = "BtTransferFiles";
            this.BtTransferFiles.Size = new System.Drawing.Size(135, 30);
            this.BtTransferFiles.TabIndex = 10;
            this.BtTransferFiles.Text = "Enviar ficheros";
            this.BtTransferFiles.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtTransferFiles.UseVisualStyleBackColor = false;
            this.BtTransferFiles.Visible = false;
            this.BtTransferFiles.Click += new System.EventHandler(this.BtTransferFiles_Click);
            // 
            // chBxOverWrite
            // 
            this.chBxOverWrite.AutoSize = true;
            this.chBxOverWrite.BackColor = System.Drawing.Color.Transparent;
            this.chBxOverWrite.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chBxOverWrite.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chBxOverWrite.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.chBxOverWrite.Location = new System.Drawing.Point(407, 174);
            this.chBxOverWrite.Name = "chBxOverWrite";
            this.chBxOverWrite.Size = new System.Drawing.Size(159, 18);
            this.chBxOverWrite.TabIndex = 13;
            this.chBxOverWrite.Text = "Sobreescribir archivos";
            this.chBxOverWrite.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chBxOverWrite.UseVisualStyleBackColor = false;
            this.chBxOverWrite.Visible = false;
            // 
            // LbProgressTransfer
            // 
            this.LbProgressTransfer.AutoSize = true;
            this.LbProgressTransfer.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.LbProgressTransfer.Location = new System.Drawing.Point(54, 30);
            this.LbProgressTransfer.Name = "LbProgressTransfer";
            this.LbProgressTransfer.Size = new System.Drawing.Size(0, 13);
            this.LbProgressTransfer.TabIndex = 14;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(26, 182);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(350, 179);
            this.textBox1.TabIndex = 15;
            this.textBox1.Visible = false;
            // 
            // CheckLBFolders
            // 
            this.CheckLBFolders.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.CheckLBFolders.CheckOnClick = true;
            this.CheckLBFolders.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckLBFolders.FormattingEnabled = true;
            this.CheckLBFolders.Items.AddRange(new object[] {
            "Todas (All)"});
            this.CheckLBFolders.Location = new System.Drawing.Point(407, 30);
            this.CheckLBFolders.Name = "CheckLBFolders";
            this.CheckLBFolders.Size = new System.Drawing.Size(158, 140);
            this.CheckLBFolders.TabIndex = 16;
            this.CheckLBFolders.Visible = false;
            this.CheckLBFolders.SelectedIndexChanged += new System.EventHandler(this.CheckLBFolders_SelectedIndexChanged);
            // 
            // textBox2
            // 
            this.textBox2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox2.Location = new System.Drawing.Point(25, 145);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(541, 215);
            this.textBox2.TabIndex = 17;
            this.textBox2.Visible = false;
            // 
            // BtClose
            // 
            this.BtClose.BackgroundImage = global::TransferKScale.Properties.Resources.boton_cerrar;
            this.BtClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BtClose.FlatAppearance.BorderSize = 0;
            this.BtClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtClose.Location = new System.Drawing.Point(570, 5);
            this.BtClose.Name = "BtClose";
            this.BtClose.Size = new System.Drawing.Size(15, 15);
            this.BtClose.TabIndex = 18;
            this.BtClose.UseVisualStyleBackColor = true;
            this.BtClose.Click += new System.EventHandler(this.BtClose_Click);
            // 
            // BtGetFiles
            // 
            this.BtGetFiles.BackColor = System.Drawing.Color.Transparent;
            this.BtGetFiles.BackgroundImage = global::TransferKScale.Properties.Resources.boton_balanza_a_pc;
            this.BtGetFiles.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BtGetFiles.FlatAppearance.BorderSize = 0;
            this.BtGetFiles.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtGetFiles.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtGetFiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtGetFiles.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtGetFiles.ForeColor = System.Drawing.Color.Gray;
            this.BtGetFiles.Location = new System.Drawing.Point(428, 245);
            this.BtGetFiles.Name = "BtGetFiles";
            this.BtGetFiles.Size = new System.Drawing.Size(135, 30);
            this.BtGetFiles.TabIndex = 19;
            this.BtGetFiles.Text = "button1";
            this.BtGetFiles.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtGetFiles.UseVisualStyleBackColor = false;
            this.BtGetFiles.Visible = false;
            this.BtGetFiles.Click += new System.EventHandler(this.BtGetFiles_Click);
            // 
            // BtEraseFiles
            // 
            this.BtEraseFiles.BackColor = System.Drawing.Color.Transparent;
            this.BtEraseFiles.BackgroundImage = global::TransferKScale.Properties.Resources.boton_borrar;
            this.BtEraseFiles.FlatAppearance.BorderSize = 0;
            this.BtEraseFiles.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.BtEraseFiles.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.BtEraseFiles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtEraseFiles.Location = new System.Drawing.Point(513, 288);
            this.BtEraseFiles.Name = "BtEraseFiles";
            this.BtEraseFiles.Size = new System.Drawing.Size(50, 28);
            this.BtEraseFiles.TabIndex = 21;
            this.BtEraseFiles.UseVisualStyleBackColor = false;
            this.BtEraseFiles.Visible = false;
            this.BtEraseFiles.Click += new System.EventHandler(this.BtEraseFiles_Click);
            // 
            // LbAssemblyVersion
            // 
            this.LbAssemblyVersion.BackColor = System.Drawing.Color.Transparent;
            this.LbAssemblyVersion.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbAssemblyVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.LbAssemblyVersion.Location = new System.Drawing.Point(509, 4);
            this.LbAssemblyVersion.Name = "LbAssemblyVersion";
            this.LbAssemblyVersion.Size = new System.Drawing.Size(58, 17);
            this.LbAssemblyVersion.TabIndex = 8;
            this.LbAssemblyVersion.Text = "version";
            this.LbAssemblyVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Transfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(592, 373);
            this.Controls.Add(this.BtEraseFiles);
            this.Controls.Add(this.BtGetFiles);
            this.Controls.Add(this.BtClose);
            this.Controls.Add(this.CheckLBFolders);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.LbProgressTransfer);
            this.Controls.Add(this.chBxOverWrite);
            this.Controls.Add(this.BtTransferFiles);
            this.Controls.Add(this.LbIpServidora);
            this.Controls.Add(this.LbAssemblyVersion);
            this.Controls.Add(this.LbDestinoEnvio);
            this.Controls.Add(this.CbScales);
            this.Controls.Add(this.TBip4);
            this.Controls.Add(this.TBip3);
            this.Controls.Add(this.TBip2);
            this.Controls.Add(this.TBip1);
            this.Controls.Add(this.textBox2);
            this.Name = "Transfer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Transfer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The four IP boxes are read in order 1 to 4 by FormIpServ and filled the same way by
        /// WriteIpTB.
        /// </summary>
        private System.Windows.Forms.TextBox TBip1;
        private System.Windows.Forms.TextBox TBip2;
        private System.Windows.Forms.TextBox TBip3;
        private System.Windows.Forms.TextBox TBip4;
        /// <summary>
        /// Index 0 is the server, index 1 is all scales, and index 2 and up are scales from KScale.
        /// </summary>
        private System.Windows.Forms.ComboBox CbScales;
        private System.Windows.Forms.Label LbDestinoEnvio;
        private System.Windows.Forms.Label LbIpServidora;
        private System.Windows.Forms.Button BtTransferFiles;
        /// <summary>
        /// Its Checked state is passed as the overwrite argument to TransferFiles, TransferFilesNet
        /// and ReceiveFiles.
        /// </summary>
        private System.Windows.Forms.CheckBox chBxOverWrite;
        private System.Windows.Forms.Label LbProgressTransfer;
        /// <summary>
        /// Output box handed to KScale in button mode.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Item 0 is "all"; items 1 to 7 mirror DirVectorCheck rows 0 to 6.
        /// </summary>
        private System.Windows.Forms.CheckedListBox CheckLBFolders;
        /// <summary>
        /// Output box handed to KScale in command-line mode, and shown only when -h is absent.
        /// </summary>
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button BtClose;
        private System.Windows.Forms.Button BtGetFiles;
        private System.Windows.Forms.Button BtEraseFiles;
        private System.Windows.Forms.Label LbAssemblyVersion;

    }
}
