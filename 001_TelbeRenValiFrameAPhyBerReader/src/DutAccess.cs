using System;
using System.Diagnostics;
using TelbeRen.ValiFrame.Logging;

namespace TelbeRen.ValiFrame.APhyBerReader
{
    /// <summary>
    ///     Interface to host the host application to access the A-Phy DUT.
    /// </summary>
    public class DutAccess
    {
        /// <summary>
        ///     The path where the host applications are stored.
        /// </summary>
        public string HostPath { get; }

        public static VFLogger Logger => VFLogger.Instance;

        /// <summary>
        ///     Initializes a new instance of the <see cref="DutAccess" /> class.
        /// </summary>
        /// <param name="hostPath">The path where the host applications are stored.</param>
        public DutAccess(string hostPath)
        {
            HostPath = hostPath;
        }

        /// <summary>
        ///     Call the given host with the respective parameters to access the APHY IC.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns>Result of host call.</returns>
        public string RunHost(string hostName, string parameters)
        {
            string output = string.Empty;

            // specify process resources
            var processInfo =
                new ProcessStartInfo(Environment.SystemDirectory + "\\cmd.exe", "/c " + hostName)
                {
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WorkingDirectory = HostPath
                };
            processInfo.Arguments += " " + parameters;

            // start the process
            Logger.Internal("Running Host: '" + (HostPath + "\\" + hostName + " " + parameters).Trim() + "'");
            var process = Process.Start(processInfo);
            if (process != null)
            {
                process.WaitForExit();
                output = process.StandardOutput.ReadToEnd();
                output = output.Replace('\n', ' ').Replace('\r', ' ').Trim();
                Logger.Internal("Host output: " + output);
                if (!process.HasExited)
                {
                    Logger.Internal("Host " + hostName + " is still running while evaluating the output");
                    process.WaitForExit(2000);
                }

                var errorOut = process.StandardError;
                if (!errorOut.EndOfStream)
                {
                    var error = errorOut.ReadToEnd();
                    error = error.Replace("\n", "; ").Trim();
                    if (!string.IsNullOrEmpty(error.Replace("; ", "").Trim()))
                    {
                        Logger.Warning(error);
                    }
                }
            }

            return output;
        }


        /// <summary>
        ///     Writes the given data to the specified register.
        /// </summary>
        /// <param name="aphyHost">The interface to the host application.</param>
        /// <param name="data">The data to write.</param>
        /// <returns>The status reported by the host.</returns>
        public string RegisterWrite(IAPhyHost aphyHost, string data)
        {
            System.Threading.Thread.Sleep(200);
            var result = RunHost(aphyHost.Executable, aphyHost.WriteParameters(data));
            var output = aphyHost.ParseResultValue(result);

            if (string.IsNullOrEmpty(output[0]))
            {
                throw new System.IO.IOException(result);
            }

            Logger.Info("Host output : " + output[0]);
            return output[0];
        }

        /// <summary>
        ///     Reads the specified register.
        /// </summary>
        /// <param name="aphyHost">The interface to the host application.</param>
        /// <returns>The register value read.</returns>
        public string RegisterRead(IAPhyHost aphyHost)
        {
            System.Threading.Thread.Sleep(200);
            var result = RunHost(aphyHost.Executable, aphyHost.ReadParameters());
            var output = aphyHost.ParseResultValue(result);

            if (string.IsNullOrEmpty(output[1]))
            {
                throw new System.IO.IOException(result);
            }

            Logger.Info("Host output : 0x" + output[1]);
            return output[1];
        }
    }
}
