/*
 * SSC spread types, with OFF last and therefore valued 4.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000SscTypeE
    {
        DOWNspread,
        UPSPread,
        CENTerspread,
        ASYMmetric,
        OFF
    }
}
