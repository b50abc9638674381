/*
 * Models a modular SCPI instrument as module objects keyed by slot, built by parsing an option
 * string and a channel-identifier listing. Channels from every module go into an all-channels
 * list, and each module then picks an active subset; every channel lookup reads from the active
 * subset. The constructor builds these structures from built-in offline descriptions, so lookups
 * work before connecting. ConnectSpecific rebuilds them from the live instrument's answers and
 * connects every channel. Pattern, sequence, group, state and license methods send SCPI text
 * through the base class, and many return a fixed fallback when not connected. Sequence and
 * pattern writes end by polling until the first data-out channel reports running, while Preset,
 * mux switching and state recall rebuild the active-channel list afterwards.
 */
using TelbeRen.ValiFrame;
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Serialization;
using TelbeRen.ValiFrame.VisaInstrument;
using TelbeRen.ValiFrame.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// The module dictionary and the two channel lists below are the shared state behind every
    /// method; they are rebuilt together by CreateModulesAndChannels and must be refilled in that
    /// order (modules, all channels, active channels).
    /// </summary>
    public class CyroDex : VFVisaInstrument, IVFInstrumentWithChannels
    {
        /// <summary>
        /// Keyed by module identifier (slot) and kept sorted, so module iteration, AllModulesString
        /// and the order of both channel lists follow key order; index-based channel getters
        /// therefore count channels in this order.
        /// </summary>
        private readonly SortedDictionary<string, M8000Module> m_Modules = new SortedDictionary<string, M8000Module>();
        /// <summary>
        /// Every channel of every module, whether active or not; Connect, Disconnect and Preset
        /// iterate this list, so inactive channels are handled too.
        /// </summary>
        private readonly List<CyroDexChannel> m_AllChannels = new List<CyroDexChannel>();
        /// <summary>
        /// Subset of m_AllChannels chosen by each module; all lookups, counts and the Channels
        /// property read this list, so it must be rebuilt whenever module state can change which
        /// channels are active.
        /// </summary>
        private readonly List<CyroDexChannel> m_ActiveChannels = new List<CyroDexChannel>();
        /// <summary>
        /// Prefix prepended to the pattern name by the three-argument SetPattern, so file patterns
        /// land under this memory location.
        /// </summary>
        private readonly string m_DefaultPatternPath = "current:";

        /// <summary>
        /// CheckModules compares each module's exact runtime type with this list via
        /// Contains(GetType()), so a subclass of a listed type is not accepted unless listed
        /// itself; derived instrument families override this list.
        /// </summary>
        protected virtual IEnumerable<Type> SupportedModuleTypes { get; } = new List<Type>()
        {
            typeof(M8041AModule),
            typeof(M8051AModule),
            typeof(M8062AModule)
        };

        /// <summary>
        /// Default upper bound for WaitForRunning after sequence and pattern writes and during
        /// Preset; each wait polls every 100 ms, so 20 s allows about 200 polls.
        /// </summary>
        public TimeSpan RunningStateTimeOut { get; set; } = TimeSpan.FromSeconds(20);

        /// <summary>
        /// Drives SymbolWidth and the minimum symbol count in SetPattern; Preset sets it back to
        /// _80 locally without sending anything to the instrument.
        /// </summary>
        public M8000GranularityE Granularity { get; set; } = M8000GranularityE._80;

        /// <summary>
        /// SCPI wrapper used for batched pattern transactions and file transfers; created in the
        /// constructor before any module is built.
        /// </summary>
        private readonly M8000RootScpiWrapperGroup m_ScpiChannel;

        /// <summary>
        /// Sequence names containing this or the data-in prefix survive
        /// DeleteSequencesNotFromValiFrame; only the data-in prefix is used by
        /// GetDataInSequenceNames.
        /// </summary>
        public string DataOutSequenceNamePrefix { get; } = "VFDataOutSequence";
        public string DataInSequenceNamePrefix { get; } = "VFDataInSequence";

        /// <summary>
        /// Parameterless constructor passes a fixed default model string to the protected
        /// constructor.
        /// </summary>
        public CyroDex() : this("Keysight M8020A J-BERT")
        {
        }

        /// <summary>
        /// Derived classes pass their own model string here; the offline modules are built at the
        /// end of construction, so channel getters return offline channel objects before any
        /// connection.
        /// </summary>
        protected CyroDex(string instrument) : base(instrument)
        {
            m_company.Value = "Keysight Technologies";
            m_model.Value = instrument;
            // The SCPI wrapper is created before the offline modules are built, so it already
            // exists while construction finishes.
            m_ScpiChannel = new M8000RootScpiWrapperGroup(this);
            // Calls the virtual OfflineOptionsAndIdentifiers during base construction, so an
            // override runs before the derived constructor body and cannot rely on state that body
            // sets.
            CreateOfflineModulesAndChannels();
        }

        /// <summary>
        /// Returns the live active-channel list itself, so callers see later rebuilds rather than a
        /// snapshot.
        /// </summary>
        public IEnumerable<IVFInstrument> Channels
        {
            get { return m_ActiveChannels; }
        }

        /// <summary>
        /// Default offline layout of three modules in slots M1, M2 and M3; each tuple holds one
        /// module's option fragment and identifier fragment, later joined by
        /// GetOfflineOptionsAndIdentifiers.
        /// </summary>
        protected virtual IEnumerable<(string options, string identifiers)> OfflineOptionsAndIdentifiers
        {
            get
            {
                yield return M8041AModule.GetOfflineOptionsAndIdentifiers("M1");
                yield return M8051AModule.GetOfflineOptionsAndIdentifiers("M2");
                yield return M8062AModule.GetOfflineOptionsAndIdentifiers("M3");
            }
        }

        /// <summary>
        /// Joins module names with "_" in sorted identifier order; with no modules it is an empty
        /// string.
        /// </summary>
        public string AllModulesString => String.Join("_", m_Modules.Values.Select(module => module.Name));

        /// <summary>
        /// Each access builds a new parameter wrapper around the command, so holding the returned
        /// object is not required between uses.
        /// </summary>
        public IInstrumentParameter<double> EventStatusEnable => new ScpiParameterWithRange<double>(this, "*ESE", 0.0, 0.0, 0.0);

        public IInstrumentParameter<int> EventStatusRegister => new ScpiParameterWithRange<int>(this, "*ESR", 0, 0, 0);

        /// <summary>
        /// Creates a new action each access; invoking it sends the *OPC command.
        /// </summary>
        public Action OperationCompleteCommand => ScpiCommand.Create(this, "*OPC");

        /// <summary>
        /// Both this and OperationComplete create a boolean query on *OPC each time they are read.
        /// </summary>
        public Func<bool> IsOperationComplete => ScpiQuery.Create<bool>(this, "*OPC");

        public Func<bool> OperationComplete => ScpiQuery.Create<bool>(this, "*OPC");

        public IInstrumentParameter<int> StatusByte => new ScpiParameterWithRange<int>(this, "*STB", 0, 0, 0);

        /// <summary>
        /// Set only in ConnectSpecific from the model string; it selects the XML namespace used in
        /// every generated sequence.
        /// </summary>
        private M8070VersionE M8070Version { get; set; }

        /// <summary>
        /// Selects the sequence XML namespace from the detected software version; any value other
        /// than the two handled ones throws NotSupportedException, which also makes
        /// SequenceXmlHeader and every sequence template throw.
        /// </summary>
        public string M8070XmlNamespace
        {
            get
            {
                switch (M8070Version)
                {
                    case M8070VersionE.M8070A:
                        return "http://www.agilent.com/schemas/M8000/DataSequence";
                    case M8070VersionE.M8070B:
                        return "http://www.keysight.com/schemas/M8000/DataSequence";
                    default:
                        throw new NotSupportedException(M8070Version.ToString());
                }
            }
        }

        /// <summary>
        /// Becomes true in ConnectSpecific once an active simulation channel exists; nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool SimulationMode { get; private set; }

        /// <summary>
        /// Query wrapper returning sequence names as an array; CreateSequenceEntry uses it and
        /// trims quotes from each entry.
        /// </summary>
        public Func<string[]> GetSequenceNames => ScpiQuery.Create<string[]>(this, ":DATA:SEQ:NAM", null);

        /// <summary>
        /// Maps the granularity to the symbolWidth written into sequence XML; for example _80 gives
        /// 10 and _66 gives 66, while _64 and any unlisted value give 1, which DummySequence treats
        /// as "omit the element".
        /// </summary>
        public int SymbolWidth
        {
            get
            {
                switch (Granularity)
                {
                    case M8000GranularityE._64: return 1;
                    case M8000GranularityE._66: return 66;
                    case M8000GranularityE._80: return 10;
                    case M8000GranularityE._130: return 130;
                    case M8000GranularityE._132: return 132;
                    default: return 1;
                }
            }
        }

        /// <summary>
        /// Chooses the version by substring: a model containing "M8070A" is checked first, then
        /// "M8070B"; a model with neither throws, which ConnectSpecific wraps into its connection
        /// error.
        /// </summary>
        private M8070VersionE GetM8070Version(string model)
        {
            if (model.Contains("M8070A"))
            {
                return M8070VersionE.M8070A;
            }
            if (model.Contains("M8070B"))
            {
                return M8070VersionE.M8070B;
            }
            throw new NotSupportedException(model);
        }

        /// <summary>
        /// Rebuilds all module and channel state from an option string such as "(M1-X,a,b)(M2-Y)"
        /// and an identifier list such as "(M1.P,M2.Q)"; used both offline and after connecting.
        /// </summary>
        internal void CreateModulesAndChannels(string options, string channelIdentifiers)
        {
            // Modules are cleared first, so an empty option string leaves no modules while the
            // channel lists keep their previous contents.
            m_Modules.Clear();
            // Splitting on both parentheses yields one "slot-name,option,..." string per module;
            // for "(M1-X,a,b)(M2-Y)" that is "M1-X,a,b" and "M2-Y".
            var moduleStrings = options.Split(new[] { '(', ')' }, StringSplitOptions.RemoveEmptyEntries);
            if (moduleStrings.Length == 0)
            {
                Log.Warning("No Module Found. Check installed modules and licenses of the M8070.");
                return;
            }

            // Groups channel identifiers by module slot so each module receives only its own
            // channel names.
            var channelIdentifiersDictionary = ParseChannelIdentifiers(channelIdentifiers);
            var modules = CreateModules(moduleStrings, channelIdentifiersDictionary);
            foreach (var module in modules)
            {
                m_Modules.Add(module.Identifier, module);
            }
            // Throws if any created module type is not in SupportedModuleTypes; the module
            // dictionary already holds the modules at that point.
            CheckModules();
            // All channels must be collected before the active list, since each module selects its
            // active channels from m_AllChannels.
            CreateAllChannelsList();
            CreateActiveChannelsList();
        }

        /// <summary>
        /// Turns "(M1.B,M1.A,M2.C)" into M1 → [A, B] and M2 → [C]; the list is sorted before
        /// grouping, so channel names per module come out in sorted order.
        /// </summary>
        internal static Dictionary<string, List<string>> ParseChannelIdentifiers(string channelIdentifiers)
        {
            var dictionary = new Dictionary<string, List<string>>();
            // Trim only removes parentheses at the ends, so one outer pair is expected around the
            // whole list.
            channelIdentifiers = channelIdentifiers.Trim(new[] { '(', ')' });
            // Empty entries from doubled or trailing commas are dropped here.
            var identifierList = new List<string>(channelIdentifiers.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            identifierList.Sort();
            foreach (var identifier in identifierList)
            {
                var id = identifier.Split(new[] { '.' });
                // Entries without exactly one dot (for example "M1" or "M1.A.B") are silently
                // skipped.
                if (id.Length == 2)
                {
                    var moduleIdentifier = id[0];
                    var channelIdentifier = id[1];
                    if (!dictionary.ContainsKey(moduleIdentifier))
                    {
                        dictionary.Add(moduleIdentifier, new List<string>());
                    }
                    dictionary[moduleIdentifier].Add(channelIdentifier);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Builds one module per option string, skipping names that are not M8000ModuleTypeE values
        /// and types the factory returns null for; each skip only logs a warning.
        /// </summary>
        private IEnumerable<M8000Module> CreateModules(string[] moduleStrings, Dictionary<string, List<string>> channelIdentifiersDictionary)
        {
            var modules = new List<M8000Module>();
            foreach (var moduleString in moduleStrings)
            {
                // The first comma-separated part is "slot-name" and the rest are option codes;
                // "M1-X,a,b" gives slot M1, name X and options a, b.
                var parts = moduleString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                var nameParts = parts[0].Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                var slot = nameParts[0];
                var moduleName = nameParts[1];
                if (!VFUtilities.TryParseEnum(moduleName, out M8000ModuleTypeE moduleType))
                {
                    Log.Warning($"Ignoring unknown module {moduleName}.");
                    continue;
                }
                var options = new List<string>(parts.Skip(1));
                // Every module slot must appear in the parsed identifiers; the Dictionary indexer
                // throws KeyNotFoundException for a slot without any identifier.
                var channelIdentifiers = channelIdentifiersDictionary[slot];

                // The factory receives the owning instrument, slot, option codes and channel
                // names, and the module creates its own channels from them.
                var module = M8000ModuleFactory.CreateModule(moduleType, this, slot, options, channelIdentifiers);

                if (module == null)
                {
                    Log.Warning($"Ignoring not supported module {moduleType}.");
                    continue;
                }

                modules.Add(module);
            }
            return modules;
        }

        /// <summary>
        /// Fails the whole module setup with one exception naming every module whose type is not
        /// supported, instead of dropping those modules.
        /// </summary>
        private void CheckModules()
        {
            // Lazy query; it is evaluated by Any and again by Select, both against the same
            // dictionary contents.
            var unsupportedModules = m_Modules.Values.Where(module => !SupportedModuleTypes.Contains(module.GetType()));
            if (unsupportedModules.Any())
            {
                var names = unsupportedModules.Select(module => module.Name);
                throw new Exception($"Instrument '{Name}' does not support module type(s) '{string.Join(", ", names)}'.");
            }
        }

        /// <summary>
        /// Non-throwing form of the CheckModules test; All returns true when there are no modules.
        /// </summary>
        protected bool CorrectModulesForFamilyAvailable()
        {
            return m_Modules.Values.All(module => SupportedModuleTypes.Contains(module.GetType()));
        }

        /// <summary>
        /// Returns (identifier, name) pairs in sorted identifier order.
        /// </summary>
        public List<SerializableTuple<string, string>> GetModuleIdentifiersAndNames()
        {
            return m_Modules.Values
                .Select(_module => new SerializableTuple<string, string>(_module.Identifier, _module.Name))
                .ToList();
        }

        /// <summary>
        /// Only active channels implementing IM8000DataOutChannel are listed, in active-list order.
        /// </summary>
        public List<string> GetAllDataOutChannelIdentifiers()
        {
            return GetAllChannels<IM8000DataOutChannel>().Select(ch => ch.Identifier).ToList();
        }
        /// <summary>
        /// Opens the sequenceDefinition root element and version element but does not close the
        /// root; every caller must append its content and the closing tag. Reading it throws if the
        /// version namespace is unsupported.
        /// </summary>
        public string SequenceXmlHeader
        {
            get
            {
                return $"<?xml version=\"1.0\" encoding=\"utf-16\"?>" +
                    $"<sequenceDefinition xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"" +
                    $" xmlns=\"{M8070XmlNamespace}\">" +
                    $"  <version>1.0.0</version>";
            }
        }

        /// <summary>
        /// Empty sequence for the current granularity; symbolWidth is written only when SymbolWidth
        /// is not 1, so with the default _80 the element holds 10.
        /// </summary>
        public string DummySequence
        {
            get
            {
                var sequence = new StringBuilder(SequenceXmlHeader);
                if (SymbolWidth != 1)
                {
                    sequence.Append($"  <symbolWidth>{SymbolWidth}</symbolWidth>");
                }
                sequence.Append("  <sequence>");
                sequence.Append("  </sequence>");
                sequence.Append("</sequenceDefinition>");
                return sequence.ToString();
            }
        }

        /// <summary>
        /// LtssmConfiguration must be set before reading this, because its ElementName is used and
        /// Preset sets it to null.
        /// </summary>
        public string DummyAnalyzerLtssmSequence
        {
            get
            {
                // The Replace call binds to the phyProtocol fragment only, so underscores become
                // spaces in the protocol name but nowhere else in the XML.
                return SequenceXmlHeader +
                       $"<phyProtocol name=\"{PhyProtocol}\" />".Replace("_", " ") +
                       $" <linkTrainingConfigurations>" +
                       $"   <{LtssmConfiguration.ElementName}/>" +
                       $"  </linkTrainingConfigurations>" +
                       $"  <symbolWidth>{SymbolWidth}</symbolWidth>" +
                       $"  <sequence>" +
                       $"  </sequence>" +
                       $"</sequenceDefinition>";
            }
        }

        /// <summary>
        /// One loop of a 128-symbol block of static zero; unlike DummySequence it always writes
        /// symbolWidth, even when it is 1.
        /// </summary>
        public string StaticZeroSequence
        {
            get
            {
                return SequenceXmlHeader +
                    $"  <symbolWidth>{SymbolWidth}</symbolWidth>" +
                    $"  <sequence>" +
                    $"   <loop>" +
                    $"    <block length=\"128\">" +
                    $"     <static value=\"0\"/>" +
                    $"    </block>" +
                    $"   </loop>" +
                    $"  </sequence>" +
                    $"</sequenceDefinition>";
            }
        }

        /// <summary>
        /// Plain settings holders; nothing in this class sends FecSetting, PhyProtocol or
        /// SequenceControl to the instrument, and Preset resets only LtssmConfiguration and
        /// SequenceControl.
        /// </summary>
        public M8000FecSettings FecSetting { get; set; }

        public M8000PhyProtocol PhyProtocol { get; set; }

        /// <summary>
        /// Changed only by UpdateCurrentSequencesCodingConfiguration and Preset; the update
        /// compares against it to skip rewriting sequences when the preset is unchanged.
        /// </summary>
        public JBertSymbolFramePresetE SymbolPreset { get; private set; }

        public ILtssmConfiguration LtssmConfiguration { get; set; }

        public M8000SequenceControl SequenceControl { get; set; }

        /// <summary>
        /// Rebuilds modules from either the caller's tuples or the class's own offline description,
        /// using the same parsing as a live connection.
        /// </summary>
        public void CreateOfflineModulesAndChannels(IEnumerable<(string, string)> providedOfflineOptionsAndIdentifiers = null)
        {
            string options;
            string identifiers;
            if (providedOfflineOptionsAndIdentifiers == null)
            {
                (options, identifiers) = GetOfflineOptionsAndIdentifiers(OfflineOptionsAndIdentifiers);
            }
            else
            {
                (options, identifiers) = GetOfflineOptionsAndIdentifiers(providedOfflineOptionsAndIdentifiers);
            }
            CreateModulesAndChannels(options, identifiers);
        }

        /// <summary>
        /// Combines per-module tuples into the two strings CreateModulesAndChannels parses; the
        /// sequence is enumerated twice, once per string.
        /// </summary>
        internal static (string options, string identifiers) GetOfflineOptionsAndIdentifiers(IEnumerable<(string options, string identifiers)> modules)
        {
            var options = FormatOfflineOptions(modules);
            var identifiers = FormatOfflineIdentifiers(modules);
            return (options, identifiers);
        }

        /// <summary>
        /// Option fragments are concatenated without separators, so each fragment must carry its
        /// own parentheses, e.g. "(M1-X)" + "(M2-Y)".
        /// </summary>
        internal static string FormatOfflineOptions(IEnumerable<(string options, string identifiers)> modules)
        {
            return String.Join("", modules.Select(m => m.options));
        }

        /// <summary>
        /// Identifier fragments are joined with commas and wrapped in one pair of parentheses, e.g.
        /// "M1.A" and "M2.B" give "(M1.A,M2.B)".
        /// </summary>
        internal static string FormatOfflineIdentifiers(IEnumerable<(string options, string identifiers)> modules)
        {
            return "(" + String.Join(",", modules.Select(m => m.identifiers)) + ")";
        }

        /// <summary>
        /// Connects in a fixed order: address rewrite, base connection, version detection from
        /// Model, module rebuild from live queries, simulation detection, then connection of every
        /// channel.
        /// </summary>
        protected override void ConnectSpecific(string address, TimeSpan timeOut, bool queryIdentity, bool performReset)
        {
            try
            {
                // Resource strings using an inst session are rewritten to hislip before the base
                // class opens them.
                address = EnsureHislipConnection(address);

                base.ConnectSpecific(address, timeOut, queryIdentity, performReset);
                // Model is read after the base connection; an unsupported model throws here,
                // before any module is rebuilt.
                M8070Version = GetM8070Version(Model);
                // The option string is kept in m_Options as well as parsed below.
                m_Options = QueryString("*OPT?");
                var identifiers = QueryString(":SYST:INF:IDEN?");
                // Replaces the offline modules and channels with ones built from the instrument's
                // answers.
                CreateModulesAndChannels(m_Options, identifiers);
                foreach (var module in m_Modules.Values)
                {
                    module.LogModuleIdentityAndOptions();
                }
                // A simulation channel at index 0 in the active list marks the whole system as
                // simulated.
                if (GetSimulationChannel(0) != null)
                {
                    SimulationMode = true;
                }
                // Connects every channel, active or not, after module rebuild so the channel
                // objects are the fresh ones.
                foreach (var channel in m_AllChannels)
                {
                    channel.Connect();
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown with a fixed prefix and the original exception as inner
                // exception, so callers see a single exception type.
                throw new Exception("Could not connect to M8000 system. " + e.Message, e);
            }
        }

        /// <summary>
        /// Rewrites a VISA resource string of the form "...::instN::..." to "...::hislipN::...",
        /// keeping the number; "::inst0::" becomes "::hislip0::". Other strings are returned
        /// unchanged.
        /// </summary>
        internal string EnsureHislipConnection(string address)
        {
            if (Regex.IsMatch(address, @"\w*::inst\d+::\w*", RegexOptions.None, VFGlobals.Globals.DefaultRegexTimeout))
            {
                Log.Warning($"{Name} address contains inst. This connection type is not supported by {Name}. Please change connection type to hislip. Meanwhile hislip is used to connect to {Name}");
                // Group 2 keeps the digits and trailing "::", so only the session keyword changes.
                return Regex.Replace(address, @"(::inst)(\d+::)", "::hislip$2", RegexOptions.None, VFGlobals.Globals.DefaultRegexTimeout);
            }
            return address;
        }

        /// <summary>
        /// Channels are disconnected before the base connection closes, so they can still talk to
        /// the instrument while shutting down.
        /// </summary>
        public override void Disconnect()
        {
            foreach (var channel in m_AllChannels)
            {
                channel.Disconnect();
            }
            base.Disconnect();
        }

        /// <summary>
        /// True if any module reports the option installed; false when there are no modules.
        /// </summary>
        public bool IsOptionInstalled(M8000OptionE option)
        {
            return m_Modules.Values.Any(module => module.IsOptionInstalled(option));
        }

        /// <summary>
        /// Lists names of host licenses whose text says installed and whose expiry date is today or
        /// later; returns an empty array when offline or when the query throws.
        /// </summary>
        public string[] GetHostLicenses()
        {
            List<string> hostLicenses = new List<string>();

            if (!Connected)
            {
                return hostLicenses.ToArray();
            }

            string licensesAll;

            try
            {
                licensesAll = QueryString(":SYST:INF:LIC:HOST:LIST?");
            }
            catch (Exception)
            {
                return hostLicenses.ToArray();
            }

            // Each "(" starts one license entry; pieces with no recognizable date, including any
            // text before the first "(", are skipped.
            string[] singleLicenseInfo = licensesAll.Split(new[] { '(' });

            // pattern1 matches day.month.year dates with dots, parsed with the de-DE culture;
            // pattern2 matches slash dates, parsed with the invariant culture (month/day/year).
            string pattern1 = @"\d{1,2}\.\d{1,2}\.\d{4}";
            string pattern2 = @"\d{1,2}\/\d{1,2}\/\d{4}";
            foreach (var license in singleLicenseInfo)
            {
                var valueMatch = Regex.Match(license, pattern1, RegexOptions.None, VFGlobals.Globals.DefaultRegexTimeout);
                if (valueMatch.Length > 0)
                {
                    // A date that fails to parse leaves DateTime.MinValue, which compares earlier
                    // than now, so that entry is skipped.
                    DateTime.TryParse(valueMatch.Value, CultureInfo.CreateSpecificCulture("de-DE"), DateTimeStyles.None, out var expirationDate);
                    if (DateTime.Compare(expirationDate, DateTime.Now) >= 0)
                    {
                        // Splitting on quote characters with empty entries removed makes element 0
                        // the text before the first quote or, when the entry starts with a quote,
                        // the first quoted value, which is taken as the license name.
                        var splittedLicense = license.Split(new string[] { "\"" }, StringSplitOptions.RemoveEmptyEntries);
                        string lowerLicense = license.ToLower();
                        // The "not installed" test is needed because that text also contains
                        // "installed"; the check is case-insensitive through ToLower.
                        if (!lowerLicense.Contains("not installed") && lowerLicense.Contains("installed"))
                        {
                            hostLicenses.Add(splittedLicense[0]);
                        }
                    }
                }
                else
                {
                    valueMatch = Regex.Match(license, pattern2);
                    if (valueMatch.Length > 0)
                    {
                        DateTime.TryParse(valueMatch.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var expirationDate);
                        if (DateTime.Compare(expirationDate, DateTime.Now) >= 0)
                        {
                            var splittedLicense = license.Split(new string[] { "\"" }, StringSplitOptions.RemoveEmptyEntries);
                            string lowerLicense = license.ToLower();
                            if (!lowerLicense.Contains("not installed") && lowerLicense.Contains("installed"))
                            {
                                hostLicenses.Add(splittedLicense[0]);
                            }
                        }
                    }
                }
            }
            return hostLicenses.ToArray();
        }

        /// <summary>
        /// Asks for the pattern catalog at a memory path and checks for an exact name among entries
        /// split on commas and quotes.
        /// </summary>
        public bool IsPatternAvailableInMemory(string patternPathInMemory, string patternName)
        {
            return QueryString(string.Format(":DATA:PATT:CAT? '{0}'", patternPathInMemory))
                .Split(new[] { ',', '"' }, StringSplitOptions.RemoveEmptyEntries)
                .Contains(patternName);
        }

        /// <summary>
        /// Offline calls do nothing; otherwise the file's data section is uploaded under its file
        /// name.
        /// </summary>
        public void LoadPatternFromFile(string filePath)
        {
            if (!Connected)
            {
                return;
            }

            GetPatternDataFromFile(filePath, out var pattern, out var format);

            // Every ".ptrn" occurrence is removed from the file name, so "abc.ptrn" becomes
            // pattern "abc".
            var patternName = Path.GetFileName(filePath);
            patternName = patternName.Replace(".ptrn", "");

            SetPattern(pattern, patternName, format);
        }

        /// <summary>
        /// Uploads with SIGned encoding and mask and squelch off, under the default path prefix;
        /// the symbol count is never below the numeric granularity value.
        /// </summary>
        public void SetPattern(string pattern, string patternName, PatternFormatE format)
        {
            // In format hex one character represents one symbol by 4 bits, so hexadecimal nummer ABC has the same length as binary 101010111100
            var numberOfSybols = format == PatternFormatE.Bin ? pattern.Length :  pattern.Length*4;

            // Short patterns are padded up to one granularity unit by declaring that many symbols;
            // the data sent is still only the given string.
            if (numberOfSybols < (int)Granularity)
            {
                numberOfSybols = (int)Granularity;
            }

            SetPattern($"{m_DefaultPatternPath}{patternName}", pattern, format, PatternEncodingE.SIGned, numberOfSybols, false, false);
        }

        /// <summary>
        /// Reads pattern file data from file at <paramref name="filePath"/>
        /// </summary>
        /// <param name="filePath">Absolute path to pattern file</param>
        /// <param name="pattern">String representation of pattern file data section</param>
        /// <param name="format">Format of data in pattern file data section</param>
        public static void GetPatternDataFromFile(string filePath, out string pattern, out PatternFormatE format)
        {
            // Hex is the default when no recognized header line sets the format.
            format = PatternFormatE.Hex;

            var validFormatFound = false;
            
            // Read file in a different way due to encoding issues.
            string patternFileString;

            // The whole file is decoded with code page 1252 before any line is read.
            using (var patternFileReader = new StringReader(Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(filePath))))
            {
                var line = "";

                // Parse header, so that we see if we have to read the pattern file as binary or as hexadecimal
                do
                {
                    // Each header line is trimmed and lower-cased, so "FORMAT=Dual" and
                    // "format=dual" are treated alike; header parsing stops at the first line
                    // starting with "data=", and text after "data=" on that line is not part of
                    // the pattern.
                    line = patternFileReader.ReadLine().Trim().ToLower();

                    // Checks run in order dual, then hex or text, then bin or symbol; a format=
                    // line matching none of these leaves the previous format in place.
                    if (line.StartsWith("format="))
                    {
                        if (line.Contains("dual"))
                        {
                            validFormatFound = true;
                            format = PatternFormatE.Bin;
                        }
                        else if (line.Contains("hex") || line.Contains("text"))
                        {
                            validFormatFound = true;
                            format = PatternFormatE.Hex;
                        }
                        else if (line.Contains("bin") || line.Contains("symbol"))
                        {
                            // The reader is closed before throwing for unsupported formats.
                            patternFileReader.Close();
                            throw new NotImplementedException($"Cannot handle data format \"Symbol\" or \"ascii\" pattern file \"{filePath}\"");
                        }
                    }
                    else if (line.StartsWith("use="))
                    {
                        // Any use= line without "bit" ends reading with NotImplementedException.
                        if (line.Contains("bit"))
                        {
                            validFormatFound = true;
                            format = PatternFormatE.Bin;
                        }
                        else
                        {
                            patternFileReader.Close();
                            throw new NotImplementedException($"Cannot handle data format \"Symbol\" or \"ascii\" pattern file \"{filePath}\"");
                        }
                    }

                } while (!line.StartsWith("data="));

                // read in pattern data
                patternFileString = patternFileReader.ReadToEnd();
                // Spaces, line feeds and carriage returns are removed so the pattern is one
                // continuous string; other characters such as tabs remain.
                patternFileString = patternFileString.Replace(" ", "");
                patternFileString = patternFileString.Replace("\n", "");
                patternFileString = patternFileString.Replace("\r", "");

            }

            // A missing format line only logs a warning; the data is returned as hex.
            if (!validFormatFound)
            {
                VFLogger.Instance.Warning($"No valid data format definition found in pattern file \"{filePath}\", assuming hexadecimal data");
            }

            pattern = patternFileString;
        }

        /// <summary>
        /// Splits the group list on commas, strips surrounding quotes and removes empty names, so
        /// an empty reply yields an empty list.
        /// </summary>
        public List<string> GetDefinedGroups()
        {
            var groupNameList = new List<string>(QueryString(":SYSTem:INSTrument:GROup:LIST?").Split(','));
            for (var i = 0; i < groupNameList.Count; i++)
            {
                groupNameList[i] = groupNameList[i].Trim('"');
            }
            groupNameList.RemoveAll(string.IsNullOrEmpty);
            return groupNameList;
        }

        public void DeleteGroup(string groupName)
        {
            SendCommand($":SYSTem:INSTrument:GROup:DELete '{groupName}'");
        }

        /// <summary>
        /// Deletes each group listed at call time, one command per group.
        /// </summary>
        public void DeleteAllGroups()
        {
            var list = GetDefinedGroups();
            foreach (var group in list)
            {
                DeleteGroup(group);
            }

        }

        /// <summary>
        /// These getters return the first active channel of the requested type, or null if none is
        /// active.
        /// </summary>
        public IM8000PrimarySystemChannel GetPrimarySystemChannel()
        {
            return GetChannel<IM8000PrimarySystemChannel>();
        }

        public IM8000ClkGenChannel GetClkGenChannel()
        {
            return GetChannel<IM8000ClkGenChannel>();
        }

        /// <summary>
        /// Index counts only active channels of the type, in module key order; an index at or
        /// beyond the count returns null.
        /// </summary>
        public M8000DataInChannel GetDataInChannel(int channelIndex)
        {
            return GetChannel<M8000DataInChannel>(channelIndex);
        }

        /// <summary>
        /// Looks up by identifier and returns null if the channel is missing or not a data-in
        /// channel.
        /// </summary>
        public M8000DataInChannel GetDataInChannel(string channelIdentifier)
        {
            return GetChannel(channelIdentifier) as M8000DataInChannel;
        }

        /// <summary>
        /// The as cast returns null if the indexed data-out channel is not a CyroDexChannel.
        /// </summary>
        public CyroDexChannel GetDataOutChannel(int channelIndex)
        {
            return GetChannel<IM8000DataOutChannel>(channelIndex) as CyroDexChannel;
        }

        /// <summary>
        /// Returns any active channel with this identifier; the type is not checked.
        /// </summary>
        public CyroDexChannel GetDataOutChannel(string channelIdentifier)
        {
            return GetChannel(channelIdentifier);
        }

        public CyroDexSimulationChannel GetSimulationChannel(int channelIndex)
        {
            return GetChannel<CyroDexSimulationChannel>(channelIndex);
        }

        public M8000ClkOutChannel GetClkOutChannel()
        {
            return GetChannel<M8000ClkOutChannel>();
        }

        public M8000TrigOutChannel GetTrigOutChannel()
        {
            return GetChannel<M8000TrigOutChannel>();
        }

        /// <summary>
        /// Index counts only active channels whose identifier contains "SysOut", in active-list
        /// order.
        /// </summary>
        public IM8000AmplifierOutChannel GetSysOutChannel(int channelIndex)
        {
            return GetChannel<IM8000AmplifierOutChannel>($"SysOut", channelIndex);
        }

        /// <summary>
        /// Maps the trigger sink kind to SysIn or CtrlIn channels at the given index; any other
        /// kind throws NotSupportedException.
        /// </summary>
        public CyroDexInChannel GetTriggerInputChannel(int channelIndex, TriggerSinkTypeE triggerInput)
        {
            switch (triggerInput)
            {
                case TriggerSinkTypeE.DATAINSTRIG:
                    return GetSysInChannel(channelIndex);
                case TriggerSinkTypeE.CTRLINTRIG:
                    return GetCtrlInChannel(channelIndex);
                default:
                    throw new NotSupportedException();
            }
        }


        /// <summary>
        /// The channel identifier is not used here; the sequence channel name is the hardware
        /// identifier without its module part. Derived classes may override this.
        /// </summary>
        public virtual string GetTriggerInputSequenceChannelName(string channelIdentifier, string triggerHardwareIdentifier)
        {
            return RemoveModuleFromIdentifer(triggerHardwareIdentifier);
        }

        /// <summary>
        /// Returns the text after the first dot, so "M1.SysIn1" gives "SysIn1"; an identifier
        /// without a dot makes the indexer throw IndexOutOfRangeException.
        /// </summary>
        protected internal string RemoveModuleFromIdentifer(string identifier)
        {
            return identifier.Split('.')[1];
        }

        /// <summary>
        /// Same index rule as GetSysOutChannel, filtered by identifiers containing "SysIn".
        /// </summary>
        public CyroDexInChannel GetSysInChannel(int channelIndex)
        {
            return GetChannel<CyroDexInChannel>($"SysIn", channelIndex);
        }

        public IM8000AmplifierOutChannel GetCtrlOutChannel(int channelIndex)
        {
            return GetChannel<IM8000AmplifierOutChannel>($"CtrlOut", channelIndex);
        }

        public CyroDexInChannel GetCtrlInChannel(int channelIndex)
        {
            return GetChannel<CyroDexInChannel>($"CtrlIn", channelIndex);
        }

        /// <summary>
        /// Exact, case-sensitive identifier match against active channels only; returns null when
        /// nothing matches.
        /// </summary>
        private CyroDexChannel GetChannel(string identifier)
        {
            foreach (var channel in m_ActiveChannels)
            {
                if (channel.Identifier == identifier)
                {
                    return channel;
                }
            }
            return null;
        }

        /// <summary>
        /// A negative index is not checked here and makes the List indexer throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private ChannelT GetChannel<ChannelT>(int channelIndex) where ChannelT : class
        {
            var channels = GetAllChannels<ChannelT>();
            if (channelIndex >= channels.Count)
            {
                return null;
            }
            return channels[channelIndex];
        }

        /// <summary>
        /// The type name is matched as a substring of the identifier, so any identifier containing
        /// it counts.
        /// </summary>
        private ChannelT GetChannel<ChannelT>(string typeName, int channelIndex) where ChannelT : class
        {
            var channels = GetAllChannels<ChannelT>(typeName);
            if (channelIndex >= channels.Count)
            {
                return null;
            }
            return channels[channelIndex];
        }

        /// <summary>
        /// Returns the first active channel that is a ChannelT, using as so non-matching channels
        /// are skipped rather than throwing.
        /// </summary>
        private ChannelT GetChannel<ChannelT>() where ChannelT : class
        {
            foreach (var channel in m_ActiveChannels)
            {
                var selectedChannel = channel as ChannelT;
                if (selectedChannel != null)
                {
                    return selectedChannel;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts only active channels of the type, so inactive module channels are not included.
        /// </summary>
        public int GetNumberOfChannels<ChannelT>() where ChannelT : class
        {
            var count = 0;
            foreach (var channel in m_ActiveChannels)
            {
                if (channel as ChannelT != null)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Builds a new list on each call, so callers can modify it without changing the active
        /// list.
        /// </summary>
        public IList<ChannelT> GetAllChannels<ChannelT>() where ChannelT : class
        {
            IList<ChannelT> list = new List<ChannelT>();
            foreach (var channel in m_ActiveChannels)
            {
                var typedChannel = channel as ChannelT;
                if (typedChannel != null)
                {
                    list.Add(typedChannel);
                }
            }
            return list;
        }

        /// <summary>
        /// Combines the type test with a case-sensitive substring match on the identifier.
        /// </summary>
        public IList<ChannelT> GetAllChannels<ChannelT>(string typeName) where ChannelT : class
        {
            IList<ChannelT> list = new List<ChannelT>();
            foreach (var channel in m_ActiveChannels)
            {
                var typedChannel = channel as ChannelT;
                if (typedChannel != null && channel.Identifier.Contains(typeName))
                {
                    list.Add(typedChannel);
                }
            }
            return list;
        }

        /// <summary>
        /// Applies to every M8062AModule; for each one the active list is rebuilt and foreign
        /// sequences are deleted after switching mux.
        /// </summary>
        public void EnableMuxModule(bool enable)
        {
            foreach (var m in m_Modules.Values)
            {
                if (m is M8062AModule mux)
                {
                    mux.EnableMux(enable);

                    // Active channels are recomputed right after the mux switch so later lookups
                    // see the channel set for the new mux state.
                    CreateActiveChannelsList();

                    // Removes every sequence whose name lacks both sequence prefixes; with several
                    // mux modules this runs once per module.
                    DeleteSequencesNotFromValiFrame();
                }
            }

            return;
        }

        /// <summary>
        /// Skips empty names, which GetAllSequenceNames returns for an empty reply, and keeps any
        /// name containing either prefix.
        /// </summary>
        private void DeleteSequencesNotFromValiFrame()
        {
            foreach (var sequence in GetAllSequenceNames())
            {
                if (!sequence.IsNullOrEmpty()
                    && !sequence.Contains(DataOutSequenceNamePrefix)
                    && !sequence.Contains(DataInSequenceNamePrefix))
                {
                    DeleteSequence(sequence);
                }
            }
        }

        /// <summary>
        /// Reports the state of the first M8062AModule in key order only; false when none exists.
        /// </summary>
        public bool IsMuxModuleEnabled()
        {
            foreach (var m in m_Modules.Values)
            {
                if (m is M8062AModule mux)
                {
                    return mux.IsMuxEnabled();
                }
            }

            return false;
        }

        /// <summary>
        /// Check if <paramref name="moduleIdentifier"/> is a Mux-Module AND if Mux is enabled for this module. In addition: Output from Mux module will bind to Data module.
        /// </summary>
        public bool IsMuxModuleEnabled(string moduleIdentifier)
        {
            // Unknown identifiers throw KeyNotFoundException in GetMuxStatus; a known non-mux
            // module gets a NONe status and so returns false.
            return GetMuxStatus(moduleIdentifier).Mode != M8000MuxModeE.NONe;
        }
        
        /// <summary>
        /// A module is a data module, for which the mux module with <paramref name="moduleIdentifier"/> creates the output
        /// </summary>
        public bool IsDataModuleForEnabledMux(string moduleIdentifier)
        {
            // Returns true when any M8062AModule names this identifier as its corresponding
            // module; the mux enabled state is not queried here.
            foreach (var m in m_Modules.Values)
            {
                if (m is M8062AModule muxModule &&
                    muxModule.GetCorrespondingM8041AModuleIdentifier() == moduleIdentifier)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the data location from the mux status, which is "" for a module that is not an
        /// M8062AModule.
        /// </summary>
        internal string GetDataModuleForEnabledMuxIdentifier(string muxModuleIdentifier)
        {
            var muxStatus = GetMuxStatus(muxModuleIdentifier);
            return muxStatus.DataLocation;
        }

        /// <summary>
        /// Starts from a default status with mode NONe and empty strings; only an M8062AModule
        /// replaces it with its own reported status.
        /// </summary>
        private M8000MuxStatus GetMuxStatus(string moduleIdentifier)
        {
            var status = new M8000MuxStatus()
            {
                Mode = M8000MuxModeE.NONe,
                DataLocation = "",
                VisaResource = ""
            };

            // The dictionary indexer requires the identifier to exist; IsMuxModuleIdentifier is
            // the form that returns false instead.
            if (m_Modules[moduleIdentifier] is M8062AModule mux)
            {
                return mux.GetMuxStatus();
            }
            return status;
        }

        internal bool IsMuxModuleIdentifier(string moduleIdentifier)
        {
            if (m_Modules.TryGetValue(moduleIdentifier, out var module))
            {
                return IsMuxModule(module);
            }
            return false;
        }

        internal bool IsMuxModule(M8000Module module)
        {
            return module is M8062AModule;
        }

        /// <summary>
        /// Each of these three methods forwards to every module implementing
        /// IM8000ConfigurableMemoryModule; with no such module nothing is sent.
        /// </summary>
        public void EnableAwgSinusoidalInterference()
        {
            foreach (var m in m_Modules.Values)
            {
                if (m is IM8000ConfigurableMemoryModule memoryModule)
                {
                    memoryModule.EnableSinusoidalInterference();
                }
            }

            return;
        }

        public void EnableAwgRandomInterference()
        {
            foreach (var m in m_Modules.Values)
            {
                if (m is IM8000ConfigurableMemoryModule memoryModule)
                {
                    memoryModule.EnableRandomInterferenceInterference();
                }
            }

            return;
        }

        public void EnableAwgModulatedClockAndInterference()
        {
            foreach (var m in m_Modules.Values)
            {
                if (m is IM8000ConfigurableMemoryModule memoryModule)
                {
                    memoryModule.EnableModulatedClockAndInterference();
                }
            }

            return;
        }

        /// <summary>
        /// True if any module is an M819xAModule or derives from it.
        /// </summary>
        public bool HasAwgModule()
        {
            return HasModule<M819xAModule>();
        }

        /// <summary>
        /// Uses an is test, so derived module types count as ModuleT.
        /// </summary>
        public bool HasModule<ModuleT>() where ModuleT : M8000Module
        {
            foreach (var m in m_Modules.Values)
            {
                if (m is ModuleT)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each module chooses its active channels from the shared all-channels list, so
        /// m_AllChannels must already be filled.
        /// </summary>
        private void CreateActiveChannelsList()
        {
            m_ActiveChannels.Clear();
            foreach (var module in m_Modules.Values)
            {
                var channels = module.GetActiveChannels(m_AllChannels);
                m_ActiveChannels.AddRange(channels);
            }
        }

        /// <summary>
        /// Channels are appended module by module in sorted key order, keeping each module's own
        /// channel order.
        /// </summary>
        private void CreateAllChannelsList()
        {
            m_AllChannels.Clear();
            foreach (var module in m_Modules.Values)
            {
                m_AllChannels.AddRange(module.Channels);
            }
        }

        /// <summary>
        /// Builds e.g. ":DATA:PATT:USE 'current:p',12,SIGNED,OFF,OFF"; the encoding enum name is
        /// upper-cased and the two flags become ON or OFF.
        /// </summary>
        public void CreatePatternEntry(string patternName, long numberSymbols, PatternEncodingE symbolCoding = PatternEncodingE.SIGned, bool maskUsed = true, bool squelchUsed = true)
        {
            SendCommand(string.Format(":DATA:PATT:USE '{0}',{1},{2},{3},{4}", patternName, numberSymbols, symbolCoding.ToString().ToUpper(), maskUsed? "ON" : "OFF", squelchUsed ? "ON" : "OFF"));
        }

        /// <summary>
        /// Sends the packing mode, creates the pattern entry, then writes the data as one block
        /// starting at offset 0.
        /// </summary>
        public void SetPattern(string patternName, string patternString, PatternFormatE format, PatternEncodingE symbolCoding, long numberOfSybols, bool maskUsed = true, bool squelchUsed = true)
        {
            // Bin sends packing 1 and Hex packing 4; any other format sends no packing command.
            switch (format)
            {
                case PatternFormatE.Bin:
                    SendCommand(":DATA:PATT:PACK 1");
                    break;
                case PatternFormatE.Hex:
                    SendCommand(":DATA:PATT:PACK 4");
                    break;
            }

            CreatePatternEntry(patternName, numberOfSybols, symbolCoding, maskUsed, squelchUsed);
            // The block header is computed from the raw pattern string, so the data following it
            // must be exactly that string.
            var blockHeader = CreateIEEEBlockHeader(patternString);
            // The length argument counts bits: hex "ABC" has 3 characters, so 12 is sent; binary
            // length equals the character count.
            long length = patternString.Length;
            if (format == PatternFormatE.Hex)
            {
                length = patternString.Length * 4;
            }
            SendCommand($":DATA:PATT:IDAT '{patternName}',{0},{length},{blockHeader}{patternString}");
        }

        public void DeletePattern(string patternName)
        {
            SendCommand($":DATA:PATT:DEL '{patternName}'");
        }

        /// <summary>
        /// Returns 0 offline; otherwise the instrument's reported length for the named pattern.
        /// </summary>
        public virtual int GetPatternLength(string patternName)
        {
            if (!Connected)
            {
                return 0;
            }
            return QueryInt("GetPatternLength", string.Format(":DATA:PATT:BLEN? '{0}'", patternName));
        }

        /// <summary>
        /// Creates the sequence only if no existing name, with quotes trimmed, equals it exactly,
        /// so repeated calls are harmless.
        /// </summary>
        public void CreateSequenceEntry(string sequenceName)
        {
            var sequenceNames = GetSequenceNames();
            foreach (var name in sequenceNames)
            {
                if (name.Trim('"') == sequenceName)
                {
                    return;
                }
            }
            SendCommand($":DATA:SEQ:NEW '{sequenceName}'");
        }

        /// <summary>
        /// Offline it returns the single name "OfflineSequence"; online an empty reply gives one
        /// empty string, which callers filter out.
        /// </summary>
        public string[] GetAllSequenceNames()
        {
            if (!Connected)
            {
                return new string[] { "OfflineSequence" };
            }
            else
            {
                return QueryString(":DATA:SEQ:NAM?").Replace("\"", "").Split(',');
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when no sequence name contains the data-in prefix,
        /// including offline where only "OfflineSequence" is returned.
        /// </summary>
        public IEnumerable<string> GetDataInSequenceNames()
        {
            var dataInSequences = GetAllSequenceNames().Where(sequence => sequence.Contains(DataInSequenceNamePrefix));
            if (dataInSequences.Any())
            {
                return dataInSequences;
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Sends the delete only for an exact name match and returns whether it did.
        /// </summary>
        public bool DeleteSequence(string sequenceName)
        {
            var sequences = GetAllSequenceNames();
            foreach (var sequence in sequences)
            {
                if (sequence == sequenceName)
                {
                    SendCommand($":DATA:SEQ:DEL '{sequenceName}'");
                    return true;
                }
            }
            return false;
        }

        public void DeleteAllSequences()
        {
            SendCommand(":DATA:SEQ:DALL");
        }

        /// <summary>
        /// Joins identifiers with commas into the single bind list used by the private overload.
        /// </summary>
        public void SetSequence(string sequenceName, string sequence, IEnumerable<string> channelIdentifiers)
        {
            var identifierList = string.Join(",", channelIdentifiers);
            SetSequence(sequenceName, sequence, identifierList);
        }

        /// <summary>
        /// A string[] argument, such as bind locations, binds to this params overload and is
        /// converted to a list.
        /// </summary>
        public void SetSequence(string sequenceName, string sequence, params string[] channelIdentifiers)
        {
            SetSequence(sequenceName, sequence, new List<string>(channelIdentifiers));
        }

        /// <summary>
        /// Ensures the sequence exists, optionally binds it and writes its XML in one command, then
        /// waits for the generator to run.
        /// </summary>
        private void SetSequence(string sequenceName, string sequence, string identifierList)
        {
            CreateSequenceEntry(sequenceName);
            var command = "";
            // With no identifiers no bind command is sent, so existing bindings stay as they are.
            if (!string.IsNullOrEmpty(identifierList))
            {
                // Bind and value are joined with ";" into one command string so both go in a
                // single send.
                command += $":DATA:SEQ:BIND '{sequenceName}', '{identifierList}';";
            }
            // Line breaks are removed before the block header is computed, so the header length
            // matches the text actually sent.
            sequence = sequence.Replace("\n", "").Replace("\r", "");
            var blockHeader = CreateIEEEBlockHeader(sequence);
            command += $":DATA:SEQ:VAL '{sequenceName}',{blockHeader}{sequence}";
            SendCommand(command);
            // A short pause before polling; WaitForRunning then returns once the first data-out
            // channel reports running or RunningStateTimeOut elapses.
            Thread.Sleep(TimeSpan.FromMilliseconds(1));
            WaitForRunning(RunningStateTimeOut);
        }

        /// <summary>
        /// Queues one pattern setting per channel in a transaction and sends them together, then
        /// waits for running like SetSequence.
        /// </summary>
        public void SetPattern(IList<string> channelIdentifiers, M8000PatternTypeE patternType, string patternValue)
        {
            m_ScpiChannel.BeginTransaction();
            foreach (var channelIdentifier in channelIdentifiers)
            {
                m_ScpiChannel.SetPattern(channelIdentifier, patternType, patternValue);
            }
            m_ScpiChannel.ExecuteTransaction();
            Thread.Sleep(TimeSpan.FromMilliseconds(1));
            WaitForRunning(RunningStateTimeOut);
        }

        /// <summary>
        /// Returns "" offline; otherwise the sequence XML as returned by the query.
        /// </summary>
        public string GetSequence(string sequenceName)
        {
            if (!Connected)
            {
                return "";
            }
            return QueryString($":DATA:SEQ:VAL? '{sequenceName}'");
        }

        /// <summary>
        /// Restarts each sequence whose bound channels all allow restart; a sequence with no bound
        /// channels passes because All is true on an empty set.
        /// </summary>
        public void RestartSequence()
        {
            foreach (var sequence in GetAllSequenceNames())
            {
                if (CanRestartSequence(sequence))
                {
                    RestartSequence(sequence);
                }
            }
        }

        /// <summary>
        /// Offline does nothing; online, having no data-in sequence makes GetDataInSequenceNames
        /// throw.
        /// </summary>
        public void RestartDataInSequence(int sequenceBlock)
        {
            if (!Connected)
            {
                return;
            }

            foreach (var sequence in GetDataInSequenceNames())
            {
                if (CanRestartSequence(sequence))
                {
                    RestartSequence(sequence, sequenceBlock);
                }
            }
        }

        /// <summary>
        /// Blank names are refused without querying; otherwise every bound identifier, stripped of
        /// quotes, must name an active channel whose CanRestartSequence is true.
        /// </summary>
        private bool CanRestartSequence(string sequenceName)
        {
            if (string.IsNullOrWhiteSpace(sequenceName))
            {
                // workaround as CPE is crashing when M8070 is offline
                return false;
            }

            // GetChannel returns null for identifiers not in the active list, so every bound
            // channel is expected to be active here.
            return ChannelsBoundToSequence.Get(sequenceName).All(identifier => GetChannel(identifier.Trim('"')).CanRestartSequence);
        }

        private IInstrumentParameter<string, string[]> ChannelsBoundToSequence => new ScpiParameter<string, string[]>(this, ":DATA:SEQ:BIND");

        public void RestartSequence(string sequence)
        {
            SendCommand($":DATA:SEQ:REST '{sequence}'");
        }

        /// <summary>
        /// The block number is appended after a comma to restart from that sequence block.
        /// </summary>
        public void RestartSequence(string sequence, int sequenceBlock)
        {
            SendCommand($":DATA:SEQ:REST '{sequence}', {sequenceBlock}");
        }

        /// <summary>
        /// Returns -1 offline; otherwise the block number reported for the named sequence.
        /// </summary>
        public int GetCurrentSequenceBlock(string sequenceName)
        {
            if (!Connected)
            {
                return -1;
            }
            return QueryInt("GetCurrentSequenceBlock", string.Format(":DATA:SEQ:BLOCk? '{0}'", sequenceName));
        }

        public void BreakSequence()
        {
            // Delegates to the first active channel that implements
            // IM8000PrimarySystemSequencingChannel, so such a channel must be active.
            GetChannel<IM8000PrimarySystemSequencingChannel>().BreakSequence();
        }

        /// <summary>
        /// Splits the binding reply on commas and removes all quote characters, giving identifiers
        /// ready to pass back to SetSequence.
        /// </summary>
        public string[] GetSequenceBindLocations(string sequenceName)
        {
            var bindLocations = QueryString(":DATA:SEQ:BIND? '" + sequenceName + "'").Split(',');
            for (int index = 0; index < bindLocations.Length; ++index)
            {
                bindLocations[index] = bindLocations[index].Replace("\"", "");
            }
            return bindLocations;
        }

        /// <summary>
        /// Does nothing if the preset is unchanged; otherwise each real sequence is read,
        /// regenerated with the new coding preset and written back with its original bindings.
        /// </summary>
        public void UpdateCurrentSequencesCodingConfiguration(JBertSymbolFramePresetE preset)
        {
            if (SymbolPreset != preset)
            {
                // The preset is stored before the sequences are rewritten.
                SymbolPreset = preset;

                var m_SequenceGenerator = new M8000SequenceGenerator();

                var sequenceNames = GetAllSequenceNames();
                foreach (var sequenceName in sequenceNames)
                {
                    // Skips empty names and the offline placeholder, which have no sequence to
                    // rewrite.
                    if (sequenceName.Length > 0 && sequenceName != "OfflineSequence")
                    {
                        var sequenceOld = GetSequence(sequenceName);
                        var bindLocations = GetSequenceBindLocations(sequenceName);
                        var sequenceNew = m_SequenceGenerator.UpdateSequenceCodingConfiguration(sequenceOld, preset, M8070XmlNamespace);
                        // Each rewrite goes through SetSequence, so it also waits for the
                        // generator to run before moving to the next sequence.
                        SetSequence(sequenceName, sequenceNew, bindLocations);
                    }
                }
            }
        }

        /// <summary>
        /// The data rate of the clock generator channel is returned as the frequency; a missing
        /// clock generator channel leaves nothing to call.
        /// </summary>
        public double GetFrequency()
        {
            return GetClkGenChannel().GetDataRate();
        }

        public string GetLinkTrainingLog()
        {
            return QueryString(@":SYST:INST:LTR?");
        }

        public void ClearLinkTrainingLog()
        {
            SendCommand(":SYST:INST:LTR:CLE");
        }

        /// <summary>
        /// Returns 1 offline; online the *OPC? query answers once pending operations finish,
        /// subject to the current timeout.
        /// </summary>
        public int NoOperationPending()
        {
            if (!Connected)
            {
                return 1;
            }
            return QueryInt("OPC? Command", "*OPC?");
        }

        /// <summary>
        /// Order matters: groups are deleted before reset, the reset must complete before errors
        /// are cleared and channels rebuilt, and sequences are deleted only after the generator
        /// runs again.
        /// </summary>
        public virtual void Preset()
        {
            DeleteAllGroups();
            Reset();
            // Allows up to 60000 ms for the reset to finish by raising the I/O timeout for the
            // *OPC? query.
            WaitForOperationComplete(60000);
            ClearErrorQueue();
            // The reset can change which channels are active, so the active list is rebuilt before
            // any channel is used.
            CreateActiveChannelsList();
            WaitForRunning(RunningStateTimeOut);
            DeleteAllSequences();
            WaitForRunning(RunningStateTimeOut);
            ClearErrorQueue();
            // All channels, including inactive ones, are preset.
            foreach (var channel in m_AllChannels)
            {
                channel.Preset();
            }

            // restore defaults not repectively defined in ValiFrame
            Granularity = M8000GranularityE._80;
            // These assignments only reset local fields; nothing is sent to the instrument.
            SymbolPreset = JBertSymbolFramePresetE.SIG_SINGLE_LANE;
            LtssmConfiguration = null;
            SequenceControl = null;
        }

        public virtual bool WaitForOperationComplete(int timeoutInMilliseconds)
        {
            return WaitForOperationComplete(TimeSpan.FromMilliseconds(timeoutInMilliseconds));
        }

        /// <summary>
        /// Returns true offline or when *OPC? answers within the timeout, and false if the query
        /// throws.
        /// </summary>
        public virtual bool WaitForOperationComplete(TimeSpan timeout)
        {
            if (!Connected)
            {
                return true;
            }
            // The connection timeout is swapped for the requested one during the query and
            // restored in finally, even after a failure.
            var oldTimeout = TimeOut;
            TimeOut = timeout;
            try
            {
                var _ = NoOperationPending();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                TimeOut = oldTimeout;
            }
            return true;
        }

        public virtual bool WaitForRunning()
        {
            return WaitForRunning(RunningStateTimeOut);
        }

        /// <summary>
        /// Returns true offline; otherwise polls every 100 ms and returns true at the first running
        /// report, or false once the timeout passes.
        /// </summary>
        public virtual bool WaitForRunning(TimeSpan timeout)
        {
            if (!Connected)
            {
                return true;
            }
            // The first check happens only after the first 100 ms sleep, and a zero timeout still
            // performs one check because the loop tests at its end.
            DateTime startMoment = DateTime.Now;
            do
            {
                // Poll each 100 milliseconds
                System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(100));
                if (IsGeneratorRunning())
                {
                    return true;
                }
            } while (DateTime.Now - startMoment < timeout);
            return false;
        }

        /// <summary>
        /// Returns -1 offline, a value never produced by the condition register query.
        /// </summary>
        public int GetQuestionableStatusRegisterCondition()
        {
            if (!Connected)
            {
                return -1;
            }
            return QueryInt("Questionable Status Register", "STATus:QUEStionable:CONDition?");
        }

        /// <summary>
        /// Same offline convention as the questionable register: -1 when not connected.
        /// </summary>
        public int GetOperationStatusRegister()
        {
            if (!Connected)
            {
                return -1;
            }
            return QueryInt("Get Operation Status Register", "STATus:OPERation:CONDition?");
        }

        /// <summary>
        /// Returns true if the M8070 indicates that it is running.
        /// Running means that a sequence is assigned and is running or gated running.
        ///  Additionally, if the clock input is missing, "false" is returned.
        /// Please note that only the first data out channel is interrogated.
        /// If another data out channel is used, then the corresponding method should be used.
        /// </summary>
        /// <returns>true if the M8000 indicates that it is running.</returns>
        public bool IsGeneratorRunning()
        {
            if (!Connected)
            {
                return false;
            }
            // The explicit cast throws InvalidCastException if the first data-out channel does not
            // implement IM8000SignalState.
            IM8000SignalState channel = (IM8000SignalState)GetDataOutChannel(0);
            bool clockLossUnlocked = false;
            // With a mux module enabled the clock-loss flag is not read, so only the running state
            // decides the result.
            if (!IsMuxModuleEnabled())
            {
                // workaround as clock loss flag is not cleared and reset when external clock cable is plugged back in
                clockLossUnlocked = channel.IsClockLoss();
            }
            // Running is reported only when the signal state says running and no clock loss was
            // seen.
            bool running = channel.SignalStateScpiChannel.IsRunning();
            return (!clockLossUnlocked && running);
        }

        /// <summary>
        /// Uses only the first active data-in channel.
        /// </summary>
        public bool IsAnalyzerRunningStable()
        {
            return GetDataInChannel(0).IsAnalyzerRunningStable();
        }

        /// <summary>
        /// Wraps the text in an IEEE block and sends it to the given profile location through the
        /// SCPI wrapper.
        /// </summary>
        public void SendFile(ProfileTypeE profileType, string relativeTargetPath, string fileContent)
        {
            var fileContentBlock = new IeeeBlock(fileContent);
            m_ScpiChannel.SendFile(profileType, relativeTargetPath, fileContentBlock);
        }

        public void DeleteFileIfExists(ProfileTypeE profileType, string relativeFilePath)
        {
            // Case-insensitive substring test against the file listing, so a path contained in a
            // longer listed name also counts as present.
            if (m_ScpiChannel.AvailableFiles(profileType).ToLower().Contains(relativeFilePath.ToLower()))
            {
                m_ScpiChannel.DeleteFile(profileType, relativeFilePath);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the catalog entries returned by GetAvailableStates.
        /// </summary>
        public bool IsStateAvailable(string path)
        {
            QueryString(":MMEMory:WORKspace:SETTings:USER:CATalog?");
            List<string> result = new List<string>(GetAvailableStates());
            return result.Contains(path);
        }

        /// <summary>
        /// Splits the catalog on commas and quotes with empty entries removed, so quoted names come
        /// back bare.
        /// </summary>
        public IEnumerable<string> GetAvailableStates()
        {
            var result = QueryString(":MMEMory:WORKspace:SETTings:USER:CATalog?");
            return result.Split(new char[] { ',', '"' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Stores the current settings under the given user path.
        /// </summary>
        public void SaveCurrentState(string path)
        {
            SendCommand($":MMEMory:WORKspace:SETTings:USER:STORe '{path}'");
        }

        /// <summary>
        /// Groups are deleted before the recall.
        /// </summary>
        public void RecallInstrumentState(string path)
        {
            DeleteAllGroups();
            SendCommand($":MMEMory:WORKspace:SETTings:USER:RECall '{path}'");
            CreateActiveChannelsList(); // must be done again after setting  is applied to create correct active channel list again
        }

        /// <summary>
        /// Deletes the stored user settings at the given path.
        /// </summary>
        public void DeleteInstrumentState(string path)
        {
            SendCommand($":MMEMory:WORKspace:SETTings:USER:DELete '{path}'");
        }

        /// <summary>
        /// limits table for channel amplitude settings, checked on output connector at 50 ohm, see specification M8020A AWG_M8002A AWG at https://www.keysight.com/de/de/assets/7018-06484/data-sheets/5992-3474.pdf
        /// </summary>
        public static readonly Dictionary<M8000DataOutAmpRangeE, double> OutputAmplitudeRangeLimits = new Dictionary<M8000DataOutAmpRangeE, double>
        {
            {M8000DataOutAmpRangeE.R1_150mV, 0.15 },
            {M8000DataOutAmpRangeE.R2_300mV, 0.3 },
            {M8000DataOutAmpRangeE.R3_450mV, 0.45 },
            {M8000DataOutAmpRangeE.R4_600mV, 0.6 },
            {M8000DataOutAmpRangeE.R5_750mV, 0.75 },
            {M8000DataOutAmpRangeE.R6_900mV, 0.9 },
            {M8000DataOutAmpRangeE.R7_1050mV, 1.05 },
            {M8000DataOutAmpRangeE.R8_1200mV, 1.2 }
        };
        /// <summary>
        /// PRBS is 0 and the rest follow in declared order; values are passed to the SCPI wrapper
        /// by SetPattern for each channel.
        /// </summary>
        public enum M8000PatternTypeE
        {
            PRBS = 0,
            PULSE,
            CLOCK,
            STATIC,
            MEMORY
        }
        /// <summary>
        /// Each member carries its dotted revision string in a Revision attribute, the member name
        /// repeats it with underscores, and members are declared in ascending revision order
        /// starting at 0, so numeric order follows revision order.
        /// </summary>
        public enum RevisionE
        {
            [Revision("6.5.550.2")]
            _6_5_550_2 = 0,
            [Revision("6.7.500.6")]
            _6_7_500_6,
            [Revision("7.0.550.3")]
            _7_0_550_3,
            [Revision("7.0.600.4")]
            _7_0_600_4,
            [Revision("7.0.640.6")]
            _7_0_640_6,
            [Revision("7.2.40.2")]
            _7_2_40_2,
            [Revision("7.5.700.8")]
            _7_5_700_8,
            [Revision("8.0.200.18")]
            _8_0_200_18,
            [Revision("8.0.280.26")]
            _8_0_280_26,
            [Revision("8.0.390.34")]
            _8_0_390_34,
            [Revision("8.5.250.6")]
            _8_5_250_6,
            [Revision("8.5.350.12")]
            _8_5_350_12,
            [Revision("8.5.380.14")]
            _8_5_380_14,
            [Revision("9.0.350.2")]
            _9_0_350_2,
            [Revision("9.1.50.2")]
            _9_1_50_2,
            [Revision("9.1.110.4")]
            _9_1_110_4,
            [Revision("9.5.250.2")]
            _9_5_250_2,
            [Revision("9.5.350.6")]
            _9_5_350_6,
            [Revision("9.5.510.10")]
            _9_5_510_10,
            [Revision("9.5.560.12")]
            _9_5_560_12,
            [Revision("10.0.70.2")]
            _10_0_70_2,
            [Revision("10.0.110.4")]
            _10_0_110_4,
            [Revision("10.0.160.6")]
            _10_0_160_6,
        }
    }

}
