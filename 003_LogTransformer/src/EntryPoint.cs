/*
 * Converts a text log into an indented JSON file of entries. Main passes the parsed input path and
 * optional output path to TransformLogToJson. That method starts a new entry at each line matching
 * m_LogEntryStartFormat and appends every other line to the latest entry's Messages. The result is
 * serialized through JsonTextWriterAlwaysCrlf, so line breaks are CRLF on every platform.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CommandLine;
using Newtonsoft.Json;

namespace LogTransformer {
	public class EntryPoint {
		private sealed class Options {
			[Value(index: 0, Required = true, HelpText = "Log file to transform to JSON.")]
			public string Input { get; set; }

			[Option('o', "output", Required = false, HelpText = "Where the JSON file should be saved (optional).")]
			public string Output { get; set; }
		}

		public static void Main(string[] args) {
			// Parse arguments
			CommandLine.Parser.Default.ParseArguments<Options>(args)
				.WithParsed(opts => TransformLogToJson(opts.Input, opts.Output));
		}

		// Regex that matches the first lines of entries
		static readonly Regex m_LogEntryStartFormat = new Regex(@"^([0-9][0-9][0-9][0-9]-[0-9][0-9]-[0-9][0-9]T[0-9][0-9]:[0-9][0-9]:[0-9][0-9])\t(Tracing|Internal|Context|Info|Progress|Warning|Critical) *\t(.*)$", RegexOptions.Compiled);

		// Log entry in JSON format
		sealed class LogAsJsonEntry {
			public string Date { get; set; }
			public string Severity { get; set; }
			public List<string> Messages { get; set; } = new List<string>();
		}

		// Whole log in JSON format
		sealed class LogAsJson {
			public List<LogAsJsonEntry> Entries { get; set; } = new List<LogAsJsonEntry>();
		}

		public static void TransformLogToJson(string inputPath, string outputPath = null) {
			// With no output path given, for example app.log is written to app.log.json beside it.
			outputPath = string.IsNullOrEmpty(outputPath) ? inputPath + ".json" : outputPath;

			// Read all log file lines
			string[] fileLines;
			// FileShare.ReadWrite lets the log be read while another process still has it open for
			// writing.
			using (FileStream fileStream = File.Open(inputPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (StreamReader reader = new StreamReader(fileStream)) {
				// Splitting on CR and LF separately turns each CRLF into an empty piece, which
				// RemoveEmptyEntries drops along with genuinely blank lines, so blank lines never
				// reach Messages.
				fileLines = reader.ReadToEnd().Split(new[] { "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			}

			// Convert to JSON object
			var jsonLog = new LogAsJson();
			foreach (var line in fileLines) {
				// See if this is an entry start
				var match = m_LogEntryStartFormat.Match(line);
				if (match.Success) {
					// Group 3 is the text after the second tab; it becomes the first message, and
					// later non-matching lines are appended after it.
					var entry = new LogAsJsonEntry {
						Date = match.Groups[1].Value,
						Severity = match.Groups[2].Value,
						Messages = new List<string> { match.Groups[3].Value }
					};
					jsonLog.Entries.Add(entry);
				}
				// This is a message body
				else {
					// There wasn't even any starting entry
					if (!jsonLog.Entries.Any()) {
						// The placeholder collects lines that precede the first matching line, so
						// Last() below never runs on an empty list.
						jsonLog.Entries.Add(new LogAsJsonEntry {
							Date = "?",
							Severity = "?"
						});
					}

					jsonLog.Entries.Last().Messages.Add(line);
				}
			}

			// Save JSON
			using (StreamWriter file = new StreamWriter(outputPath))
			using (var writer = new JsonTextWriterAlwaysCrlf(file)) {
				var jsonSerializer = new JsonSerializer {
					Formatting = Newtonsoft.Json.Formatting.Indented
				};
				jsonSerializer.Serialize(writer, jsonLog);
			}
		}
	}

	/// <summary>
	/// Version of JsonTextWriter that always writes CRLF
	/// </summary>
	public class JsonTextWriterAlwaysCrlf : JsonTextWriter {
		public JsonTextWriterAlwaysCrlf(TextWriter textWriter) : base(textWriter) {
		}

		protected override void WriteIndent() {
			if (Formatting != Newtonsoft.Json.Formatting.Indented)
				return;

			// Writes CRLF directly, then Top * Indentation spaces, for example 4 at depth 2 with
			// indentation 2; output that is not indented gets no breaks at all.
			WriteWhitespace("\r\n");
			for (int i = 0, count = Top * Indentation; i < count; i++)
				WriteIndentSpace();
		}
	}
}
