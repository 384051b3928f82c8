namespace PluginInstaller
{
    using System;
    using System.Reflection;
    using System.Windows.Forms;
    using System.IO;

    /// <summary>
    /// Handles tasks that has to be done before the main program form can be run:
    /// - Establish exception handling for the entire application
    /// - Resolve assemblies from the application and lib folders
    /// </summary>
    public static class RunMain
    {
        #region ProgramEntryPoint
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        public static void Run(string[] parameters)
        {
            // Covers failures from startup and from RunForm itself; exceptions on the UI thread
            // after the loop starts go to Application_ThreadException instead.
            try
            {
                // Setup the assembly resolver
                System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

                // Setup the unhandled exception handler
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);

                // Standard Windows Forms application activation code
                Application.EnableVisualStyles();
                // Must run before the first window is created, or Windows Forms throws an
                // InvalidOperationException.
                Application.SetCompatibleTextRenderingDefault(false);

                // Both handlers are attached above so that assemblies needed by Form1 can already
                // be resolved here.
                RunForm(parameters);
            }
            catch (Exception ex)
            {
                HandleUnexpectedException(ex);
            }
        }
        #endregion

        #region RunForm
        /// <summary>
        /// Runs the main form
        /// </summary>
        private static void RunForm(string[] parameters)
        {
            System.Windows.Forms.Application.Run(new Form1(parameters));
        }
        #endregion

        #region CurrentDomain_AssemblyResolve
        /// <summary>
        /// Handles the AssemblyResolve event
        /// </summary>
        private static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string startupPath = Application.StartupPath;
            // Assembly display names look like "Name, Version=..., Culture=...", so only the text
            // before the first comma is kept as the file name.
            int commaIndex = args.Name.IndexOf(",");
            // A name without a comma is used whole, so "Foo" becomes "Foo.dll".
            string fileName = (commaIndex >= 0 ? args.Name.Substring(0, commaIndex) : args.Name) + ".dll";
            Assembly assemblyToReturn = null;

            // Check in root Folder
            string path = startupPath + "\\" + fileName;
            // Probing order is the program folder, then its lib subfolder, then the parent's lib
            // folder; the first file that loads wins.
            assemblyToReturn = LoadAssembly(path);
            if (assemblyToReturn != null)
            {
                return assemblyToReturn;
            }

            // Check in lib subfolder
            path = startupPath + "\\lib\\" + fileName;
            assemblyToReturn = LoadAssembly(path);
            if (assemblyToReturn != null)
            {
                return assemblyToReturn;
            }
            
            // Check in lib folder of the parent folder
            path = Directory.GetParent(startupPath).ToString() + "\\lib\\" + fileName;
            // The last probe's result is returned even when null, which tells the runtime the
            // assembly could not be resolved.
            assemblyToReturn = LoadAssembly(path);

            return assemblyToReturn;
        }
        #endregion

        #region LoadAssembly
        private static System.Reflection.Assembly LoadAssembly(String path)
        {
            try
            {
                // Avoid trying to load the assembly when the dll does not exist
                if (File.Exists(path))
                {
                	// LoadFrom loads into the load-from context, so dependencies of this assembly
                	// are probed next to it.
                	return Assembly.LoadFrom(path);
				}
			}
            catch (Exception)
            {
            }
            // A missing file and a failed load both give null so the caller moves on to the next
            // folder.
            return null;
        }
        #endregion

        #region Application_ThreadException
        /// <summary>
        /// Handles exceptions from the main message loop
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            try
            {
                // Errors raised while showing the dialog are swallowed so the handler never throws
                // back into the message loop.
                HandleUnexpectedException(e.Exception);
            }
            catch (Exception)
            {
			}
        }
        #endregion

        #region HandleUnexpectedException
        /// <summary>
        /// Handles unexpected exceptions
        /// </summary>
        private static void HandleUnexpectedException(Exception ex)
        {
            // Notify the user
            string txt = string.Format("Application was closed because of an Unhandled exception:\n\n{0}\n\nRestart application?", (ex != null && ex.Message != null) ? ex.Message : "Unknown");
            string caption = string.Format("Unexpected exception of {0}", Application.ProductName);

            // Answering No just returns; after a ThreadException the message loop keeps running.
            if (MessageBox.Show(txt, caption , MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
            {
				// Restart
				Application.Restart();
			}
        }
        #endregion

        #region GetAssemblyCompany
        /// <summary>
        /// Safely gets the assembly Company
        /// </summary>
        public static string GetAssemblyCompany()
        {
            try
            {
				// Finds the attribute and converts the type
				return ((System.Reflection.AssemblyCompanyAttribute)(System.Attribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof(System.Reflection.AssemblyCompanyAttribute), false))).Company;
			}
			catch
			{
				// Returned both when the call throws and when the attribute is absent, since the
				// cast result is then null and reading Company throws.
				return "N/A";
			}
		}
        #endregion
    }
}
