using System.Collections.Generic;

namespace TelbeRen.ValiFrame.Instruments
{
    public interface IM8000InputEqualization
    {
        CyroDex System { get; }

        /// <summary>
        /// Configures the input equalization for the input channel.
        /// </summary>
        /// <param name="preset">The selected preset. Expected to hold a value from <see cref="GetAvailableInputEqualizationPresets()"/>.</param>
        /// <param name="dataRate">The expected data rate going into the channel.</param>
        void SetInputEqualization(string preset, double dataRate);

        /// <summary>
        /// Gets a list of the available presets for the input equalization.
        /// </summary>
        List<string> GetAvailableInputEqualizationPresets();

        /// <summary>
        /// Gets a list of the available presets for the input equalization.
        /// </summary>
        /// <param name="dataRate">
        /// The expected data rate going into the channel.
        /// In case the AFE doesn't support different presets for various data rates, this parameter is ignored.
        /// </param>
        List<string> GetAvailableInputEqualizationPresets(double dataRate);

        /// <summary>
        /// Returns the number of input equalization presets available on the equipment.
        /// </summary>
        int GetNumberOfInputEqualizationPresets();
    }
}
