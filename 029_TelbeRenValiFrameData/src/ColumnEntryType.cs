/*
 * Column entry kinds: Text shares String's value (0) and HyperlinkFormat shares Link's value (2).
 */
namespace TelbeRen.ValiFrame.Data
{
    public enum ColumnEntryType
    {
        String,
        Number,
        Link,
        Text = String,
        HyperlinkFormat = Link,
    }
}
