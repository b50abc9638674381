using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using TelbeRen.ValiFrame.Logging;

namespace TelbeRen.ValiFrame.Base
{
    /// <summary>
    /// An object of the ValiFrame model: a named value or a part that holds them. Each object has an ID for
    /// the time the program runs, under which GetObject finds it. Objects load from a data table, where each
    /// takes the column at the index (column name: the ID it was saved with, where it stands first in the table;
    /// caption: object name, which need not be unique as column names are; first row: its text), or from a binary
    /// stream (ID, name, then the object's own binary form). A load keeps which object it read under which saved
    /// ID, so that the references read in it point at the loaded objects.
    /// </summary>
    public abstract class VFObject
    {
        private static long s_lastID;
        private static readonly Dictionary<long, WeakReference> s_objects = new Dictionary<long, WeakReference>();
        private static readonly Dictionary<uint, string> s_subscribedTypes = new Dictionary<uint, string>();
        [ThreadStatic] private static Dictionary<long, VFObject> t_loadedObjects;
        [ThreadStatic] private static List<KeyValuePair<VFReference, long>> t_loadedReferences;

        protected VFObject() : this(string.Empty)
        {
        }

        protected VFObject(string name)
        {
            Name = name;
            UniqueRuntimeID = Interlocked.Increment(ref s_lastID);
            lock (s_objects)
                s_objects[UniqueRuntimeID] = new WeakReference(this);
        }

        public string Name { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public long UniqueRuntimeID { get; }
        protected VFLogger Log { get; } = VFLogger.Instance;

        /// <summary> The object with the ID, or null where none lives. </summary>
        public static VFObject GetObject(long id)
        {
            lock (s_objects)
                return s_objects.TryGetValue(id, out WeakReference reference) ? reference.Target as VFObject : null;
        }

        /// <summary> Registers the type that an object list creates where a binary stream names its item's type code. </summary>
        protected static void SubscribeType(uint typeCode, string typeName)
        {
            lock (s_subscribedTypes)
                s_subscribedTypes[typeCode] = typeName;
        }

        /// <summary> The type code under which a type is registered; 0 where it has none. </summary>
        internal static uint GetSubscribedTypeCode(Type type)
        {
            lock (s_subscribedTypes)
                foreach (var entry in s_subscribedTypes)
                    if (entry.Value == type.FullName)
                        return entry.Key;
            return 0;
        }

        internal static VFObject CreateSubscribedType(uint typeCode, string name)
        {
            string typeName;
            lock (s_subscribedTypes)
                if (!s_subscribedTypes.TryGetValue(typeCode, out typeName))
                    return null;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName);
                if (type != null)
                    return (VFObject)Activator.CreateInstance(type, name);
            }
            return null;
        }

        /// <summary>
        /// Runs load; where no load runs yet, it is the outermost, and afterwards the references read in it
        /// point at the objects read under the IDs they name (null where none was).
        /// </summary>
        protected static bool Load(Func<bool> load)
        {
            if (t_loadedObjects != null)
                return load();
            t_loadedObjects = new Dictionary<long, VFObject>();
            t_loadedReferences = new List<KeyValuePair<VFReference, long>>();
            try
            {
                if (!load())
                    return false;
                foreach (var reference in t_loadedReferences)
                    reference.Key.Value = t_loadedObjects.TryGetValue(reference.Value, out VFObject obj) ? obj : null;
                return true;
            }
            finally
            {
                t_loadedObjects = null;
                t_loadedReferences = null;
            }
        }

        /// <summary> Keeps that this object was read under the ID, where a load runs. </summary>
        private void LoadedUnder(long id)
        {
            if (t_loadedObjects != null)
                t_loadedObjects[id] = this;
        }

        /// <summary> Points reference at the object of the ID: at the end of a running load, the object read under it; else the living one. </summary>
        internal static void PointAt(VFReference reference, long id)
        {
            if (t_loadedReferences != null)
                t_loadedReferences.Add(new KeyValuePair<VFReference, long>(reference, id));
            reference.Value = GetObject(id);
        }

        public virtual void CopyTo(VFObject obj)
        {
            obj.Name = Name;
            obj.Category = Category;
            obj.Description = Description;
        }

        public virtual bool FromString(string str)
        {
            return false;
        }

        public virtual void ToBinary(BinaryWriter binaryWriter)
        {
        }

        public virtual bool FromBinary(BinaryReader binaryReader)
        {
            return true;
        }

        public virtual bool FromDataTable(DataTable dataTable, ref int index)
        {
            if (!ReadColumn(dataTable, ref index, out string text))
                return false;
            return FromString(text);
        }

