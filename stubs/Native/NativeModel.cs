// Stands in for the maker's native document kernel (the DataModel_Document / DataModel_IDataModel
// classes on top of OpenCascade's document framework): it holds a model's objects, their layer,
// phase, tool and toolpath links, the document comments, transactions with undo and redo, and
// the document parameters, and writes the model to a file and reads it back. It keeps no geometry.
namespace GALDELIO.Core.OCC.UnmanagedCommon
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization.Formatters.Binary;

    [Serializable]
    public class NativeObject
    {
        public int ID;
        public int Type;
        public string Name = string.Empty;
        public bool IsVisible = true;

        /// <summary>Links to other objects by role (layer, phase, tool, ...).</summary>
        public Dictionary<string, int> Links = new Dictionary<string, int>();

        /// <summary>Plain values kept for the object (technology, colour, order, ...).</summary>
        public Dictionary<string, string> Values = new Dictionary<string, string>();

        public int GetLink(string theRole)
        {
            int id;
            return Links.TryGetValue(theRole, out id) ? id : -1;
        }
    }

    [Serializable]
    public class NativeModelData
    {
        public int NextID = 1;
        public SortedDictionary<int, NativeObject> Objects = new SortedDictionary<int, NativeObject>();
        public Dictionary<int, string> Comments = new Dictionary<int, string>();

        /// <summary>The document's parameters by group and name.</summary>
        public Dictionary<string, string> Parameters = new Dictionary<string, string>();
    }

    /// <summary>
    /// One native document. Its address (the ModelNative block) is the key the managed layer hands
    /// to the Occ functions.
    /// </summary>
    public unsafe class NativeModel
    {
        private static readonly Dictionary<IntPtr, NativeModel> ourModels = new Dictionary<IntPtr, NativeModel>();

        public NativeModelData Data = new NativeModelData();
        private NativeModelData myTransactionStart;
        private readonly List<NativeModelData> myUndos = new List<NativeModelData>();
        private readonly List<NativeModelData> myRedos = new List<NativeModelData>();
        private int myUndoLimit = int.MaxValue;

        /// <summary>Block layout: the data-model handle slot at 0, the document handle slot at 8.</summary>
        public const int BlockSize = 64;

        public IntPtr Block { get; private set; }

        public static ModelNative* Create()
        {
            var model = new NativeModel();
            IntPtr block = Marshal.AllocHGlobal(BlockSize);
            for (int i = 0; i < BlockSize; i++) Marshal.WriteByte(block, i, 0);
            // Both handle slots point at the block itself, so they read as set handles.
            Marshal.WriteIntPtr(block, 0, block);
            Marshal.WriteIntPtr(block, 8, block);
            model.Block = block;
            lock (ourModels) ourModels[block] = model;
            return (ModelNative*)block;
        }

        public static NativeModel Find(void* theBlock)
        {
            NativeModel model;
            lock (ourModels) return theBlock != null && ourModels.TryGetValue((IntPtr)theBlock, out model) ? model : null;
        }

        /// <summary>The model a handle slot (data model or document) refers to.</summary>
        public static NativeModel FromHandle(void* theHandle)
        {
            return theHandle == null ? null : Find(*(void**)theHandle);
        }

        public static void Delete(ModelNative* theModel)
        {
            lock (ourModels)
            {
                if (theModel != null && ourModels.Remove((IntPtr)theModel))
                {
                    Marshal.FreeHGlobal((IntPtr)theModel);
                }
            }
        }

        // ---- objects ----

        public int AddObject(int theType, string theName)
        {
            var obj = new NativeObject { ID = Data.NextID++, Type = theType, Name = theName ?? string.Empty };
            Data.Objects.Add(obj.ID, obj);
            return obj.ID;
        }

        public NativeObject GetObject(int theID)
        {
            NativeObject obj;
            return Data.Objects.TryGetValue(theID, out obj) ? obj : null;
        }

        /// <summary>Removes the object and every link other objects hold to it.</summary>
        public bool RemoveObject(int theID)
        {
            if (!Data.Objects.Remove(theID))
            {
                return false;
            }
            foreach (var obj in Data.Objects.Values)
            {
                var roles = new List<string>();
                foreach (var link in obj.Links)
                {
                    if (link.Value == theID) roles.Add(link.Key);
                }
                foreach (var role in roles) obj.Links.Remove(role);
            }
            return true;
        }

        /// <summary>IDs of the objects of a type (a negative type lists all), in creation order.</summary>
        public IList<int> GetObjects(int theType)
        {
            var result = new List<int>();
            foreach (var obj in Data.Objects.Values)
            {
                if (theType < 0 || obj.Type == theType) result.Add(obj.ID);
            }
            return result;
        }

        /// <summary>IDs of the objects whose link of a role points at the given object.</summary>
        public IList<int> GetLinked(string theRole, int theTargetID)
        {
            var result = new List<int>();
            foreach (var obj in Data.Objects.Values)
            {
                if (obj.GetLink(theRole) == theTargetID) result.Add(obj.ID);
            }
            return result;
        }

        // ---- comments ----

        public string GetComment(int theType)
        {
            string value;
            return Data.Comments.TryGetValue(theType, out value) ? value : string.Empty;
        }

        public void SetComment(int theType, string theValue)
        {
            Data.Comments[theType] = theValue ?? string.Empty;
        }

        // ---- transactions, undo and redo ----

        public bool HasOpenTransaction { get { return myTransactionStart != null; } }

        public int UndoCount { get { return myUndos.Count; } }

        public int RedoCount { get { return myRedos.Count; } }

        public void SetUndoLimit(int theLimit)
        {
            myUndoLimit = Math.Max(0, theLimit);
            trim();
        }

        public void OpenTransaction()
        {
            if (myTransactionStart == null) myTransactionStart = copy(Data);
        }

        public void CommitTransaction()
        {
            if (myTransactionStart == null) return;
            myUndos.Add(myTransactionStart);
            myRedos.Clear();
            myTransactionStart = null;
            trim();
        }

        public void AbortTransaction()
        {
            if (myTransactionStart == null) return;
            Data = myTransactionStart;
            myTransactionStart = null;
        }

        public bool Undo()
        {
            if (myUndos.Count == 0) return false;
            myRedos.Add(Data);
            Data = myUndos[myUndos.Count - 1];
            myUndos.RemoveAt(myUndos.Count - 1);
            return true;
        }

        public bool Redo()
        {
            if (myRedos.Count == 0) return false;
            myUndos.Add(Data);
            Data = myRedos[myRedos.Count - 1];
            myRedos.RemoveAt(myRedos.Count - 1);
            return true;
        }

        private void trim()
        {
            while (myUndos.Count > myUndoLimit) myUndos.RemoveAt(0);
        }

        // ---- storage ----

        public void Save(string theFileName)
        {
            using (var stream = File.Create(theFileName))
            {
                new BinaryFormatter().Serialize(stream, Data);
            }
        }

        public void Load(string theFileName)
        {
            using (var stream = File.OpenRead(theFileName))
            {
                Data = (NativeModelData)new BinaryFormatter().Deserialize(stream);
            }
            myUndos.Clear();
            myRedos.Clear();
            myTransactionStart = null;
        }

        private static NativeModelData copy(NativeModelData theData)
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, theData);
                stream.Position = 0;
                return (NativeModelData)formatter.Deserialize(stream);
            }
        }

        /// <summary>The geometry operations handed to the kernel: name, objects and values, as given.</summary>
        public readonly List<Tuple<string, int[], double[]>> GeometryOperations = new List<Tuple<string, int[], double[]>>();
    }
}
