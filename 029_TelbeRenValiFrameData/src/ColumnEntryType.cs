namespace TelbeRen.ValiFrame.Data
{
    public enum ColumnEntryType
    {
        String,
        Number,
        Link,
    }
}