        /// <summary> Takes the name from the caption of the column at index, and gives its first row's text; index moves on. </summary>
        protected bool ReadColumn(DataTable dataTable, ref int index, out string text)
        {
            text = null;
            if (index < 0 || index >= dataTable.Columns.Count)
            {
                Log.Critical(string.Format("Data table has no column {0} for object \"{1}\"", index, Name));
                return false;
            }
            Name = dataTable.Columns[index].Caption;
            if (long.TryParse(dataTable.Columns[index].ColumnName, NumberStyles.Integer, CultureInfo.InvariantCulture, out long id))
                LoadedUnder(id);
            text = dataTable.Rows.Count > 0 ? dataTable.Rows[0][index] as string ?? string.Empty : string.Empty;
            index++;
            return true;
        }

        /// <summary> Writes the object to a file in its binary form (ID, name, then ToBinary). </summary>
        public virtual bool SaveTo(string fileName)
        {
            try
            {
                using (var writer = new BinaryWriter(File.Create(fileName)))
                    ToBinaryWriter(writer);
                return true;
            }
            catch (IOException ex)
            {
                Log.Critical(ex);
                return false;
            }
        }

        /// <summary> Writes the object as FromBinaryReader reads it: ID, name, then ToBinary. </summary>
        public virtual void ToBinaryWriter(BinaryWriter binaryWriter)
        {
            binaryWriter.Write(UniqueRuntimeID);
            binaryWriter.Write(Name ?? string.Empty);
            ToBinary(binaryWriter);
        }

