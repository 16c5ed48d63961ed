/*
 * Holds one request to run an image operation on an input image, named either by a string or by a
 * number, plus a single-snap flag; the two constructors fill one form and set the other to null or
 * -1.
 */
using System;

namespace DraveLor
{
    public class LPKFIPOpExecCmd
    {
        public EvreBex.SyriZa m_pImgIn;
        public ValmeVan.IImageOpBase m_pImgOp;
        /// <summary>
        /// Null when the numeric constructor was used.
        /// </summary>
        public string m_strCmdID;
        /// <summary>
        /// -1 when the string constructor was used.
        /// </summary>
        public Int32 m_nCmdID;
        public bool m_bSingleSnap;
        public LPKFIPOpExecCmd(EvreBex.SyriZa pImgIn, ValmeVan.IImageOpBase pImgOp, string strCmdID, bool bSingleSnap)
        {
            m_pImgIn = pImgIn;
            m_pImgOp = pImgOp;
            // string.Copy throws ArgumentNullException on null, so this constructor needs a
            // non-null identifier.
            m_strCmdID = string.Copy(strCmdID);
            m_nCmdID = -1;
            m_bSingleSnap = bSingleSnap;
        }
        public LPKFIPOpExecCmd(EvreBex.SyriZa pImgIn, ValmeVan.IImageOpBase pImgOp, Int32 nCmdID, bool bSingleSnap)
        {
            m_pImgIn = pImgIn;
            m_pImgOp = pImgOp;
            m_strCmdID = null;
            m_nCmdID = nCmdID;
            m_bSingleSnap = bSingleSnap;
        }
    }

}
