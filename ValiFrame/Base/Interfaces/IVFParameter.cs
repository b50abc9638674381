namespace TelbeRen.ValiFrame.Base.Interfaces
{
    /// <summary> Who may see a parameter. </summary>
    public enum AccessRightE
    {
        User,
        Expert
    }

    /// <summary> Where a parameter is shown. </summary>
    public class VFAccessRights
    {
        /// <summary> Who sees the parameter in a report. </summary>
        public AccessRightE VisibleInReport { get; set; } = AccessRightE.User;
    }

    /// <summary> A named setting or result with its category and access rights. </summary>
    public interface IVFParameter
    {
        string Name { get; }
        string Category { get; }
        VFAccessRights AccessRights { get; }
        string ToString();
        /// <summary> Takes the default value back. </summary>
        void SetToDefault();
    }
}
