namespace TelbeRen.ValiFrame.APhyBerReader
{
    /// <summary>
    /// Utility interface that encapsulates VFX register access.
    /// </summary>
    public interface IUnifiedRegisterAccess
    {
        /// <summary>
        /// Reads a field inside of a register.
        /// </summary>
        /// <param name="register">Containing register.</param>
        /// <param name="field">Field to read.</param>
        /// <returns>Read value.</returns>
        long ReadFromRegister(RegistersE register, FieldsE field);

        /// <summary>
        /// Writes a value to a bit field inside of a register.
        /// </summary>
        /// <param name="register">Containing register.</param>
        /// <param name="field">Field to read.</param>
        /// <param name="value">Value to set.</param>
        void WriteToRegister(RegistersE register, FieldsE field, uint value);
    }
}
