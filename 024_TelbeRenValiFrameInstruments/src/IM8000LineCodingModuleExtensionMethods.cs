namespace TelbeRen.ValiFrame.Instruments
{
    /// <summary>
    /// IM8000LineCodingModuleExtensionMethods provides helper functionalities for types IM8000SelectableLineCodingModule derived devices
    /// </summary>
    public static class IM8000LineCodingModuleExtensionMethods
    {
        /// <summary>
        /// Gets the line coding of one of the module channel. All Channels have always the same line coding.
        /// </summary>
        /// <param name="module">The module</param>
        /// <returns>The line coding </returns>
        public static M8000LineCodingE GetLineCoding(this IM8000SelectableLineCodingModule module)
        {
            foreach (var channel in module.Channels)
            {
                if(channel is IM8000SelectableLineCodingChannel selecatbleChannel)
                {
                    return selecatbleChannel.GetLineCoding();
                }
            }
            return M8000LineCodingE.NRZ;
        }
    }
}
