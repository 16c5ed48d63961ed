/*
 * Implements low-level helpers for handle-based collections and data-model objects by reading and
 * writing fields at fixed byte offsets inside native structures. The map helpers share one
 * pattern: the base-map state sits 12 bytes into each map and the allocator handle sits 4 bytes
 * in. Insertion grows the bucket array first, then hashes the key, walks the bucket's singly
 * linked chain, and either updates the match or prepends a new node. Iterators, node accessors and
 * the chained handle constructors, assignments and destructors all forward to a small set of base
 * routines, so behaviour stays consistent across element types. The remaining helpers cover
 * selection filtering, document opening, text-contour settings and precision tolerances.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using GALDELIO.Core.IContracts;

internal unsafe partial class Module1
{
    /// <summary>
    /// Reads the current node pointer stored 4 bytes into the iterator and returns the address of
    /// the handle held 4 bytes into that node, so the caller can read the stored handle in place
    /// without copying it.
    /// </summary>
    internal static unsafe Handle_DataModel_IToolpath* ToolpathIteratorValue(ToolpathListIterator* iterator)
    {
        return ToolpathNodeValue(*(ToolpathListNode**)((byte*)iterator + 4));
    }

    /// <summary>
    /// Returns exactly the same address as ToolpathIteratorValue, so writing through this pointer
    /// overwrites the handle stored in the list node.
    /// </summary>
    internal static unsafe Handle_DataModel_IToolpath* ToolpathIteratorChangeValue(ToolpathListIterator* iterator)
    {
        return ToolpathNodeChangeValue(*(ToolpathListNode**)((byte*)iterator + 4));
    }

    /// <summary>
    /// The current node pointer is kept as a 32-bit value at offset 4. Zero there means the walk
    /// has passed the last node and gives 0; any other value gives 1.
    /// </summary>
    internal static unsafe uint ToolIteratorMore(ToolListIterator* iterator)
    {
        return *(int*)((byte*)iterator + 4) != 0 ? 1u : 0u;
    }

    /// <summary>
    /// Copies the current node into the slot at offset 8, so that slot always holds the node
    /// visited just before, and then advances the current node to the link read through
    /// ListNodeNext. Call it only while ToolIteratorMore returns 1, because the current node is
    /// dereferenced without a check.
    /// </summary>
    internal static unsafe void ToolIteratorNext(ToolListIterator* iterator)
    {
        *(int*)((byte*)iterator + 8) = *(int*)((byte*)iterator + 4);
        *(int*)((byte*)iterator + 4) = *(int*)ListNodeNext(*(NCollection_ListNode**)((byte*)iterator + 4));
    }

    /// <summary>
    /// Value and ChangeValue both resolve to the handle 4 bytes into the iterator's current node,
    /// so both give the stored tool handle in place.
    /// </summary>
    internal static unsafe Handle_DataModel_ITool* ToolIteratorValue(ToolListIterator* iterator)
    {
        return ToolNodeValue(*(ToolListNode**)((byte*)iterator + 4));
    }

    internal static unsafe Handle_DataModel_ITool* ToolIteratorChangeValue(ToolListIterator* iterator)
    {
        return ToolNodeChangeValue(*(ToolListNode**)((byte*)iterator + 4));
    }

    /// <summary>
    /// Inserts or replaces the list bound to theKey. Returns 1 when a new entry was added and 0
    /// when an existing entry's list was overwritten, so callers can tell whether the entry count
    /// changed.
    /// </summary>
    internal static unsafe uint BindObjectList(IntegerToObjectListMap* map, int* theKey, ObjectList* theItem)
    {
        // The base-map part, which holds the bucket array, the counts and the resize state, starts
        // 12 bytes into the map; the map's allocator handle sits at offset 4.
        NCollection_BaseMap* baseMap = (NCollection_BaseMap*)((byte*)map + 12);
        // The map is grown before hashing so that the bucket index below is computed against the
        // final bucket count. Resizing after the index was taken would leave it pointing into a
        // discarded array.
        if (BaseMapResizable(baseMap) != 0u)
        {
            ObjectListMapReSize(map, BaseMapExtent(baseMap));
        }
        IntegerToObjectListMap.DataMapNode** buckets = *(IntegerToObjectListMap.DataMapNode***)baseMap;
        // Reduces the integer key to a bucket index in the range 0 to NbBuckets - 1.
        int bucket = HashCode(*theKey, BaseMapNbBuckets(baseMap));
        IntegerToObjectListMap.DataMapNode* node = buckets[bucket];
        while (node != null)
        {
            // On a duplicate key the stored list is overwritten with ObjectListAssign instead of
            // adding a second node, so each key appears at most once and the entry count is left
            // unchanged.
            if (IsEqual(*ObjectListMapNodeKey(node), *theKey) != 0u)
            {
                ObjectListAssign(ObjectListNodeChangeValue((ObjectListNode*)node), theItem);
                return 0u;
            }
            // Each node begins with its next link, which is read through ListNodeNext to step
            // along the chain.
            node = *(IntegerToObjectListMap.DataMapNode**)ListNodeNext((NCollection_ListNode*)node);
        }
        // The 32-byte node is drawn from the map's own allocator at offset 4, so the same
        // allocator must later free it.
        IntegerToObjectListMap.DataMapNode* memory = (IntegerToObjectListMap.DataMapNode*)AllocateObjectListMapNode(32u, (Handle_NCollection_BaseAllocator*)((byte*)map + 4));
        IntegerToObjectListMap.DataMapNode* newNode = null;
        if (memory != null)
        {
            // The new node is built with the current bucket head as its next link and then stored
            // as the head. This is an O(1) prepend, so the newest key in a bucket is found first.
            newNode = ConstructObjectListMapNode(memory, theKey, theItem, (NCollection_ListNode*)buckets[bucket]);
        }
        buckets[bucket] = newNode;
        // The entry count rises only on this path, never on the replace path above.
        BaseMapIncrement(baseMap);
        return 1u;
    }

    /// <summary>
    /// Returns a pointer to the list stored for theKey, as found by ObjectListMapChangeFind, so the
    /// caller can modify the list in place.
    /// </summary>
    internal static unsafe ObjectList* ObjectListMapChangeItem(IntegerToObjectListMap* map, int* theKey)
    {
        return ObjectListMapChangeFind(map, theKey);
    }

    /// <summary>
    /// The entry count is read from the base map at offset 12, the same place BindObjectList
    /// increments.
    /// </summary>
    internal static unsafe int ObjectListMapExtent(IntegerToObjectListMap* map)
    {
        return BaseMapExtent((NCollection_BaseMap*)((byte*)map + 12));
    }

    /// <summary>
    /// Each map iterator wraps a base-map iterator 4 bytes in; More and Next simply forward to it.
    /// </summary>
    internal static unsafe uint ObjectListMapIteratorMore(IntegerToObjectListMap.Iterator* iterator)
    {
        return BaseMapIteratorMore((NCollection_BaseMap.Iterator*)((byte*)iterator + 4));
    }

    internal static unsafe void ObjectListMapIteratorNext(IntegerToObjectListMap.Iterator* iterator)
    {
        BaseMapIteratorNext((NCollection_BaseMap.Iterator*)((byte*)iterator + 4));
    }

    /// <summary>
    /// Runs the node destructor and frees the memory only when bit 0 of flags is set, so callers
    /// that do not own the storage pass 0. Returns the node pointer in both cases.
    /// </summary>
    internal static unsafe void* ObjectListMapNodeDeletingDestructor(IntegerToObjectListMap.DataMapNode* node, uint flags)
    {
        ObjectListMapNodeDestructor(node);
        if ((flags & 1u) != 0u)
        {
            delete((void*)node);
        }
        return node;
    }

    /// <summary>
    /// Only the list held 4 bytes into the node needs tearing down; the integer key at offset 28
    /// needs no cleanup.
    /// </summary>
    internal static unsafe void ObjectListMapNodeDestructor(IntegerToObjectListMap.DataMapNode* node)
    {
        ObjectListNodeDestructor((ObjectListNode*)node);
    }

    internal static unsafe void ObjectListNodeDestructor(ObjectListNode* node)
    {
        ObjectListDestructor((ObjectList*)((byte*)node + 4));
    }

    /// <summary>
    /// Makes list hold copies of theOther's elements. The identity check matters because clearing
    /// list first would otherwise also empty theOther, leaving nothing to copy.
    /// </summary>
    internal static unsafe ObjectList* ObjectListAssign(ObjectList* list, ObjectList* theOther)
    {
        if (list != theOther)
        {
            // list is cleared using theOther's allocator handle at offset 4, so afterwards list
            // allocates with the same allocator as the source.
            ObjectListClear(list, (Handle_NCollection_BaseAllocator*)((byte*)theOther + 4));
            // Appends starting at the first node of theOther's base list at offset 12, which keeps
            // the element order.
            ObjectListAppendList(list, BaseListFirst((NCollection_BaseList*)((byte*)theOther + 12)));
        }
        return list;
    }

    /// <summary>
    /// Tool and toolpath nodes store their handle 4 bytes in, right after the next link; the Value
    /// and ChangeValue pairs all return that address.
    /// </summary>
    internal static unsafe Handle_DataModel_ITool* ToolNodeValue(ToolListNode* node)
    {
        return (Handle_DataModel_ITool*)((byte*)node + 4);
    }

    internal static unsafe Handle_DataModel_ITool* ToolNodeChangeValue(ToolListNode* node)
    {
        return (Handle_DataModel_ITool*)((byte*)node + 4);
    }

    internal static unsafe Handle_DataModel_IToolpath* ToolpathNodeValue(ToolpathListNode* node)
    {
        return (Handle_DataModel_IToolpath*)((byte*)node + 4);
    }

    internal static unsafe Handle_DataModel_IToolpath* ToolpathNodeChangeValue(ToolpathListNode* node)
    {
        return (Handle_DataModel_IToolpath*)((byte*)node + 4);
    }

    /// <summary>
    /// The key sits 28 bytes into the node, after the next link and the list value that starts at
    /// offset 4.
    /// </summary>
    internal static unsafe int* ObjectListMapNodeKey(IntegerToObjectListMap.DataMapNode* node)
    {
        return (int*)((byte*)node + 28);
    }

    /// <summary>
    /// Both accessors return the list 4 bytes into the node, so changes made through either are
    /// visible in the map.
    /// </summary>
    internal static unsafe ObjectList* ObjectListNodeValue(ObjectListNode* node)
    {
        return (ObjectList*)((byte*)node + 4);
    }

    internal static unsafe ObjectList* ObjectListNodeChangeValue(ObjectListNode* node)
    {
        return (ObjectList*)((byte*)node + 4);
    }

    /// <summary>
    /// These handles are 4 bytes wide here, so the sized delete is passed 4. Memory is freed only
    /// when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* ToolHandleDeletingDestructor(Handle_DataModel_ITool* handle, uint flags)
    {
        ToolHandleDestructor(handle);
        if ((flags & 1u) != 0u)
        {
            OperatorDeleteSized((void*)handle, 4u);
        }
        return handle;
    }

    internal static unsafe void* ToolpathHandleDeletingDestructor(Handle_DataModel_IToolpath* handle, uint flags)
    {
        ToolpathHandleDestructor(handle);
        if ((flags & 1u) != 0u)
        {
            OperatorDeleteSized((void*)handle, 4u);
        }
        return handle;
    }

    /// <summary>
    /// Handle constructors chain down through their base handle types to the shared or transient
    /// root, because the derived handles add no state of their own.
    /// </summary>
    internal static unsafe Handle_Poly_Triangulation* TriangulationHandleConstructor(Handle_Poly_Triangulation* handle)
    {
        SharedHandleConstructor((Handle_MMgt_TShared*)handle);
        return handle;
    }

    /// <summary>
    /// Destroying a map iterator is delegated to the generic collection iterator it is cast to.
    /// </summary>
    internal static unsafe void TransientMapIteratorDestructor(IntegerToTransientMap.Iterator* iterator)
    {
        TransientCollectionIteratorDestructor((TransientCollection.Iterator*)iterator);
    }

    /// <summary>
    /// Works like BindObjectList but for transient handles. A matching key has its handle
    /// reassigned in place and returns 0; otherwise a 12-byte node is prepended to the bucket chain
    /// and 1 is returned.
    /// </summary>
    internal static unsafe uint BindTransient(IntegerToTransientMap* map, int* theKey, Handle_Standard_Transient* theItem)
    {
        NCollection_BaseMap* baseMap = (NCollection_BaseMap*)((byte*)map + 12);
        if (BaseMapResizable(baseMap) != 0u)
        {
            TransientMapReSize(map, BaseMapExtent(baseMap));
        }
        IntegerToTransientMap.DataMapNode** buckets = *(IntegerToTransientMap.DataMapNode***)baseMap;
        int bucket = HashCode(*theKey, BaseMapNbBuckets(baseMap));
        IntegerToTransientMap.DataMapNode* node = buckets[bucket];
        while (node != null)
        {
            if (IsEqual(*TransientMapNodeKey(node), *theKey) != 0u)
            {
                // The stored handle is rebound to theItem through handle assignment rather than by
                // replacing the node, so the node and its key stay where they are.
                TransientHandleAssign(TransientNodeChangeValue((TransientNode*)node), theItem);
                return 0u;
            }
            node = *(IntegerToTransientMap.DataMapNode**)ListNodeNext((NCollection_ListNode*)node);
        }
        // 12 bytes hold the next link, the handle at offset 4 and the key at offset 8.
        IntegerToTransientMap.DataMapNode* memory = (IntegerToTransientMap.DataMapNode*)AllocateTransientMapNode(12u, (Handle_NCollection_BaseAllocator*)((byte*)map + 4));
        IntegerToTransientMap.DataMapNode* newNode = null;
        if (memory != null)
        {
            newNode = ConstructTransientMapNode(memory, theKey, theItem, (NCollection_ListNode*)buckets[bucket]);
        }
        buckets[bucket] = newNode;
        BaseMapIncrement(baseMap);
        return 1u;
    }

    internal static unsafe int TransientMapExtent(IntegerToTransientMap* map)
    {
        return BaseMapExtent((NCollection_BaseMap*)((byte*)map + 12));
    }

    internal static unsafe uint TransientMapIteratorMore(IntegerToTransientMap.Iterator* iterator)
    {
        return BaseMapIteratorMore((NCollection_BaseMap.Iterator*)((byte*)iterator + 4));
    }

    internal static unsafe void TransientMapIteratorNext(IntegerToTransientMap.Iterator* iterator)
    {
        BaseMapIteratorNext((NCollection_BaseMap.Iterator*)((byte*)iterator + 4));
    }

    /// <summary>
    /// The key follows the handle, so it sits 8 bytes into the node.
    /// </summary>
    internal static unsafe int* TransientMapNodeKey(IntegerToTransientMap.DataMapNode* node)
    {
        return (int*)((byte*)node + 8);
    }

    internal static unsafe Handle_Standard_Transient* TransientNodeValue(TransientNode* node)
    {
        return (Handle_Standard_Transient*)((byte*)node + 4);
    }

    internal static unsafe Handle_Standard_Transient* TransientNodeChangeValue(TransientNode* node)
    {
        return (Handle_Standard_Transient*)((byte*)node + 4);
    }

    /// <summary>
    /// Only the handle at offset 4 is released; the key needs no cleanup.
    /// </summary>
    internal static unsafe void TransientNodeDestructor(TransientNode* node)
    {
        TransientHandleDestructor((Handle_Standard_Transient*)((byte*)node + 4));
    }

    internal static unsafe void* TransientMapNodeDeletingDestructor(IntegerToTransientMap.DataMapNode* node, uint flags)
    {
        TransientMapNodeDestructor(node);
        if ((flags & 1u) != 0u)
        {
            delete((void*)node);
        }
        return node;
    }

    /// <summary>
    /// The map node is torn down as its list-node base, which releases the stored handle.
    /// </summary>
    internal static unsafe void TransientMapNodeDestructor(IntegerToTransientMap.DataMapNode* node)
    {
        TransientNodeDestructor((TransientNode*)node);
    }

    internal static unsafe Handle_DataModel_IParameter* ParameterHandleConstructor(Handle_DataModel_IParameter* handle)
    {
        ObjectHandleConstructor((Handle_DataModel_IObject*)handle);
        return handle;
    }

    /// <summary>
    /// Fetches the raw object from aHandle and rebinds handle to it through the transient base, so
    /// every typed Assign in this class shares one code path. Returns handle to allow chaining.
    /// </summary>
    internal static unsafe Handle_DataModel_IParameter* ParameterHandleAssign(Handle_DataModel_IParameter* handle, Handle_DataModel_IParameter* aHandle)
    {
        TransientHandleAssignItem((Handle_Standard_Transient*)handle, TransientHandleAccess((Handle_Standard_Transient*)aHandle));
        return handle;
    }

    /// <summary>
    /// Get returns the object pointer from TransientHandleControlAccess, cast to the typed
    /// interface; no type check happens here.
    /// </summary>
    internal static unsafe DataModel_IParameter* ParameterHandleGet(Handle_DataModel_IParameter* handle)
    {
        return (DataModel_IParameter*)TransientHandleControlAccess((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// Parameter and preferences container handles are built and destroyed as base-container
    /// handles.
    /// </summary>
    internal static unsafe Handle_DataModel_IParametersContainer* ParametersContainerHandleConstructor(Handle_DataModel_IParametersContainer* handle)
    {
        BaseContainerHandleConstructor((Handle_DataModel_BaseContainer*)handle);
        return handle;
    }

    internal static unsafe Handle_DataModel_IParametersContainer* ParametersContainerHandleAssign(Handle_DataModel_IParametersContainer* handle, Handle_DataModel_IParametersContainer* aHandle)
    {
        TransientHandleAssignItem((Handle_Standard_Transient*)handle, TransientHandleAccess((Handle_Standard_Transient*)aHandle));
        return handle;
    }

    internal static unsafe DataModel_IParametersContainer* ParametersContainerHandleGet(Handle_DataModel_IParametersContainer* handle)
    {
        return (DataModel_IParametersContainer*)TransientHandleControlAccess((Handle_Standard_Transient*)handle);
    }

    internal static unsafe void ParametersContainerHandleDestructor(Handle_DataModel_IParametersContainer* handle)
    {
        BaseContainerHandleDestructor((Handle_DataModel_BaseContainer*)handle);
    }

    internal static unsafe Handle_DataModel_IPreferencesContainer* PreferencesContainerHandleConstructor(Handle_DataModel_IPreferencesContainer* handle)
    {
        BaseContainerHandleConstructor((Handle_DataModel_BaseContainer*)handle);
        return handle;
    }

    internal static unsafe DataModel_IPreferencesContainer* PreferencesContainerHandleGet(Handle_DataModel_IPreferencesContainer* handle)
    {
        return (DataModel_IPreferencesContainer*)TransientHandleControlAccess((Handle_Standard_Transient*)handle);
    }

    internal static unsafe void PreferencesContainerHandleDestructor(Handle_DataModel_IPreferencesContainer* handle)
    {
        BaseContainerHandleDestructor((Handle_DataModel_BaseContainer*)handle);
    }

    internal static unsafe void ParameterHandleDestructor(Handle_DataModel_IParameter* handle)
    {
        ObjectHandleDestructor((Handle_DataModel_IObject*)handle);
    }

    /// <summary>
    /// The progress handles form a chain: UnmanagedProgressable, then IProgressable, then the
    /// pen-format progressable, then the progress indicator, then the shared-handle root. Each
    /// overload that takes anItem passes it down the chain with a cast.
    /// </summary>
    internal static unsafe Handle_Message_ProgressIndicator* ProgressIndicatorHandleConstructor(Handle_Message_ProgressIndicator* handle)
    {
        SharedHandleConstructor((Handle_MMgt_TShared*)handle);
        return handle;
    }

    internal static unsafe Handle_PenFormatData_IProgressable* PenProgressableHandleConstructor(Handle_PenFormatData_IProgressable* handle)
    {
        ProgressIndicatorHandleConstructor((Handle_Message_ProgressIndicator*)handle);
        return handle;
    }

    internal static unsafe Handle_PenFormatData_IProgressable* PenProgressableHandleConstructor(Handle_PenFormatData_IProgressable* handle, PenFormatData_IProgressable* anItem)
    {
        ProgressIndicatorHandleConstructor((Handle_Message_ProgressIndicator*)handle, (Message_ProgressIndicator*)anItem);
        return handle;
    }

    internal static unsafe Handle_DataModel_IProgressable* ProgressableHandleConstructor(Handle_DataModel_IProgressable* handle)
    {
        PenProgressableHandleConstructor((Handle_PenFormatData_IProgressable*)handle);
        return handle;
    }

    internal static unsafe Handle_DataModel_IProgressable* ProgressableHandleConstructor(Handle_DataModel_IProgressable* handle, DataModel_IProgressable* anItem)
    {
        PenProgressableHandleConstructor((Handle_PenFormatData_IProgressable*)handle, (PenFormatData_IProgressable*)anItem);
        return handle;
    }

    internal static unsafe Handle_DataModel_UnmanagedProgressable* UnmanagedProgressableHandleConstructor(Handle_DataModel_UnmanagedProgressable* handle)
    {
        ProgressableHandleConstructor((Handle_DataModel_IProgressable*)handle);
        return handle;
    }

    internal static unsafe Handle_DataModel_UnmanagedProgressable* UnmanagedProgressableHandleConstructor(Handle_DataModel_UnmanagedProgressable* handle, DataModel_UnmanagedProgressable* anItem)
    {
        ProgressableHandleConstructor((Handle_DataModel_IProgressable*)handle, (DataModel_IProgressable*)anItem);
        return handle;
    }

    internal static unsafe Handle_DataModel_UnmanagedProgressable* UnmanagedProgressableHandleAssign(Handle_DataModel_UnmanagedProgressable* handle, Handle_DataModel_UnmanagedProgressable* aHandle)
    {
        TransientHandleAssignItem((Handle_Standard_Transient*)handle, TransientHandleAccess((Handle_Standard_Transient*)aHandle));
        return handle;
    }

    internal static unsafe DataModel_UnmanagedProgressable* UnmanagedProgressableHandleGet(Handle_DataModel_UnmanagedProgressable* handle)
    {
        return (DataModel_UnmanagedProgressable*)TransientHandleControlAccess((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// The container embeds an object map 28 bytes in, whose base map is 12 bytes further, so the
    /// count is read from offset 40. It counts map entries, not distinct object types.
    /// </summary>
    internal static unsafe int BaseContainerObjectsCount(DataModel_BaseContainer* container)
    {
        return BaseMapExtent((NCollection_BaseMap*)((byte*)container + 28 + 12));
    }

    internal static unsafe void* ObjectHandleDeletingDestructor(Handle_DataModel_IObject* handle, uint flags)
    {
        ObjectHandleDestructor(handle);
        if ((flags & 1u) != 0u)
        {
            OperatorDeleteSized((void*)handle, 4u);
        }
        return handle;
    }

    /// <summary>
    /// Stores the confusion tolerance once so later code reads the field instead of calling
    /// PrecisionConfusion again.
    /// </summary>
    internal static void InitConfusionTolerance()
    {
        ConfusionTolerance = PrecisionConfusion();
    }

    /// <summary>
    /// The square is kept so distance tests can compare squared lengths without a square root. If
    /// PrecisionConfusion returned 0.001, this would store 0.000001.
    /// </summary>
    internal static void InitSquareConfusionTolerance()
    {
        SquareConfusionTolerance = PrecisionConfusion() * PrecisionConfusion();
    }

    /// <summary>
    /// Copies the integer at map offset 16 into the first slot and the bucket array pointer into
    /// the slot at offset 4, then sets the slot at offset 8 to -1 and the slot at offset 12 to 0.
    /// </summary>
    internal static unsafe void BaseMapIteratorConstructor(NCollection_BaseMap.Iterator* iterator, NCollection_BaseMap* theMap)
    {
        *(int*)iterator = *(int*)((byte*)theMap + 16);
        *(int*)((byte*)iterator + 4) = *(int*)theMap;
        *(int*)((byte*)iterator + 8) = -1;
        *(int*)((byte*)iterator + 12) = 0;
        // When the map has no bucket array, the first slot is forced to -1 before the first step.
        if (*(int*)((byte*)iterator + 4) == 0)
        {
            *(int*)iterator = -1;
        }
        // The first Next moves the fresh iterator onto the first entry, if there is one, so More
        // is meaningful right away.
        BaseMapIteratorNext(iterator);
    }

    internal static unsafe Handle_DataModel_IDataModel* DataModelHandleAssign(Handle_DataModel_IDataModel* handle, Handle_DataModel_IDataModel* aHandle)
    {
        TransientHandleAssignItem((Handle_Standard_Transient*)handle, TransientHandleAccess((Handle_Standard_Transient*)aHandle));
        return handle;
    }

    /// <summary>
    /// Mixes the three integers of the key. Example with 3, 1, 0 and theUpper 10: 3 + (1 &lt;&lt;
    /// 10) = 1027; 1027 ^ (1027 &gt;&gt; 6 = 16) = 1043; adding 0 &lt;&lt; 5 keeps 1043; 1043 ^
    /// (1043 &gt;&gt; 11 = 0) = 1043; 1043 % 10 = 3.
    /// </summary>
    internal static unsafe int HashCode(DataModel_ObjectWithSubPart* theObj, int theUpper)
    {
        int hash = *(int*)theObj;
        hash = hash + (*(int*)((byte*)theObj + 4) << 10);
        hash = hash ^ hash >> 6;
        hash = hash + (*(int*)((byte*)theObj + 8) << 5);
        hash = hash ^ hash >> 11;
        // Masking with int.MaxValue clears the sign bit, so the result lies in 0 to theUpper - 1
        // even when the shifts overflow. A theUpper of 0 throws DivideByZeroException.
        return (hash & int.MaxValue) % theUpper;
    }

    /// <summary>
    /// Compares the same three integers that HashCode mixes, so equal keys always land in the same
    /// bucket.
    /// </summary>
    internal static unsafe uint IsEqual(DataModel_ObjectWithSubPart* theOne, DataModel_ObjectWithSubPart* theTwo)
    {
        if (*(int*)theOne == *(int*)theTwo
            && *(int*)((byte*)theOne + 4) == *(int*)((byte*)theTwo + 4)
            && *(int*)((byte*)theOne + 8) == *(int*)((byte*)theTwo + 8))
        {
            return 1u;
        }
        return 0u;
    }

    /// <summary>
    /// The selected-objects map is embedded 296 bytes into the document. The returned pointer
    /// points into the document and is valid only while the document lives.
    /// </summary>
    internal static unsafe SelectedObjectsMap* DocumentSelectedObjectsMap(DataModel_Document* document)
    {
        return (SelectedObjectsMap*)((byte*)document + 296);
    }

    internal static unsafe void MapOfObjectWithSubPartDestructor(DataModel_MapOfObjectWithSubPart* map)
    {
        ObjectWithSubPartMapDestructor((ObjectWithSubPartMap*)map);
    }

    /// <summary>
    /// Returns true only when every filter accepts the id, so an empty filter list yields true. It
    /// stops at the first rejection and does not call the filters after it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsOk(IList<ISelectionFilter> theFilters, int theObjectId)
    {
        foreach (ISelectionFilter filter in theFilters)
        {
            if (!filter.IsOk(theObjectId))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Memoises the filter verdict per object id in theOptimizeDic. Once an id is stored, including
    /// a false result, the filters are not consulted again for that id through this dictionary.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool checkAddIsOk(int theObjectID, IList<ISelectionFilter> theFilters, Dictionary<int, bool> theOptimizeDic)
    {
        if (theOptimizeDic.ContainsKey(theObjectID))
        {
            return theOptimizeDic[theObjectID];
        }
        bool isOk = IsOk(theFilters, theObjectID);
        theOptimizeDic[theObjectID] = isOk;
        return isOk;
    }

    internal static unsafe void ObjectWithSubPartMapIteratorDestructor(ObjectWithSubPartMap.Iterator* iterator)
    {
        ObjectWithSubPartCollectionIteratorDestructor((ObjectWithSubPartCollection.Iterator*)iterator);
    }

    /// <summary>
    /// Adds a key to a hash set. An existing equal key returns 0 and changes nothing; otherwise a
    /// node is prepended to the bucket and 1 is returned.
    /// </summary>
    internal static unsafe uint AddObjectWithSubPart(ObjectWithSubPartMap* map, DataModel_ObjectWithSubPart* K)
    {
        NCollection_BaseMap* baseMap = (NCollection_BaseMap*)((byte*)map + 12);
        if (BaseMapResizable(baseMap) != 0u)
        {
            // The set is grown before hashing for the same reason as in BindObjectList: the bucket
            // index must match the final bucket array.
            ObjectWithSubPartMapReSize(map, BaseMapExtent(baseMap));
        }
        ObjectWithSubPartMap.MapNode** buckets = *(ObjectWithSubPartMap.MapNode***)baseMap;
        int bucket = HashCode(K, BaseMapNbBuckets(baseMap));
        ObjectWithSubPartMap.MapNode* node = buckets[bucket];
        while (node != null)
        {
            if (IsEqual(ObjectWithSubPartMapNodeKey(node), K) != 0u)
            {
                return 0u;
            }
            node = *(ObjectWithSubPartMap.MapNode**)ListNodeNext((NCollection_ListNode*)node);
        }
        // The 16-byte node holds the next link followed by the three-integer key at offset 4.
        ObjectWithSubPartMap.MapNode* memory = (ObjectWithSubPartMap.MapNode*)AllocateObjectWithSubPartMapNode(16u, (Handle_NCollection_BaseAllocator*)((byte*)map + 4));
        ObjectWithSubPartMap.MapNode* newNode = null;
        if (memory != null)
        {
            newNode = ConstructObjectWithSubPartMapNode(memory, K, (NCollection_ListNode*)buckets[bucket]);
        }
        buckets[bucket] = newNode;
        BaseMapIncrement(baseMap);
        return 1u;
    }

    internal static unsafe int ObjectWithSubPartMapExtent(ObjectWithSubPartMap* map)
    {
        return BaseMapExtent((NCollection_BaseMap*)((byte*)map + 12));
    }

    internal static unsafe uint ObjectWithSubPartMapIteratorMore(ObjectWithSubPartMap.Iterator* iterator)
    {
        return BaseMapIteratorMore((NCollection_BaseMap.Iterator*)((byte*)iterator + 4));
    }

    internal static unsafe void ObjectWithSubPartMapIteratorNext(ObjectWithSubPartMap.Iterator* iterator)
    {
        BaseMapIteratorNext((NCollection_BaseMap.Iterator*)((byte*)iterator + 4));
    }

    internal static unsafe void* DataModelHandleDeletingDestructor(Handle_DataModel_IDataModel* handle, uint flags)
    {
        DataModelHandleDestructor(handle);
        if ((flags & 1u) != 0u)
        {
            OperatorDeleteSized((void*)handle, 4u);
        }
        return handle;
    }

    /// <summary>
    /// The set node is built as a plain list node carrying the key and the given next link.
    /// </summary>
    internal static unsafe ObjectWithSubPartMap.MapNode* ConstructObjectWithSubPartMapNode(ObjectWithSubPartMap.MapNode* node, DataModel_ObjectWithSubPart* theKey, NCollection_ListNode* theNext)
    {
        ConstructObjectWithSubPartNode((ObjectWithSubPartNode*)node, theKey, theNext);
        return node;
    }

    /// <summary>
    /// In a set node the key is the node value, 4 bytes in.
    /// </summary>
    internal static unsafe DataModel_ObjectWithSubPart* ObjectWithSubPartMapNodeKey(ObjectWithSubPartMap.MapNode* node)
    {
        return ObjectWithSubPartNodeValue((ObjectWithSubPartNode*)node);
    }

    internal static unsafe DataModel_ObjectWithSubPart* ObjectWithSubPartNodeValue(ObjectWithSubPartNode* node)
    {
        return (DataModel_ObjectWithSubPart*)((byte*)node + 4);
    }

    /// <summary>
    /// In the selected-objects map the key sits 12 bytes into the node.
    /// </summary>
    internal static unsafe int* SelectedObjectsMapNodeKey(SelectedObjectsMap.DataMapNode* node)
    {
        return (int*)((byte*)node + 12);
    }

    internal static unsafe void* OperatorNew(uint size)
    {
        return StandardAllocate(size);
    }

    /// <summary>
    /// Runs the list destructor and releases the memory through the list's own operator delete only
    /// when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* ListOfShapeDeletingDestructor(TopoDS_ListOfShape* list, uint flags)
    {
        ListOfShapeDestructor(list);
        if ((flags & 1u) != 0u)
        {
            ListOfShapeOperatorDelete((void*)list);
        }
        return list;
    }

    /// <summary>
    /// The application handle chain runs StdAppNative, then TDocStd, then CDF, then CDM, then the
    /// transient root; each level only calls the one below.
    /// </summary>
    internal static unsafe Handle_CDM_Application* CdmApplicationHandleConstructor(Handle_CDM_Application* handle)
    {
        TransientHandleConstructor((Handle_Standard_Transient*)handle);
        return handle;
    }

    internal static unsafe Handle_CDF_Application* CdfApplicationHandleConstructor(Handle_CDF_Application* handle)
    {
        CdmApplicationHandleConstructor((Handle_CDM_Application*)handle);
        return handle;
    }

    internal static unsafe Handle_TDocStd_Application* DocStdApplicationHandleConstructor(Handle_TDocStd_Application* handle)
    {
        CdfApplicationHandleConstructor((Handle_CDF_Application*)handle);
        return handle;
    }

    internal static unsafe Handle_CDM_MessageDriver* MessageDriverHandleAssign(Handle_CDM_MessageDriver* handle, Handle_CDM_MessageDriver* aHandle)
    {
        TransientHandleAssignItem((Handle_Standard_Transient*)handle, TransientHandleAccess((Handle_Standard_Transient*)aHandle));
        return handle;
    }

    /// <summary>
    /// This overload binds the handle directly to a raw driver pointer instead of reading the
    /// pointer from another handle.
    /// </summary>
    internal static unsafe Handle_CDM_MessageDriver* MessageDriverHandleAssign(Handle_CDM_MessageDriver* handle, CDM_MessageDriver* anItem)
    {
        TransientHandleAssignItem((Handle_Standard_Transient*)handle, (Standard_Transient*)anItem);
        return handle;
    }

    internal static unsafe CDM_MessageDriver* MessageDriverHandleGet(Handle_CDM_MessageDriver* handle)
    {
        return (CDM_MessageDriver*)TransientHandleControlAccess((Handle_Standard_Transient*)handle);
    }

    internal static unsafe Handle_TDocStd_Document* DocStdDocumentHandleAssign(Handle_TDocStd_Document* handle, Handle_TDocStd_Document* aHandle)
    {
        TransientHandleAssignItem((Handle_Standard_Transient*)handle, TransientHandleAccess((Handle_Standard_Transient*)aHandle));
        return handle;
    }

    internal static unsafe Handle_StdAppNative* StdAppNativeHandleConstructor(Handle_StdAppNative* handle)
    {
        DocStdApplicationHandleConstructor((Handle_TDocStd_Application*)handle);
        return handle;
    }

    internal static unsafe Handle_StdAppNative* StdAppNativeHandleAssign(Handle_StdAppNative* handle, Handle_StdAppNative* aHandle)
    {
        TransientHandleAssignItem((Handle_Standard_Transient*)handle, TransientHandleAccess((Handle_Standard_Transient*)aHandle));
        return handle;
    }

    internal static unsafe Standard_Failure* FailureHandleGet(Handle_Standard_Failure* handle)
    {
        return (Standard_Failure*)TransientHandleControlAccess((Handle_Standard_Transient*)handle);
    }

    /// <summary>
    /// The message pointer is stored 8 bytes into the failure. A non-null pointer is advanced 4
    /// bytes before it is returned as text; a null pointer is returned unchanged.
    /// </summary>
    internal static unsafe sbyte* FailureGetMessageString(Standard_Failure* failure)
    {
        sbyte* message = *(sbyte**)((byte*)failure + 8);
        if (message != null)
        {
            return message + 4;
        }
        return message;
    }

    internal static unsafe void TdfDataHandleDestructor(Handle_TDF_Data* handle)
    {
        SharedHandleDestructor((Handle_MMgt_TShared*)handle);
    }

    internal static unsafe void TdfDeltaListDestructor(TDF_DeltaList* list)
    {
        DeltaListDestroy(list);
    }

    internal static unsafe void ReferencesListDestructor(CDM_ListOfReferences* list)
    {
        ReferencesListDestroy(list);
    }

    internal static unsafe void MetaDataHandleDestructor(Handle_CDM_MetaData* handle)
    {
        TransientHandleDestructor((Handle_Standard_Transient*)handle);
    }

    internal static unsafe DataModel_DocumentStorageDriver* StorageDriverHandleGet(Handle_DataModel_DocumentStorageDriver* handle)
    {
        return (DataModel_DocumentStorageDriver*)TransientHandleControlAccess((Handle_Standard_Transient*)handle);
    }

    internal static unsafe DataModel_DocumentRetrievalDriver* RetrievalDriverHandleGet(Handle_DataModel_DocumentRetrievalDriver* handle)
    {
        return (DataModel_DocumentRetrievalDriver*)TransientHandleControlAccess((Handle_Standard_Transient*)handle);
    }

    internal static unsafe Handle_Standard_Type* StdAppNativeDynamicType(StdAppNative* application)
    {
        return StdAppNative_Type_();
    }

    internal static unsafe void ResourceManagerHandleDestructor(Handle_Resource_Manager* handle)
    {
        SharedHandleDestructor((Handle_MMgt_TShared*)handle);
    }

    /// <summary>
    /// Message drivers and CDM applications are destroyed as plain transient objects; the console
    /// driver goes through the message-driver destructor.
    /// </summary>
    internal static unsafe void MessageDriverDestructor(CDM_MessageDriver* driver)
    {
        TransientDestructor((Standard_Transient*)driver);
    }

    internal static unsafe void CdmApplicationDestructor(CDM_Application* application)
    {
        TransientDestructor((Standard_Transient*)application);
    }

    internal static unsafe void COutMessageDriverDestructor(CDM_COutMessageDriver* driver)
    {
        MessageDriverDestructor((CDM_MessageDriver*)driver);
    }

    /// <summary>
    /// Opens theFile with the retrieval driver temporarily pointed at theRes and theDir.
    /// </summary>
    internal static unsafe PCDM_ReaderStatus OpenWithResource(StdAppNative* application, Handle_TDocStd_Document* theDoc, TCollection_ExtendedString* theFile, char* theRes, char* theDir)
    {
        // This status is returned unchanged when no retrieval driver is registered, so the
        // document is never opened in that case.
        PCDM_ReaderStatus status = PCDM_ReaderStatus.PCDM_RS_UnknownFileDriver;
        Handle_DataModel_DocumentRetrievalDriver* driver = GetRetrievalDriver();
        if (TransientHandleIsNull((Handle_Standard_Transient*)driver) == 0u)
        {
            // The resource is set just before Open and reset to null right after, so the next
            // normal open does not reuse these settings.
            RetrievalDriverSetResource(RetrievalDriverHandleGet(driver), theRes, theDir);
            status = DocStdApplicationOpen((TDocStd_Application*)application, theFile, theDoc);
            RetrievalDriverSetResource(RetrievalDriverHandleGet(driver), null, null);
        }
        return status;
    }

    /// <summary>
    /// The selected-objects map exposes its count and iteration through the base map at offset 12
    /// and the iterator at offset 4, like the other maps here.
    /// </summary>
    internal static unsafe int SelectedObjectsMapExtent(SelectedObjectsMap* map)
    {
        return BaseMapExtent((NCollection_BaseMap*)((byte*)map + 12));
    }

    internal static unsafe uint SelectedObjectsMapIteratorMore(SelectedObjectsMap.Iterator* iterator)
    {
        return BaseMapIteratorMore((NCollection_BaseMap.Iterator*)((byte*)iterator + 4));
    }

    internal static unsafe void SelectedObjectsMapIteratorNext(SelectedObjectsMap.Iterator* iterator)
    {
        BaseMapIteratorNext((NCollection_BaseMap.Iterator*)((byte*)iterator + 4));
    }

    internal static unsafe void SelectedObjectsMapIteratorDestructor(SelectedObjectsMap.Iterator* iterator)
    {
        SelectedObjectsCollectionIteratorDestructor((SelectedObjectsCollection.Iterator*)iterator);
    }

    /// <summary>
    /// An object reference node stores its value 4 bytes in; both accessors return that address.
    /// </summary>
    internal static unsafe DataModel_ObjectReference* ObjectReferenceNodeValue(ObjectReferenceNode* node)
    {
        return (DataModel_ObjectReference*)((byte*)node + 4);
    }

    internal static unsafe DataModel_ObjectReference* ObjectReferenceNodeChangeValue(ObjectReferenceNode* node)
    {
        return (DataModel_ObjectReference*)((byte*)node + 4);
    }

    /// <summary>
    /// Text-object handles are built as groupable handles.
    /// </summary>
    internal static unsafe Handle_DataModel_ITextObject* TextObjectHandleConstructor(Handle_DataModel_ITextObject* handle)
    {
        GroupableHandleConstructor((Handle_DataModel_IGroupable*)handle);
        return handle;
    }

    internal static unsafe Handle_DataModel_ITextObject* TextObjectHandleAssign(Handle_DataModel_ITextObject* handle, Handle_DataModel_ITextObject* aHandle)
    {
        TransientHandleAssignItem((Handle_Standard_Transient*)handle, TransientHandleAccess((Handle_Standard_Transient*)aHandle));
        return handle;
    }

    /// <summary>
    /// The box stores four floats. Min is the first value minus the third and the second minus the
    /// fourth, so the first pair acts as a centre and the second as half-sizes. Example: centre 5
    /// and half-size 2 give 3 here and 7 in BoxCornerMax.
    /// </summary>
    internal static unsafe gp_XY* BoxCornerMin(Bnd_B2f* box, gp_XY* result)
    {
        XYConstructor(result, (double)(*(float*)box - *(float*)((byte*)box + 8)), (double)(*(float*)((byte*)box + 4) - *(float*)((byte*)box + 12)));
        return result;
    }

    /// <summary>
    /// Widens the sums to double before building the point.
    /// </summary>
    internal static unsafe gp_XY* BoxCornerMax(Bnd_B2f* box, gp_XY* result)
    {
        XYConstructor(result, (double)(*(float*)box + *(float*)((byte*)box + 8)), (double)(*(float*)((byte*)box + 4) + *(float*)((byte*)box + 12)));
        return result;
    }

    /// <summary>
    /// The text string lives at offset 0 of the builder and the font name at offset 8; both are set
    /// through ExtendedStringAssign rather than by pointer.
    /// </summary>
    internal static unsafe void TextBuilderSetText(PenFormatData_TextContourBuilder* builder, TCollection_ExtendedString* theText)
    {
        ExtendedStringAssign((TCollection_ExtendedString*)builder, theText);
    }

    internal static unsafe void TextBuilderSetFontName(PenFormatData_TextContourBuilder* builder, TCollection_ExtendedString* theFontName)
    {
        ExtendedStringAssign((TCollection_ExtendedString*)((byte*)builder + 8), theFontName);
    }

    /// <summary>
    /// Flags, encoding and font family are plain integers at offsets 16, 20 and 24, written with no
    /// validation.
    /// </summary>
    internal static unsafe void TextBuilderSetFlags(PenFormatData_TextContourBuilder* builder, int theFlags)
    {
        *(int*)((byte*)builder + 16) = theFlags;
    }

    internal static unsafe void TextBuilderSetEncoding(PenFormatData_TextContourBuilder* builder, int theEncoding)
    {
        *(int*)((byte*)builder + 20) = theEncoding;
    }

    internal static unsafe void TextBuilderSetFontFamily(PenFormatData_TextContourBuilder* builder, int theFontFamily)
    {
        *(int*)((byte*)builder + 24) = theFontFamily;
    }

    /// <summary>
    /// Character distance, line distance, size and angle are doubles at offsets 48, 56, 64 and 72,
    /// stored exactly as given.
    /// </summary>
    internal static unsafe void TextBuilderSetCharDistance(PenFormatData_TextContourBuilder* builder, double theCharDistance)
    {
        *(double*)((byte*)builder + 48) = theCharDistance;
    }

    internal static unsafe void TextBuilderSetLineDistance(PenFormatData_TextContourBuilder* builder, double theLineDistance)
    {
        *(double*)((byte*)builder + 56) = theLineDistance;
    }

    internal static unsafe void TextBuilderSetSize(PenFormatData_TextContourBuilder* builder, double theSize)
    {
        *(double*)((byte*)builder + 64) = theSize;
    }

    /// <summary>
    /// The alignment, fill flag and mirror direction are stored as 32-bit integers at offsets 88,
    /// 80 and 84.
    /// </summary>
    internal static unsafe void TextBuilderSetAlignment(PenFormatData_TextContourBuilder* builder, PenFormatData_TextAlignment theAlignment)
    {
        *(int*)((byte*)builder + 88) = (int)theAlignment;
    }

    internal static unsafe void TextBuilderSetFillArea(PenFormatData_TextContourBuilder* builder, uint isFillArea)
    {
        *(int*)((byte*)builder + 80) = (int)isFillArea;
    }

    internal static unsafe void TextBuilderSetMirror(PenFormatData_TextContourBuilder* builder, PenFormatData_MirrorDirection theMirror)
    {
        *(int*)((byte*)builder + 84) = (int)theMirror;
    }

    internal static unsafe void TextBuilderSetAngle(PenFormatData_TextContourBuilder* builder, double theAngle)
    {
        *(double*)((byte*)builder + 72) = theAngle;
    }

    /// <summary>
    /// Position and box return pointers into the builder, at offsets 96 and 112, so callers read or
    /// modify them in place.
    /// </summary>
    internal static unsafe gp_XY* TextBuilderPosition(PenFormatData_TextContourBuilder* builder)
    {
        return (gp_XY*)((byte*)builder + 96);
    }

    internal static unsafe Bnd_B2f* TextBuilderBox(PenFormatData_TextContourBuilder* builder)
    {
        return (Bnd_B2f*)((byte*)builder + 112);
    }

    internal static unsafe void StringMapIteratorDestructor(IntegerToStringMap.Iterator* iterator)
    {
        StringCollectionIteratorDestructor((StringCollection.Iterator*)iterator);
    }

    internal static unsafe int StringMapExtent(IntegerToStringMap* map)
    {
        return BaseMapExtent((NCollection_BaseMap*)((byte*)map + 12));
    }

    internal static unsafe uint StringMapIteratorMore(IntegerToStringMap.Iterator* iterator)
    {
        return BaseMapIteratorMore((NCollection_BaseMap.Iterator*)((byte*)iterator + 4));
    }

    internal static unsafe void StringMapIteratorNext(IntegerToStringMap.Iterator* iterator)
    {
        BaseMapIteratorNext((NCollection_BaseMap.Iterator*)((byte*)iterator + 4));
    }

    /// <summary>
    /// The string value follows the next link and the key, 8 bytes into the node.
    /// </summary>
    internal static unsafe TCollection_ExtendedString* StringMapNodeValue(IntegerToStringMap.DataMapNode* node)
    {
        return (TCollection_ExtendedString*)((byte*)node + 8);
    }

    /// <summary>
    /// Both integer accessors return the value 4 bytes into the node, so writes through either
    /// change the stored integer.
    /// </summary>
    internal static unsafe int* IntegerNodeValue(IntegerNode* node)
    {
        return (int*)((byte*)node + 4);
    }

    internal static unsafe int* IntegerNodeChangeValue(IntegerNode* node)
    {
        return (int*)((byte*)node + 4);
    }

    internal static unsafe void* StringMapNodeDeletingDestructor(IntegerToStringMap.DataMapNode* node, uint flags)
    {
        StringMapNodeDestructor(node);
        if ((flags & 1u) != 0u)
        {
            delete((void*)node);
        }
        return node;
    }

    /// <summary>
    /// Destroying a string map node only releases the string at offset 8.
    /// </summary>
    internal static unsafe void StringMapNodeDestructor(IntegerToStringMap.DataMapNode* node)
    {
        ExtendedStringDestructor((TCollection_ExtendedString*)((byte*)node + 8));
    }

    /// <summary>
    /// Unlike the hashed maps above, the packed map's count is read directly from offset 24 rather
    /// than through BaseMapExtent.
    /// </summary>
    internal static unsafe int PackedMapExtent(TColStd_PackedMapOfInteger* map)
    {
        return *(int*)((byte*)map + 24);
    }

    /// <summary>
    /// The second and third tolerance pairs repeat the same computation, giving each its own copy
    /// of the confusion value and its square.
    /// </summary>
    internal static void InitConfusionTolerance2()
    {
        ConfusionTolerance2 = PrecisionConfusion();
    }

    internal static void InitSquareConfusionTolerance2()
    {
        SquareConfusionTolerance2 = PrecisionConfusion() * PrecisionConfusion();
    }

    internal static void InitConfusionTolerance3()
    {
        ConfusionTolerance3 = PrecisionConfusion();
    }

    internal static void InitSquareConfusionTolerance3()
    {
        SquareConfusionTolerance3 = PrecisionConfusion() * PrecisionConfusion();
    }

    /// <summary>
    /// The point count is read from offset 16 of the curve.
    /// </summary>
    internal static unsafe int Curve3DNbPoints(PhGeom_Curve3D* curve)
    {
        return *(int*)((byte*)curve + 16);
    }

    /// <summary>
    /// First point passes the point storage at offset 12 and index 0 to Curve3DPoint; last point
    /// passes the storage's end and 1 instead.
    /// </summary>
    internal static unsafe gp_XYZ* Curve3DFirstPoint(PhGeom_Curve3D* curve)
    {
        return Curve3DPoint(*(int*)((byte*)curve + 12), 0);
    }

    internal static unsafe gp_XYZ* Curve3DLastPoint(PhGeom_Curve3D* curve)
    {
        return Curve3DPoint(Curve3DPointsEnd(*(int*)((byte*)curve + 12)), 1);
    }

    /// <summary>
    /// Builds a tool handle around anItem through the object-handle constructor.
    /// </summary>
    internal static unsafe Handle_DataModel_ITool* ToolHandleConstructor(Handle_DataModel_ITool* handle, DataModel_ITool* anItem)
    {
        ObjectHandleConstructor((Handle_DataModel_IObject*)handle, (DataModel_IObject*)anItem);
        return handle;
    }

    /// <summary>
    /// 3D toolpath handles are built as groupable handles.
    /// </summary>
    internal static unsafe Handle_DataModel_IToolpath3D* Toolpath3DHandleConstructor(Handle_DataModel_IToolpath3D* handle)
    {
        GroupableHandleConstructor((Handle_DataModel_IGroupable*)handle);
        return handle;
    }
}
