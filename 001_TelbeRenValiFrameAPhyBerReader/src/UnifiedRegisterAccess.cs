/*
 * Reads and writes A-PHY register fields by running an external command line tool once per access.
 * Each public call checks that the field belongs to the register, builds an argument string from
 * display names, runs the tool and captures its standard output. It then deserializes that output
 * as a JSON ResultModel and throws InvalidOperationException with the reply's message when Success
 * is false. The tool path is fixed at construction and only checked for existence when a command
 * runs.
 */
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Utilities;
using TelbeRen.ValiFrame.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace TelbeRen.ValiFrame.APhyBerReader
{
    /// <summary>
    /// Provides access to a A-Phy Device register by a given Command Line Interface.
    /// </summary>
    /// <seealso cref="TelbeRen.ValiFrame.APhyBerReader.IUnifiedRegisterAccess" />
    public class UnifiedRegisterAccess : IUnifiedRegisterAccess
    {
        /// <summary>
        /// Path to the CLI executable; it is not validated until ExecuteAphyCliWithArguments runs.
        /// </summary>
        private readonly string m_APhyCliPath;
        private const string ArgumentPrefix = "--";

        /// <summary>
        /// Constructor for the IUnifiedRegisterAccessObject
        /// </summary>
        /// <param name="aPhyCliPath">The path of the A-PHY command line interface.</param>
        public UnifiedRegisterAccess(string aPhyCliPath)
        {
            m_APhyCliPath = aPhyCliPath;
        }

        #region Implementation of IUnifiedRegisterAccess

        /// <summary>
        /// Reads the value of a A-Phy register by the respective Command Line Interface
        /// </summary>
        /// <param name="register">The register.</param>
        /// <param name="field">The field.</param>
        /// <returns>The optional register value</returns>
        public long ReadFromRegister(RegistersE register, FieldsE field)
        {
            // Rejects a field whose RegisterAttribute names another register before any process is
            // started.
            Guard.ThrowIf.WrongField(register, field);
            var arguments = BuildArgumentChain(AccessTypeE.Read, new Dictionary<ArgumentsE, string>
            {
                { ArgumentsE.Register, register.GetDisplayName() },
                { ArgumentsE.Field, field.GetDisplayName() }
            });

            var result = ExecuteCliAndLog(arguments);

            // Only Success decides failure; ErrorCode is ignored, and Message alone is carried
            // into the exception.
            if (!result.Success)
            {
                throw new InvalidOperationException(result.Message);
            }
            return result.Value;
        }

        /// <summary>
        /// Writes a dedicated value to a given A-Phy register by the respective Command Line Interface
        /// </summary>
        /// <param name="register">The register.</param>
        /// <param name="field">The field.</param>
        /// <param name="value">The value.</param>
        public void WriteToRegister(RegistersE register, FieldsE field, uint value)
        {
            // Same field check as reads, so a mismatched pair never reaches the tool.
            Guard.ThrowIf.WrongField(register, field);
            // The value is sent as uppercase hex with no prefix or padding, so 255 becomes FF.
            var arguments = BuildArgumentChain(AccessTypeE.Write, new Dictionary<ArgumentsE, string>
            {
                { ArgumentsE.Register, register.GetDisplayName() },
                { ArgumentsE.Field, field.GetDisplayName() },
                { ArgumentsE.Value, value.ToString("X") }
            });

            var result = ExecuteCliAndLog(arguments);

            if (!result.Success)
            {
                throw new InvalidOperationException(result.Message);
            }
        }
        #endregion

        private ResultModel ExecuteCliAndLog(string arguments)
        {
            VFLogger.Instance.Info($"Executing Cli command {arguments}");
            var cliResult = ExecuteAphyCliWithArguments(arguments);
            var result = ParseResult(cliResult);
            // String interpolation calls ResultModel.ToString, so the log shows the reply
            // re-serialized as JSON.
            VFLogger.Instance.Info($"Cli output: {result}");
            return result;
        }

        /// <summary>
        /// Produces the access type's display name followed by one " --key value" pair per
        /// dictionary entry, in enumeration order. Keys use their display names, and values are
        /// appended as given, without quoting.
        /// </summary>
        internal string BuildArgumentChain(AccessTypeE accessType, Dictionary<ArgumentsE, string> arguments)
        {
            var stringBuilder = new StringBuilder(accessType.GetDisplayName());
            foreach (var argument in arguments)
            {
                stringBuilder.Append($" {ArgumentPrefix}{argument.Key.GetDisplayName()} {argument.Value}");
            }
            return stringBuilder.ToString();
        }

        private string ExecuteAphyCliWithArguments(string arguments)
        {
            // Fails through Guard when the configured path does not name an existing file.
            Guard.ThrowIf.FileDoesNotExist(m_APhyCliPath);

            var startInfo = new ProcessStartInfo(m_APhyCliPath, arguments)
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            var process = Process.Start(startInfo);
            if (process == null)
            {
                throw new InvalidOperationException(
                    $"A-PHY Commandline Interface failed executing with arguments: {arguments}");
            }

            // Standard output is read to its end before waiting for exit, so the child cannot
            // stall on a full output pipe while this side waits. Standard error is not redirected.
            var cliOutput = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return cliOutput;
        }

        internal ResultModel ParseResult(string result)
        {
            // The whole captured output is parsed as one ResultModel.
            return result.JsonDeserializeFromString<ResultModel>();
        }
    }
}
