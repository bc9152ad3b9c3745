/*
 * Turns the process arguments into a launch mode and an optional file argument, and prints the
 * product banner and the usage text to the console. The constructor looks only at the first
 * argument, matched case-insensitively, so callers read LaunchMode, fica and error after
 * construction. error is set only when -send or -testconvresa has no second argument, and
 * LaunchMode then stays None. An absent or unknown first argument also leaves None, with no error.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using log4net;

namespace SytaTro
{
    public class CommandLineHelper
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(CommandLineHelper));

        public CommandLineLaunchMode LaunchMode { get; private set; }
        public string error { get; private set; }
        public string fica { get; private set; } // Fichier à envoyer

        /// <summary>
        /// Arguments after the second are ignored. For example, {"-SEND", "a.xml"} gives Send with
        /// fica "a.xml", while {"-send"} gives None with error set.
        /// </summary>
        public CommandLineHelper(string[] args)
        {
            // Set before the empty-args check so that an empty array, an unknown switch or a
            // missing file argument all end with None.
            LaunchMode = CommandLineLaunchMode.None;

            if (args.Length > 0)
            {
                switch (args[0].ToLower())
                {
                    case "-init":
                        LaunchMode = CommandLineLaunchMode.Init;
                        break;

                    case "-test":
                        LaunchMode = CommandLineLaunchMode.Test;
                        break;

                    case "-directories":
                        LaunchMode = CommandLineLaunchMode.Directories;
                        break;

                    case "-send":
                        // The file argument is required here; without it the mode is not switched,
                        // so callers must check error as well as LaunchMode.
                        if (args.Length >= 2)
                        {
                            LaunchMode = CommandLineLaunchMode.Send;
                            fica = args[1];
                        }
                        else
                        {
                            error = "Fichier a envoyer non spécifié !";
                        }
                        break;

                    case "-sendall":
                        LaunchMode = CommandLineLaunchMode.SendAll;
                        break;

                    case "-mail":
                        LaunchMode = CommandLineLaunchMode.Mail;
                        break;

                    case "-mailnoack":
                        LaunchMode = CommandLineLaunchMode.MailNoAck;
                        break;

                    case "-ping":
                        LaunchMode = CommandLineLaunchMode.Ping;
                        break;
                    case "-testconvresa":
                        if (args.Length >= 2)
                        {
                            LaunchMode = CommandLineLaunchMode.TestConvResa;
                            fica = args[1];
                        }
                        else
                        {
                            error = "Fichier a envoyer non spécifié !";
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The version is the file version of the entry assembly. The name is the product attribute
        /// of the calling assembly, or an empty string when that attribute is absent. The combined
        /// line goes to both the console and the log.
        /// </summary>
        public void echoProductName()
        {
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
            string cmdVersion = fileVersionInfo.FileVersion;

            var productAttributes = Assembly.GetCallingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            string cmdName = productAttributes.Length == 0 ? "" : ((AssemblyProductAttribute)productAttributes[0]).Product;

            var message = string.Format("{0} {1}", cmdName, cmdVersion);
            Console.WriteLine(message);
            log.Info(message);
        }

        /// <summary>
        /// Prints a fixed option list that does not depend on the parsed state.
        /// </summary>
        public void echoUsage()
        {
            Console.WriteLine();
            Console.WriteLine("Usage:\n");
            Console.WriteLine("    -init        Initialisation de la configuration");
            Console.WriteLine("    -test        Test de la configuration");
            Console.WriteLine("    -directories Création des répertoires");
            Console.WriteLine("    -send fica   Envoi du fichier <fica>");
            Console.WriteLine("    -sendall     Envoi des fichiers");
            Console.WriteLine("    -mail        Réception des mails");
            Console.WriteLine("    -ping        Ping du serveur");
            Console.WriteLine();
        }
    }
}
