namespace TelbeRen.ValiFrame.Base.Serialization
{
    /// <summary> A pair of values that XmlSerializer can write and read (Tuple has no setters). </summary>
    public class SerializableTuple<T1, T2>
    {
        public SerializableTuple()
        {
        }

        public SerializableTuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
    }
}
