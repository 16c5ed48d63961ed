// Stands in for the maker's native display and selection contexts (AISObject_DisplayContext,
// AISSelect_SelectionContext) that the view controller of part 027 drives: a context keeps which
// document objects are displayed, in which mode, colour and transparency, which of them are
// selectable and which are selected. It draws nothing.
namespace GALDELIO.Core.OCC.UnmanagedCommon
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    public class NativeDisplayedObject
    {
        public int Mode;
        public double Red, Green, Blue;
        public double Transparency;
        public bool Selectable = true;
    }

    public unsafe class NativeDisplayContext
    {
        private static readonly Dictionary<IntPtr, NativeDisplayContext> ourContexts = new Dictionary<IntPtr, NativeDisplayContext>();

        /// <summary>Block size: the managed helpers of part 027 read and write fields up to offset 168.</summary>
        public const int BlockSize = 256;

        public IntPtr Block { get; private set; }
        public IntPtr SelectionBlock { get; private set; }
        public readonly SortedDictionary<int, NativeDisplayedObject> Displayed = new SortedDictionary<int, NativeDisplayedObject>();
        public readonly SortedSet<int> Selected = new SortedSet<int>();
        public bool HasLocalSelection;
        public int Transformations;

        private static IntPtr allocate()
        {
            IntPtr block = Marshal.AllocHGlobal(BlockSize);
            for (int i = 0; i < BlockSize; i++) Marshal.WriteByte(block, i, 0);
            return block;
        }

        public static AISObject_DisplayContext* Create()
        {
            var context = new NativeDisplayContext { Block = allocate() };
            lock (ourContexts) ourContexts[context.Block] = context;
            return (AISObject_DisplayContext*)context.Block;
        }

        /// <summary>The selection context of a display context; both blocks find the same context.</summary>
        public static AISSelect_SelectionContext* CreateSelection(AISObject_DisplayContext* theContext)
        {
            var context = Find(theContext);
            if (context == null) return null;
            if (context.SelectionBlock == IntPtr.Zero)
            {
                context.SelectionBlock = allocate();
                lock (ourContexts) ourContexts[context.SelectionBlock] = context;
            }
            return (AISSelect_SelectionContext*)context.SelectionBlock;
        }

        public static NativeDisplayContext Find(void* theBlock)
        {
            NativeDisplayContext context;
            lock (ourContexts) return theBlock != null && ourContexts.TryGetValue((IntPtr)theBlock, out context) ? context : null;
        }

        public static void Delete(void* theBlock)
        {
            lock (ourContexts)
            {
                NativeDisplayContext context;
                if (theBlock == null || !ourContexts.TryGetValue((IntPtr)theBlock, out context)) return;
                ourContexts.Remove((IntPtr)theBlock);
                if ((IntPtr)theBlock == context.SelectionBlock) context.SelectionBlock = IntPtr.Zero;
                else context.Block = IntPtr.Zero;
                Marshal.FreeHGlobal((IntPtr)theBlock);
            }
        }

        public NativeDisplayedObject Get(int theID)
        {
            NativeDisplayedObject displayed;
            return Displayed.TryGetValue(theID, out displayed) ? displayed : null;
        }

        /// <summary>An erased object stays selected: the transform erases its objects while it runs and shows them again.</summary>
        public void Erase(int theID)
        {
            Displayed.Remove(theID);
        }
    }
}