        public virtual bool FromBinaryReader(BinaryReader binaryReader, out long loadedID)
        {
            loadedID = binaryReader.ReadInt64();
            LoadedUnder(loadedID);
            Name = binaryReader.ReadString();
            return FromBinary(binaryReader);
        }
    }

    /// <summary> An object that holds properties (values shown and set by the user) and child objects. </summary>
    public class VFPropertyOwner : VFObject
    {
        private readonly List<VFObject> m_children = new List<VFObject>();

        public VFPropertyOwner(string name) : base(name)
        {
        }

        public List<VFObject> Properties { get; } = new List<VFObject>();

        public IList<VFObject> Children => m_children;

        public void Add(VFObject child)
        {
            m_children.Add(child);
        }

        public override void CopyTo(VFObject obj)
        {
            base.CopyTo(obj);
            if (obj is VFPropertyOwner owner)
                for (int i = 0; i < Properties.Count && i < owner.Properties.Count; i++)
                    Properties[i].CopyTo(owner.Properties[i]);
        }

        public override bool FromDataTable(DataTable dataTable, ref int index)
        {
            int next = index;
            bool loaded = Load(() =>
            {
                if (!ReadColumn(dataTable, ref next, out string text))
                    return false;
                foreach (var part in Parts())
                    if (!part.FromDataTable(dataTable, ref next))
                        return false;
                return true;
            });
            index = next;
            return loaded;
        }

        public override bool FromBinaryReader(BinaryReader binaryReader, out long loadedID)
        {
            long id = 0;
            bool loaded = Load(() =>
            {
                if (!base.FromBinaryReader(binaryReader, out id))
                    return false;
                foreach (var part in Parts())
                    if (!part.FromBinaryReader(binaryReader, out long partID))
                        return false;
                return true;
            });
            loadedID = id;
            return loaded;
        }

        public override void ToBinaryWriter(BinaryWriter binaryWriter)
        {
            base.ToBinaryWriter(binaryWriter);
            foreach (var part in Parts())
                part.ToBinaryWriter(binaryWriter);
        }

        private IEnumerable<VFObject> Parts()
        {
            foreach (var property in Properties)
                if (property != null)
                    yield return property;
            foreach (var child in m_children)
                if (child != null)
                    yield return child;
        }
    }

    /// <summary>
    /// A named list of objects. AllowedObjectTypes, where it holds any type, limits what may be added;
    /// CreateItem makes the items when the list loads, else the first allowed type (created with the item's name).
    /// </summary>
    public class VFObjectList : VFObject, IEnumerable
    {
        private readonly List<VFObject> m_items = new List<VFObject>();

        public VFObjectList(string name) : base(name)
        {
        }

        public Func<string, VFObject> CreateItem { get; set; }
        public List<Type> AllowedObjectTypes { get; } = new List<Type>();
        public int Count => m_items.Count;

        public VFObject this[int index]
        {
            get { return m_items[index]; }
            set { m_items[index] = value; }
        }

        public void Add(VFObject item)
        {
            if (AllowedObjectTypes.Count > 0 && item != null && !AllowedObjectTypes.Exists(type => type.IsInstanceOfType(item)))
                throw new ArgumentException(string.Format("Type {0} may not be added to list \"{1}\"", item.GetType(), Name));
            m_items.Add(item);
        }

        public void Clear()
        {
            m_items.Clear();
        }

        public int IndexOf(VFObject item)
        {
            return m_items.IndexOf(item);
        }

        /// <summary> The item of that name; null where none has it. </summary>
        public VFObject GetProperty(string name)
        {
            return m_items.Find(item => item != null && item.Name == name);
        }

        public VFObject[] ToArray()
        {
            return m_items.ToArray();
        }

        public IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        /// <summary> The list's column holds its item count; each item follows in its own columns. </summary>
        public override bool FromDataTable(DataTable dataTable, ref int index)
        {
            int next = index;
            bool loaded = Load(() =>
            {
                if (!ReadColumn(dataTable, ref next, out string text) || !int.TryParse(text, out int count))
                    return false;
                Clear();
                for (int i = 0; i < count; i++)
                {
                    if (next >= dataTable.Columns.Count)
                        return false;
                    VFObject item = (CreateItem ?? CreateAllowedItem)(dataTable.Columns[next].Caption);
                    if (item == null || !item.FromDataTable(dataTable, ref next))
                        return false;
                    Add(item);
                }
                return true;
            });
            index = next;
            return loaded;
        }

        /// <summary> After ID and name, the item count; each item follows with its type code. </summary>
        public override bool FromBinaryReader(BinaryReader binaryReader, out long loadedID)
        {
            long id = 0;
            bool loaded = Load(() =>
            {
                if (!base.FromBinaryReader(binaryReader, out id))
                    return false;
                Clear();
                int count = binaryReader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    uint typeCode = binaryReader.ReadUInt32();
                    VFObject item = CreateItem != null ? CreateItem(string.Empty) : CreateSubscribedType(typeCode, string.Empty) ?? CreateAllowedItem(string.Empty);
                    if (item == null)
                    {
                        Log.Critical(string.Format("List \"{0}\" cannot create an item of type code {1}", Name, typeCode));
                        return false;
                    }
                    if (!item.FromBinaryReader(binaryReader, out long itemID))
                        return false;
                    Add(item);
                }
                return true;
            });
            loadedID = id;
            return loaded;
        }

        /// <summary> The item count, then each item with the type code it is registered under (0 where none). </summary>
        public override void ToBinaryWriter(BinaryWriter binaryWriter)
        {
            base.ToBinaryWriter(binaryWriter);
            List<VFObject> items = m_items.FindAll(item => item != null);
            binaryWriter.Write(items.Count);
            foreach (var item in items)
            {
                binaryWriter.Write(GetSubscribedTypeCode(item.GetType()));
                item.ToBinaryWriter(binaryWriter);
            }
        }

        private VFObject CreateAllowedItem(string name)
        {
            return AllowedObjectTypes.Count > 0 ? (VFObject)Activator.CreateInstance(AllowedObjectTypes[0], name) : null;
        }
    }

    /// <summary> A list of settings that a property grid shows and edits. </summary>
    public class VFObjectListForPropertyGrid : VFObjectList
    {
        public VFObjectListForPropertyGrid(string name) : base(name)
        {
        }
    }

    /// <summary>
    /// A named link to another object. Its text and binary form are the ID of the object it points at (0: none);
    /// read in a load, it points at the object that the load read under that ID.
    /// </summary>
    public class VFReference : VFObject
    {
        public VFReference(string name, VFObject value) : base(name)
        {
            Value = value;
        }

        public VFObject Value { get; set; }

        private long TargetID => Value?.UniqueRuntimeID ?? 0;

        public override string ToString()
        {
            return TargetID.ToString(CultureInfo.InvariantCulture);
        }

        public override bool FromString(string str)
        {
            if (!long.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out long id))
                return false;
            PointAt(this, id);
            return true;
        }

        public override void ToBinary(BinaryWriter binaryWriter)
        {
            binaryWriter.Write(TargetID);
        }

        public override bool FromBinary(BinaryReader binaryReader)
        {
            PointAt(this, binaryReader.ReadInt64());
            return true;
        }
    }

    /// <summary> A named list of numbers. </summary>
    public class VFNumberArray1D : VFObject
    {
        private readonly List<double> m_numbers = new List<double>();

        public VFNumberArray1D(string name) : base(name)
        {
        }

        public int Count => m_numbers.Count;

        public double this[int index] => m_numbers[index];

        public void Add(double number)
        {
            m_numbers.Add(number);
        }
    }
}
