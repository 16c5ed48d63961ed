namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Linq;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief Specialized algorithmic model to calculate laser routes from given source objects.
    public class LaserRuboutAlgo : ContourRoutingAlgo
    {
        /// @brief Creates the model.
        /// @param doc Reference to the owning OccDocument
        public LaserRuboutAlgo(GALDELIO.Core.OCC.Common.OccDocument doc)
            : base(doc)
        {
        }

        /// @brief Returns first error and lists of objects that could not be converted into laser routes
        /// @param[out] theInvalid All invalid object names
        /// @param[out] theIgnored All ignored object names
        /// @param[out] theEmptyLayers All empty layer names
        /// @return Whether errors are available
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetLastRuboutError(out IList<string> theInvalid, out IList<string> theIgnored, out IList<string> theEmptyLayers)
        {
            // Collects the names of objects that failed conversion, sorted by code: 200 invalid,
            // 201 empty layer, 202 ignored.
            string name;
            IEnumerator<AlgoMessage> iter = null;
            name = null;

            // Becomes true as soon as any of the three codes appears, even if no name can be
            // resolved for it.
            bool ret = false;

            // The output lists are always created, so callers get empty lists rather than null
            // when there are no results.
            theInvalid = new List<string>();
            theIgnored = new List<string>();
            theEmptyLayers = new List<string>();
            if (this.myResults != null && this.myResults.Count > 0)
            {
                using (iter = this.myResults.GetEnumerator())
                {
                    while (iter.MoveNext())
                    {
                        AlgoMessage msg = iter.Current;
                        if (msg.Code == 200 ||
                            msg.Code == 201 ||
                            msg.Code == 202)
                        {
                            ret = true;
                            name = string.Empty;
                            // A Value1 of -1 means the message refers to no object, so the name
                            // stays empty and nothing is added.
                            if (msg.Value1 != -1)
                            {
                                name = this.Document.GetObjectName(msg.Value1);
                            }

                            // Do not store path names since they are empty
                            if (!string.IsNullOrEmpty(name))
                            {
                                // Only the three codes reach here; the default branch never runs
                                // but keeps the switch complete.
                                switch (msg.Code)
                                {
                                    case 200:
                                        theInvalid.Add(name);
                                        break;
                                    case 201:
                                        theEmptyLayers.Add(name);
                                        break;
                                    case 202:
                                        theIgnored.Add(name);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// @brief Returns list of information about zero width objects grouped by layer
        /// @return List of zero width objects
        public IList<ObjectsByLayersInfo> GetZeroWidthObjectsInfo()
        {
            // Groups code 203 messages by layer: Value1 is the layer object and Value2 the
            // zero-width object on it.
            Dictionary<int, ObjectsByLayersInfo> layers = null;
            IEnumerator<AlgoMessage> iter = null;
            List<ObjectsByLayersInfo> ret;
            string layername = null;

            ret = null;

            layers = new Dictionary<int, ObjectsByLayersInfo>();

            if (this.myResults != null && this.myResults.Count > 0)
            {
                using (iter = this.myResults.GetEnumerator())
                {
                    while (iter.MoveNext())
                    {
                        AlgoMessage msg = iter.Current;
                        if (msg.Code == 203)
                        {
                            // Both IDs must be set; a message with -1 in either slot is skipped.
                            if (msg.Value1 != -1 && msg.Value2 != -1)
                            {
                                // The layer name is looked up only once per layer, when that layer
                                // is first seen.
                                if (!layers.ContainsKey(msg.Value1))
                                {
                                    layername = this.Document.GetObjectName(msg.Value1);
                                    if (string.IsNullOrEmpty(layername))
                                    {
                                        // A layer without a name is not added, so every object of
                                        // that layer is dropped, including in later messages.
                                        continue;
                                    }

                                    layers.Add(msg.Value1, new ObjectsByLayersInfo(layername));
                                }

                                layers[msg.Value1].AddObject(msg.Value2);
                            }
                        }
                    }
                }
            }

            // Always returns a list, empty when no zero-width objects were reported; the order
            // follows dictionary enumeration.
            ret = new List<ObjectsByLayersInfo>();
            if (layers.Count > 0)
            {
                ret.AddRange(layers.Values);
            }

            return ret;
        }
    }
    /// @}
    /// @}
    /// @}
}
