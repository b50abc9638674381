/*
 * Module types by model number, valued 0 to 13 in the listed order, so inserting a member shifts
 * every later value.
 */
namespace TelbeRen.ValiFrame.Instruments
{
    public enum M8000ModuleTypeE
    {
        M8009A, 
        M8041A,        
        M8042A,
        M8045A,
        M8046A,
        M8047A,
        M8047B,
        M8051A,
        M8054A,
        M8061A,
        M8062A,
        M8194A,
        M8195A,
        M8196A
    }
}
