/*
 * Output formats for a graph table, with html as 0 and excel as 1.
 */
namespace TelbeRen.ValiFrame.Data
{
    public enum GraphTableOutputFormatE
    {
        html, excel
    }
}
