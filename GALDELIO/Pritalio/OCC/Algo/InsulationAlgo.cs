/*
 * Turns problem messages from the last contour routing calculation into object names for
 * reporting. Both methods scan the inherited myResults list and resolve numeric IDs through
 * Document.GetObjectName, so they only give results after a calculation has filled myResults.
 * Codes 100 to 102 mark rubout problems and code 103 marks objects of zero width. Messages with
 * any other code are ignored.
 */
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    public class InsulationAlgo : ContourRoutingAlgo
    {
        #region Constants

        /// <summary>
        /// Message codes matched against AlgoMessage.Code; the rubout codes are sorted into the
        /// three output lists by GetLastRuboutError.
        /// </summary>
        private const int RuboutInvalidCode = 100;
        private const int RuboutEmptyLayerCode = 101;
        private const int RuboutIgnoredCode = 102;
        private const int ZeroWidthObjectCode = 103;

        #endregion

        #region Constructor
        public InsulationAlgo(OccDocument doc) : base(doc)
        { }
        #endregion

        /// <summary>
        /// Collects the object names reported as rubout problems by the last calculation
        /// </summary>
        /// <param name="theInvalid">names of invalid objects</param>
        /// <param name="theIgnored">names of ignored objects</param>
        /// <param name="theEmptyLayers">names of empty layers</param>
        /// <returns>true if the last calculation reported any rubout problem</returns>
        public bool GetLastRuboutError(out IList<string> theInvalid, out IList<string> theIgnored, out IList<string> theEmptyLayers)
        {
            // All three lists are created up front, so callers get empty lists rather than null
            // when there is no result.
            bool hasError = false;
            theInvalid = new List<string>();
            theIgnored = new List<string>();
            theEmptyLayers = new List<string>();

            if (myResults != null && myResults.Count > 0)
            {
                foreach (AlgoMessage message in myResults)
                {
                    if (message.Code != RuboutInvalidCode &&
                        message.Code != RuboutEmptyLayerCode &&
                        message.Code != RuboutIgnoredCode)
                        continue;

                    // The flag is set before the name lookup. A rubout message with an invalid ID
                    // or an unnamed object therefore still makes the method return true, even
                    // though no list gains a name.
                    hasError = true;
                    string name = string.Empty;
                    if (message.Value1 != BaseModel.InvalidID)
                        name = Document.GetObjectName(message.Value1);

                    if (string.IsNullOrEmpty(name))
                        continue;

                    switch (message.Code)
                    {
                        case RuboutInvalidCode:
                            theInvalid.Add(name);
                            break;
                        case RuboutEmptyLayerCode:
                            theEmptyLayers.Add(name);
                            break;
                        case RuboutIgnoredCode:
                            theIgnored.Add(name);
                            break;
                    }
                }
            }
            return hasError;
        }

        /// <summary>
        /// Collects the objects of zero width reported by the last calculation, grouped by layer
        /// </summary>
        /// <returns>one entry for each layer holding objects of zero width</returns>
        public IList<ObjectsByLayersInfo> GetZeroWidthObjectsInfo()
        {
            Dictionary<int, ObjectsByLayersInfo> infoByLayer = new Dictionary<int, ObjectsByLayersInfo>();

            if (myResults != null && myResults.Count > 0)
            {
                foreach (AlgoMessage message in myResults)
                {
                    // Value1 holds the layer ID and Value2 the object ID, and a message missing
                    // either one is skipped.
                    if (message.Code != ZeroWidthObjectCode ||
                        message.Value1 == BaseModel.InvalidID ||
                        message.Value2 == BaseModel.InvalidID)
                        continue;

                    if (!infoByLayer.ContainsKey(message.Value1))
                    {
                        string layerName = Document.GetObjectName(message.Value1);
                        // An unnamed layer is not cached, so every later message for it repeats
                        // the lookup and is dropped too.
                        if (string.IsNullOrEmpty(layerName))
                            continue;
                        infoByLayer.Add(message.Value1, new ObjectsByLayersInfo(layerName));
                    }
                    // Messages that share a layer ID fill one entry. For example, messages (5,11)
                    // and (5,12) give a single entry for layer 5 holding objects 11 and 12.
                    infoByLayer[message.Value1].AddObject(message.Value2);
                }
            }

            // The result is never null; when there are no messages, it is an empty list.
            List<ObjectsByLayersInfo> result = new List<ObjectsByLayersInfo>();
            if (infoByLayer.Count > 0)
                result.AddRange(infoByLayer.Values);
            return result;
        }
    }
}
