namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// The list of known options that might be installed on an M8000 system to enable different feature sets.
    /// </summary>
    /// <remarks>
    /// There are two types of options: license type and license free.
    ///
    /// License-type options are required to be installed for a particular feature to work. They're independent
    /// from the actual FW version installed, but they usually require it to be present as well.
    /// 
    /// License-free options are just rows in the eCHECK list of an instrument, so they will only be listed if 
    /// the instrument has a FW version starting from which they were released.
    /// 
    /// If an option is not released yet the last comment will provide information on the implementation. 
    /// The implementation can be provided by any PA so it might be the case that it is available although this
    /// library doesn't know about it yet.
    /// It is recommended to always ask PAs and/or check current information in ChipTree along with this library.
    ///
    /// Option patent and documentation are also provided.
    /// </remarks>
    public enum M8000OptionE
    {
        DemoLicence, // M8070C-001

        Generator8G,  // M8040W-PE1, M8040W-PE2, M8040W-PE3
        Generator16G, // M8040W-PE1, M8040W-PE2, M8040W-PE3
        Generator32G, // M8040W-PE1, M8040W-PE2, M8040W-PE3
        Generator64G, // M8040W-PE1, M8040W-PE2, M8040W-PE3
        Generator120G,

        GeneratorPam4_32G, // M8040W-PE4
        GeneratorPam4_64G, // M8040W-PE4

        Analyzer8G,  // M8045W-PE1, M8045W-PE2
        Analyzer16G, // M8045W-PE1, M8045W-PE2
        Analyzer32G, // M8045W-PE1

        SecondGeneratorChannel,
        SecondAnalyzerChannel,

        JitterSources, // M8061W-001

        MultiTapDeEmphasis, // M8061W-002, needs M8062W-002
        DeEmphasis, // M8061W-002, required by other options

        AdjustableIsi, // M8048W-001 - DE requires ISI to be active

        ClockMultiplier, // M8061W-005
        ClockRecovery, // M8048W-002 and M8062W-004

        InterferenceSources, // M8061W-003

        InteractiveLinkTrainingPCIe, // GUI-based LTx

        SerFer, // M8070W-001

        ForwardErrorCorrection, // M8045W-001

        AnalyzerEqualization, // 8070B-210

        AnalyzerEqualization32Gto64G, // 8070B-232

        AlignFilteringSataSas, // 8070B-080

        InteractiveLinkTrainingUSB, // GUI-based LTx for USB2-4

        InteractiveLinkTrainingPCIe4, // Gui-based LTx for PCIe4
        InteractiveLinkTrainingPCIe5, // Gui-based LTx for PCIe5
        InteractiveLinkTrainingPCIe6, // Gui-based LTx for PCIe6
    }
}
