/*
 * Copies folders between this PC and networked scales listed in a local Access database, and
 * deletes files on those scales. The constructor loads each scale's number, address and role into
 * Bal and reserves one free drive letter. Each copy or delete operation for a scale pings it, maps
 * that letter to the scale's share with net use, walks DirVector through the mapped letter, and
 * unmaps the letter again. Progress and results go to the shared StreamWriter, the ProgLog text
 * box and the console. TransferFilesNet and DeleteFilesNet repeat the per-scale operations over
 * every Bal entry in index order and ask the user whether to go on after a failure.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Security;
using System.Security.Permissions;
using System.IO;
using System.Net.NetworkInformation;
using System.Net;
using System.Diagnostics;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;



namespace TransferKScale
{
	public class KScale
	{
        //Datos de acceso a la carpeta de escalas
        public const string UserScale = "pcscale";
        /// <summary>
        /// Passed to net use in MapUnit. It is masked with asterisks only in the console echo of
        /// the command line.
        /// </summary>
        public const string PassScale = "<SCALE_SHARE_PASSWORD>";
        public const string SharedUnit = "scale";
        /// <summary>
        /// A relative file name, so the Jet provider resolves it against the process's current
        /// working directory.
        /// </summary>
        public const string BBDD = "dbasetouch.mdb";


		//Estructura con los datos de las balanzas
		public struct Balanzas
		{
			/// <summary>
			/// Scale number, read from the numero_eqp column and written into every log and
			/// progress line.
			/// </summary>
			public int nBal;
			public string ip;
			/// <summary>
			/// The address from ip after ConvertIp has stripped leading zeros from each octet.
			/// Check4Ping and MapUnit parse this value, not ip.
			/// </summary>
			public string ipConvert;
			/// <summary>
			/// Set by Check4Ping. The copy, delete and check operations go on to MapUnit only when
			/// this is true.
			/// </summary>
			public bool lPing;
			/// <summary>
			/// Set by MapUnit when net use prints output. Check4Ping clears it when a ping fails,
			/// so a result left over from an earlier pass is not reused.
			/// </summary>
			public bool lAccess;
			/// <summary>
			/// True only when the modelo column reads exactly "1".
			/// </summary>
			public bool Serv;
			public bool Warning;
		}
	 
		/// <summary>
		/// Shared log writer supplied by the caller. Every method writes to it, so it must stay
		/// open for the life of this object.
		/// </summary>
		private StreamWriter log;
		public Balanzas[] Bal;
		public int NumBal = 0;
		public char Unit2Map;
		/// <summary>
		/// Each entry is read as [0] a "TRUE" flag, [1] a local folder and [2] a folder path
		/// relative to the mapped scale share. Entries need at least three elements once the flag
		/// and local path pass the filter.
		/// </summary>
		public string[][] DirVector;
		public TextBox ProgLog;

		/// <summary>
		/// MaxBal fixes how many rows GetScalesFromDB can store. Bal is then shrunk to the number
		/// of rows actually read.
		/// </summary>
		public KScale(StreamWriter sw, int MaxBal, string[][] DirectoryVector, TextBox ProgressLog)
		{
			log =  sw;
			DirVector = DirectoryVector;
			Bal = new Balanzas[MaxBal];
			ProgLog  = ProgressLog; 
			 
			if (CheckAccessDBaseConn(BBDD))
			{
				NumBal = GetScalesFromDB(BBDD);
				Array.Resize(ref this.Bal, NumBal);
			}
			
			// Bal is left with one element even when no scale was found. The loops in
			// TransferFilesNet and DeleteFilesNet still visit that default entry: it has nBal 0
			// and a null ipConvert, so Check4Ping's parse throws, its catch marks the entry
			// unreachable, and nothing is mapped.
			if (NumBal==0)
			{
				log.WriteLine (Recursos_Localizables.StringResources.Log_NoScalesHydra);	//"No se han encontrado ninguna balanza asociada a Hydra");
				Array.Resize(ref this.Bal, 1);
			}

			// Every scale is mapped to this single letter in turn, so each MapUnit must be
			// followed by UnMapUnit before the next scale is handled.
			Unit2Map = GetFreeDrive();		
			if (Unit2Map=='\0') throw new InvalidOperationException("No Unit2Map");
		}
		


        /// <summary>
        /// Opens and closes a Jet connection to dbase only to test it. Returns true only when Open
        /// succeeds; the exception is written to the console and false is returned.
        /// </summary>
        public Boolean CheckAccessDBaseConn(string dbase)
        {
            Boolean retVal = false;
            OleDbConnection conn = new OleDbConnection();
            
            conn.ConnectionString ="Provider=Microsoft.Jet.OLEDB.4.0;Data source= "+ dbase ;  
            
            try
            {
               conn.Open();
               retVal = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            finally
            {
                conn.Close();
            }
            
            return retVal ;

        }

		/// <summary>
		/// Fills Bal from index 0 with one entry per row of the equipos table and returns the row
		/// count. Any failure returns 0, including a non-numeric numero_eqp or more rows than Bal
		/// has slots, because writing past the end of Bal throws. Entries already filled are then
		/// ignored, since the constructor resizes Bal to 1.
		/// </summary>
		public int GetScalesFromDB(string dbase)
		{
			string connstr = "Provider=Microsoft.Jet.OLEDB.4.0;Data source= "+ dbase ;
			int num_eqp =0;
			
			try 
			{
				using (OleDbConnection conexion = new OleDbConnection(connstr) )
				{
                    using(OleDbCommand com = conexion.CreateCommand ())
                    {
                        // The Bal index follows this order.
                        com.CommandText = "select * from equipos order by modelo desc, numero_eqp";
                        conexion.Open();

                        DataTable tabla = new DataTable();
                        OleDbDataAdapter adaptador = new OleDbDataAdapter();                        
                        adaptador.SelectCommand = com;
                        // Fill loads all rows into memory before the loop, so the loop does not
                        // depend on the connection.
                        adaptador.Fill(tabla);

                        foreach (DataRow registro in tabla.Rows)
                        {
                            Bal[num_eqp].nBal = Convert.ToInt16(registro["numero_eqp"].ToString());
                            Bal[num_eqp].ip = registro["prog_eqp"].ToString();
                            Bal[num_eqp].ipConvert = ConvertIp(Bal[num_eqp].ip);

                            if (registro["modelo"].ToString() == "1")
                            { 
                                Bal[num_eqp].Serv = true;
                            }
                            else	Bal[num_eqp].Serv= false;
                            num_eqp++;	    
                        }
                    }
                }
                return num_eqp;				
			}
			catch(Exception ex)
			{
				Console.WriteLine("Ocurrió un problema durante la lectura de la BBDD de Hydra");
				Console.WriteLine(ex.ToString());
				log.WriteLine (Recursos_Localizables.StringResources.Log_ErrReadDB);
				return 0;
			}			
		}



		//Busca la primera letra de unidad libre entre la L y la Z
		//devuelve '\0' si falla.
        private char GetFreeDrive()
        {
            // Only the 15 letters L to Z are added (character codes 76 to 90). The capacity of 26
            // is just an initial size.
            ArrayList charlist = new ArrayList(26);
            for (int i = 76; i < 91; i++)
            {
                charlist.Add(Convert.ToChar(i));
            }


            // Each entry looks like "C:\", so its first character is the drive letter to remove
            // from the candidates.
            String[] usedDrives = Directory.GetLogicalDrives();
            foreach (String usedDrive in usedDrives)
            {
                charlist.Remove(usedDrive[0]);
            }

            // Returns the first letter left, in alphabetical order. For example, if L and M are in
            // use, the result is N.
            foreach (char charFree in charlist)
            {
                return charFree;
            }

            return '\0';

        }


		//Devuelve la dirección ip en el formato adecuado para mapear
		public string ConvertIp(string ip)
		{
			string IpNew = "";
			string[] BalIp;
			BalIp = ip.Split(new Char [] {'.'});
			for (int i=0; i<4;i++)
			{
				// Single-character parts are left alone, so a lone "0" is never trimmed away.
				if (BalIp[i].Length>1) 
				{
					BalIp[i] = BalIp[i].TrimStart(new Char[]{'0'});
					if (BalIp[i].Length==0) BalIp[i]="0";
				}
				IpNew = IpNew + BalIp[i];
				if (i<3) IpNew = IpNew + '.';			
			}
			return IpNew;
		}
		
		/// <summary>
		/// Copies only the files directly inside OrigDirectory. Subfolders are handled by
		/// DirectoryCopy. Each file is copied under its own try, so one failure is logged and the
		/// rest still copy. When OverWrite is false, a file that already exists at the destination
		/// makes File.Copy throw and is reported as not overwritten.
		/// </summary>
		public void CopyFiles(string OrigDirectory, string DestDirectory, bool OverWrite)
		{
			try 
			{
				String[] orgfile = ListAllFilesInDirect(OrigDirectory);
				String CfileName;
				String CsourceFile;
				String CdestFile;
				
				// idOD points just past the last backslash, so Substring(idOD) gives the folder's
				// own name for the log. With no backslash, the whole path is used.
				int idOD = OrigDirectory.LastIndexOf("\\");
				if (idOD != -1) idOD++; else idOD=0; 

				ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.TbMs_Copying + " " + OrigDirectory.Substring(idOD) );
				log.WriteLine (Recursos_Localizables.StringResources.TbMs_Copying + "\t" + OrigDirectory.Substring(idOD) );

				foreach (String file in orgfile) 
				{
					try 
					{
						CfileName = Path.GetFileName (file);
							
						CsourceFile = Path.Combine (OrigDirectory, CfileName);
						CdestFile = Path.Combine (DestDirectory, CfileName);

						File.Copy (CsourceFile, CdestFile, OverWrite);						

						log.WriteLine ("\t" + Recursos_Localizables.StringResources.Log_FileCopied + "\t" + Path.GetFileName(file));
						ProgLog.AppendText ("\r\n\t\t " + Path.GetFileName(file) );
					}
					catch (Exception ex) 
					{
						Console.WriteLine(ex.ToString());
						log.WriteLine ("\t" + Recursos_Localizables.StringResources.Log_FileNotOverwritten + "\t" + Path.GetFileName(file));
						ProgLog.AppendText ("\r\n\t\t" + Recursos_Localizables.StringResources.TbMs_FileNotCopied + " " + Path.GetFileName(file) );
					}	
				}
			}
			catch (Exception ex)
			{
				// A failure to list the source folder ends up here. It is shown in a message box
				// and not rethrown, so DirectoryCopy goes on to the subfolders.
				Console.WriteLine(ex.ToString());
				System.Windows.Forms.MessageBox.Show (ex.ToString());
			}
		}



		/// <summary>
		/// Logs the folder that could not be read and rethrows as InvalidOperationException,
		/// keeping the original exception as the inner one.
		/// </summary>
		public string[] ListAllFilesInDirect(String Dir) 
		{ 
			try 
			{ 
				return System.IO.Directory.GetFiles(Dir); 			
			}
			catch(Exception ex) 
			{ 
				log.WriteLine(Recursos_Localizables.StringResources.Log_ErrAccessDir +"\t" + Dir);
				
				throw new InvalidOperationException("No access to dir.", ex);
			} 
		}
		      

		
		
		/// <summary>
		/// Deletes every file, then every subfolder recursively (always with DeleteDir true), and
		/// finally path itself only when DeleteDir is true. DeleteFiles passes false, so each
		/// configured folder on a scale is emptied but kept. Each failed file or folder is logged
		/// and skipped.
		/// </summary>
		public void DeleteDirectory(string path, bool DeleteDir)
		{
			if(Directory.Exists(path))
			{
				string[] files = Directory.GetFiles(path);
				int idOD;
				foreach(string filename in files)
				{
					idOD = filename.LastIndexOf("\\");
					if (idOD != -1) idOD++; else idOD=0; 

					try 
					{
						File.Delete(filename);
						log.WriteLine("\t\t" + Recursos_Localizables.StringResources.Log_Deleting + " " +  filename.Substring(idOD));
						ProgLog.AppendText ("\r\n\t\t" + Recursos_Localizables.StringResources.Log_Deleting + " " + filename.Substring(idOD));
					}
					catch
					{
						log.WriteLine ("\t\t" + Recursos_Localizables.StringResources.Log_ErrDeleting + " " + filename.Substring(idOD));
						ProgLog.AppendText ("\r\n\t\t" + Recursos_Localizables.StringResources.Log_ErrDeleting + " " + filename.Substring(idOD));
					}

				}
				files = Directory.GetDirectories(path);
				foreach(string directory in files)
				{
					DeleteDirectory(directory, true);
				}

				if(DeleteDir)
				{
					idOD = path.LastIndexOf("\\");
					if (idOD != -1) idOD++; else idOD=0; 

					try 
					{
						// Directory.Delete without the recursive flag throws if anything inside
						// could not be removed. The catch below then logs the folder as not
						// deleted.
						Directory.Delete(path);
						log.WriteLine("\t" + Recursos_Localizables.StringResources.Log_Deleting + " " + path.Substring(idOD));
						ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.Log_Deleting + " " + path.Substring(idOD));
					}
					catch
					{
						log.WriteLine ("\t\t" + Recursos_Localizables.StringResources.Log_ErrDeleting + " " + path.Substring(idOD));
						ProgLog.AppendText ("\r\n\t\t" + Recursos_Localizables.StringResources.Log_ErrDeleting + " " + path.Substring(idOD));
					}
				}
			}
			else
			{
				log.WriteLine ("Destination directory does not exist.");
				log.WriteLine (path);
			}
		}



		/// <summary>
		/// Copies sourceDirName into destDirName with files before subfolders, recursing into each
		/// subfolder under the same name. The destination is created when missing. A missing source
		/// is logged and thrown as DirectoryNotFoundException, which the calling per-scale method
		/// turns into its own error.
		/// </summary>
		public void DirectoryCopy(string sourceDirName, string destDirName, bool OverWrite)
		{
			DirectoryInfo dir = new DirectoryInfo (sourceDirName);

			if (!dir.Exists)
			{
				log.WriteLine ("Source directory does not exist.");
				throw new DirectoryNotFoundException("Source directory does not exist.");
			}
			// The subfolder list is taken before the destination folder is created or filled.
			DirectoryInfo[] dirs = dir.GetDirectories();
			if (!Directory.Exists(destDirName))
			{
				Directory.CreateDirectory (destDirName);
			}

			CopyFiles (sourceDirName, destDirName, OverWrite);
    	       
			foreach (DirectoryInfo subdir in dirs)
			{
				string temppath = Path.Combine (destDirName, subdir.Name);
				DirectoryCopy (subdir.FullName, temppath, OverWrite);
			}
		}



		/// <summary>
		/// Sends one ping with the default timeout to the scale at index Balanza and records the
		/// result in lPing. A failed ping or an unparsable ipConvert clears both lPing and lAccess.
		/// Nothing is rethrown.
		/// </summary>
		public void Check4Ping(int Balanza)
		{
			Ping pinger = new Ping();		
			try
			{
				ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.TbMs_InitCheckPing + " " + Bal[Balanza].nBal);
				IPAddress BalAddress = IPAddress.Parse (Bal[Balanza].ipConvert);
				PingReply Repl_Ping = pinger.Send (BalAddress);
				if (Repl_Ping.Status == IPStatus.Success)
				{
					Bal[Balanza].lPing = true;
					Console.WriteLine( "Hay Ping con la balanza " + Bal[Balanza].nBal);
					log.WriteLine (Recursos_Localizables.StringResources.Log_PingOK + "\t" + Bal[Balanza].nBal);
					ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.TbMs_PingOK + " " + Bal[Balanza].nBal);
				}
				else
				{
					Bal[Balanza].lPing = false;
                    Bal[Balanza].lAccess = false;
					Console.WriteLine( "No Ping con la balanza " + Bal[Balanza].nBal);
					log.WriteLine (Recursos_Localizables.StringResources.Log_PingNoOK + "\t" + Bal[Balanza].nBal);
					ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.TbMs_PingNoOK + " " + Bal[Balanza].nBal);
				}
			}
			catch(Exception ex)
			{
				Bal[Balanza].lPing = false;
                Bal[Balanza].lAccess = false;
				log.WriteLine (Recursos_Localizables.StringResources.Log_PingNoOK + "\t" + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.TbMs_PingNoOK+ " " + Bal[Balanza].nBal);
				Console.WriteLine("No Ping con la balanza " + Bal[Balanza].nBal);
    			Console.WriteLine(ex.ToString());
			}
			finally
			{
				pinger.Dispose();
			}
		}


		/// <summary>
		/// Maps Unit2Map to the scale's share through cmd and net use. The connection is made
		/// non-persistent so it does not come back after logoff. Success is judged only by whether
		/// standard output is non-empty; the exit code is not read. An ipConvert that does not
		/// parse falls back to IPAddress.None, which prints as 255.255.255.255.
		/// </summary>
		public void MapUnit(char Unit2Map, int Balanza)
		{
			IPAddress scaleAddress;
			if (!IPAddress.TryParse(Bal[Balanza].ipConvert, out scaleAddress)) scaleAddress = IPAddress.None;

			string arguments = "/C net use "; 
			arguments += Unit2Map ;
			arguments += ": \\\\";
			arguments += scaleAddress.ToString(); 
			arguments += "\\scale ";
			arguments += "/user:" + UserScale + " " + PassScale;
			arguments += " /persistent:no";
			
            try
            {
                Process netmap = new Process();
                ProcessStartInfo netmapinfo = new ProcessStartInfo();
                netmapinfo.RedirectStandardOutput = true;
                netmapinfo.UseShellExecute = false;
                netmapinfo.WindowStyle = ProcessWindowStyle.Hidden;

                netmapinfo.FileName = "cmd.exe";
                netmapinfo.Arguments = arguments;
                netmap.StartInfo = netmapinfo;
                netmap.StartInfo.CreateNoWindow = true;
                netmap.Start();

                // Output is read to the end before waiting, so a full redirected pipe cannot block
                // the child while this thread waits for it. The wait of 300 ms comes after the
                // read and does not limit it.
                string message = netmap.StandardOutput.ReadToEnd();
                Console.WriteLine(message);
                netmap.WaitForExit(300);
                netmap.Dispose();
				Console.WriteLine(arguments.Replace(PassScale, "****"));
            
				if (message != "")
				{
					Bal[Balanza].lAccess = true;
					log.WriteLine (Recursos_Localizables.StringResources.Log_AccessOK + ": " + Bal[Balanza].nBal);
					ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.TbMs_AccessOK + " " + Bal[Balanza].nBal);
					Console.WriteLine( "Unidad de red de la balanza " + Bal[Balanza].nBal + " mapeada" );
				}
				else 
				{
					Bal[Balanza].lAccess = false;
					log.WriteLine (Recursos_Localizables.StringResources.Log_AccessNoOK + ": " + Bal[Balanza].nBal);
					ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.TbMs_AccessNoOK + " " + Bal[Balanza].nBal);
					Console.WriteLine( "No se ha podido mapear la unidad de red de la balanza " + Bal[Balanza].nBal);
				}
			}
			catch(Exception ex)
			{
				Bal[Balanza].lAccess = false;
				log.WriteLine (Recursos_Localizables.StringResources.Log_AccessNoOK + ": " + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.TbMs_AccessNoOK + " " + Bal[Balanza].nBal);
				Console.WriteLine( "No se ha podido mapear la unidad de red de la balanza " + Bal[Balanza].nBal);
				Console.WriteLine(ex.ToString());
			}			
		}


		/// <summary>
		/// Removes the mapping for Unit2UnMap through cmd and net use /delete. As in MapUnit,
		/// non-empty standard output counts as success. Failures are logged and shown but not
		/// thrown, so callers' finally blocks complete.
		/// </summary>
		public void UnMapUnit(char Unit2UnMap)
		{
			string arguments = "/C net use " + Unit2UnMap + ": /delete";
			try
			{
				Process netunMap = new Process();
				ProcessStartInfo netUnMapinfo = new ProcessStartInfo();
				netUnMapinfo.RedirectStandardOutput = true;
				netUnMapinfo.UseShellExecute = false;
				netUnMapinfo.WindowStyle = ProcessWindowStyle.Hidden;

				netUnMapinfo.FileName = "cmd.exe";
				netUnMapinfo.Arguments = arguments;
				netunMap.StartInfo = netUnMapinfo;
				netunMap.StartInfo.CreateNoWindow = true;
				netunMap.Start();
			
				string message = netunMap.StandardOutput.ReadToEnd();
				netunMap.WaitForExit(300);
				netunMap.Dispose();
				Console.WriteLine(message);
				if (message != "")
				{
					log.WriteLine (Recursos_Localizables.StringResources.Log_DesconOK);
				}
				else
				{
					log.WriteLine (Recursos_Localizables.StringResources.Log_ErrDecon);
					ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.TbMs_ErrDecon);
				}
			}
			catch(Exception ex)
			{
				log.WriteLine (Recursos_Localizables.StringResources.Log_ErrDecon);
				ProgLog.AppendText ("\r\n\t" + Recursos_Localizables.StringResources.TbMs_ErrDecon);
				Console.WriteLine("No se ha podido desmapear la unidad de red.");
				Console.WriteLine(ex.ToString());
			}
		}





		/// <summary>
		/// Tests a scale without copying anything: it pings the scale, then maps and immediately
		/// unmaps the share. The outcome is left in lPing and lAccess. Any exception clears lPing
		/// and is logged, not rethrown.
		/// </summary>
		public void Check4ScaleState(int Balanza)
		{
			try 
			{
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_InitCheckScale + " " + Bal[Balanza].nBal);
				
				Check4Ping(Balanza);

				if (Bal[Balanza].lPing) 
				{
					MapUnit(Unit2Map, Balanza);
					UnMapUnit(Unit2Map);
				}								
		
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_EndCheckScale + " " + Bal[Balanza].nBal);
			}
			catch (Exception ) 
			{
				Bal[Balanza].lPing = false;
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_ErrCheckPing + " " + Bal[Balanza].nBal);				
			}
		}



		/// <summary>
		/// Copies each enabled DirVector folder from the scale to the PC. For example, with
		/// Unit2Map 'N' and an entry {"TRUE", "C:\Data", "prog"}, N:\prog is copied into C:\Data. A
		/// scale that does not answer the ping or cannot be mapped is skipped with only the begin
		/// and end lines logged. Any exception is logged and rethrown as InvalidOperationException
		/// after the letter is unmapped.
		/// </summary>
		public void ReceiveFiles(int Balanza, bool OverWrite)
		{ 
			try 
			{
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_InitGetFiles + " " + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.TbMs_InitGetFiles + " " + Bal[Balanza].nBal);
				Check4Ping(Balanza);

				if (Bal[Balanza].lPing)
				{
					MapUnit(Unit2Map, Balanza);
					if (Bal[Balanza].lAccess)			
					{
						string Origen;
						try
						{
							foreach(string[] Dir in DirVector)
							{							
								// The non-short-circuit & evaluates both tests, so Dir[1] is read
								// even when the flag is not "TRUE".
								if (Dir[0]=="TRUE"&(Dir[1]!=System.String.Empty))
								{								
									Origen = Unit2Map + ":\\" + Dir[2];
									DirectoryCopy(Origen, Dir[1], OverWrite);
								}
							}
						}
						finally
						{
							// Frees the letter even when a copy throws, so the next scale can be mapped.
							UnMapUnit(Unit2Map);
						}
					}
				}
				
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_EndGetFiles + " " + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.TbMs_EndGetFiles + " " + Bal[Balanza].nBal);
			}
			catch (Exception ex) 
			{
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_ErrGetFiles + " " + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.TbMs_ErrGetFiles + " " + Bal[Balanza].nBal);
				throw new InvalidOperationException("Error copying Scale", ex);
			}
		}





		/// <summary>
		/// The reverse of ReceiveFiles: each enabled local folder Dir[1] is copied onto the scale
		/// share at Unit2Map:\Dir[2]. Errors are rethrown as InvalidOperationException, which
		/// TransferFilesNet catches for each scale.
		/// </summary>
		public void TransferFiles(int Balanza, bool OverWrite)
		{ 
			try 
			{
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_InitTransfer + " " + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.TbMs_InitTransfer + " " + Bal[Balanza].nBal);
				Check4Ping(Balanza);

                if (Bal[Balanza].lPing)
				{
					MapUnit(Unit2Map, Balanza);
                    if (Bal[Balanza].lAccess)
                    {
                        string Destino;
                        try
                        {
                            foreach (string[] Dir in DirVector)
                            {
                                if (Dir[0] == "TRUE" & (Dir[1] != System.String.Empty))
                                {
                                    Destino = Unit2Map + ":\\" + Dir[2];
                                    DirectoryCopy(Dir[1], Destino, OverWrite);
                                }
                            }
                        }
                        finally
                        {
                            // Frees the letter even when a copy throws, so the next scale can be mapped.
                            UnMapUnit(Unit2Map);
                        }
                    }
				}
				
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_EndTransfer + " " + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.TbMs_EndTransfer + " " + Bal[Balanza].nBal);
			}
			catch (Exception ex) 
			{
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_ErrTransfer + " " + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.TbMs_ErrTransfer + " " + Bal[Balanza].nBal);
				throw new InvalidOperationException("Error updating Scale", ex);
			}
		}




		/// <summary>
		/// Runs TransferFiles for each Bal index in order. A scale that fails shows a Yes/No box;
		/// Yes moves on to the next scale, and No stops the loop.
		/// </summary>
		public void TransferFilesNet(bool OverWrite)
		{
			try
			{
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_InitTransferNet);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.TbMs_InitTransferNet);
				for (int iBal = 0; iBal	<Bal.Length; iBal++)
				{										
					try 
					{
						TransferFiles(iBal, OverWrite);																			
					}
					catch(Exception ex) 
					{
						Console.WriteLine (ex.ToString());
						if (MessageBox.Show (Recursos_Localizables.StringResources.Ms_ErrUpdatingScale + " " + Bal[iBal].nBal + "\r\n" + Recursos_Localizables.StringResources.Ms_Continue, "Error Transfer", MessageBoxButtons.YesNo) == DialogResult.No)
						{
							// Setting iBal to 1000 puts it past Bal.Length for up to 1000 scales,
							// so the for condition ends the loop after this pass.
							iBal = 1000;
							log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_ErrTransferNet);
							log.WriteLine (Recursos_Localizables.StringResources.Log_UsrStopTransfer);
						};						
					}
				}
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_EndTransferNet);
			}
			catch (Exception) 
			{
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_ErrTransferNet);
                log.WriteLine(Recursos_Localizables.StringResources.Log_StopTransfer);
			}
		}

		

		/// <summary>
		/// Empties each enabled DirVector folder on the scale without removing the folders
		/// themselves. Any failure is logged and rethrown as AccessViolationException after the
		/// letter is unmapped.
		/// </summary>
		public void DeleteFiles(int Balanza)
		{
			try 
			{
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_InitDelete + " " + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.TbMs_InitDelete + " " + Bal[Balanza].nBal);
				Check4Ping(Balanza);

				if (Bal[Balanza].lPing)
				{
					MapUnit(Unit2Map, Balanza);
					if (Bal[Balanza].lAccess)
					{	
						string Origen;
						try
						{
							foreach (string[] Dir in DirVector)
							{
								if (Dir[0]=="TRUE"&(Dir[1]!=System.String.Empty))
								{
									Origen = Unit2Map + ":\\" + Dir[2];
									DeleteDirectory(Origen, false);
								}
							}		
						}
						finally
						{
							// Frees the letter even when a deletion throws, so the next scale can be mapped.
							UnMapUnit(Unit2Map);
						}
					}
				}
				
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_EndDelete + " " + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.TbMs_EndDelete + " " + Bal[Balanza].nBal);
			}
			catch (Exception ex) 
			{
				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_ErrDelete + " " + Bal[Balanza].nBal);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.TbMs_ErrDelete + " " + Bal[Balanza].nBal);
				throw new AccessViolationException("Error deleting files", ex);			
			}
		}



		/// <summary>
		/// Runs DeleteFiles for each Bal index in order and asks the user after each failure
		/// whether to continue. A No sets iBal to 1000 to leave the loop, as in TransferFilesNet.
		/// </summary>
		public void DeleteFilesNet()
		{
			try
			{
				log.WriteLine (DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_InitDeleteNet);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.Log_InitDeleteNet);
                
                for (int iBal = 0; iBal < Bal.Length; iBal++)
                {
                    try
                    {
                        DeleteFiles(iBal);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                        if (MessageBox.Show(Recursos_Localizables.StringResources.Ms_ErrDeletingScale+ " " + Bal[iBal].nBal + "\r\n" + Recursos_Localizables.StringResources.Ms_Continue, "Error Transfer", MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            iBal = 1000;
                            log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_ErrDeleteNet);
                            log.WriteLine(Recursos_Localizables.StringResources.Log_UsrStopDelete);
                        }
                        ;
                    }
                }

			

				log.WriteLine(DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_EndDeleteNet);
				ProgLog.AppendText ("\r\n" + Recursos_Localizables.StringResources.Log_EndDeleteNet);
			}
			catch (Exception) 
			{
				log.WriteLine (DateTime.Now.ToString() + " "  + Recursos_Localizables.StringResources.Log_ErrDeleteNet);
				log.WriteLine("Deletion stopped");
			}
		}        
	}

}
