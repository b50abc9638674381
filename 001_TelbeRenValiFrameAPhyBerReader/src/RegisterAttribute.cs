/*
 * Tags each FieldsE enum member with the RegistersE register it belongs to. A Guard extension
 * reads that tag by reflection and rejects a register/field pair whose tags do not match.
 */
using TelbeRen.ValiFrame.Base;
using TelbeRen.ValiFrame.Base.Utilities;
using System;
using System.Reflection;

namespace TelbeRen.ValiFrame.APhyBerReader
{
    public class RegisterAttribute : Attribute
    {
        public RegistersE Register { get; set; }

        public RegisterAttribute(RegistersE register)
        {
            Register = register;
        }
    }

    internal static class GuardExtensions
    {
        public static void WrongField(this IGuard @this, RegistersE register, FieldsE field)
        {
            var fieldRegister = GetRegisterFromField(field);
            Guard.ThrowIf.IsFalse(register == fieldRegister);
        }

        /// <summary>
        /// Finds the enum member by its name and reads its RegisterAttribute; the lookup fails with
        /// an exception for a member without the attribute.
        /// </summary>
        private static RegistersE GetRegisterFromField(this FieldsE field)
        {
            // Get the register attribute of the enum field.
            return field.GetType().
                            GetField(field.ToString()).
                            GetCustomAttribute<RegisterAttribute>().
                            Register;

        }
    }
}
