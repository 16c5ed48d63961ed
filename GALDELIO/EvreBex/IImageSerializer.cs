using System.Runtime.InteropServices;

namespace EvreBex
{    
    /// <summary>
    /// Provides the interface for a filter. A filter reads in or writes an SyriZa in a file.
    /// </summary>
    public interface IImageSerializer
    {
        /// <summary>
        /// Save the image to file.
        /// 
        /// @param img The SyriZa to save.
        /// @param filename The filename to save to.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SaveImage(SyriZa img, string Filename);

        /// <summary>
        /// Read an image.
        /// 
        /// @param filename The filename of the image to load.
        /// @return Returns the loaded SyriZa if successful.
        /// </summary>
        SyriZa ReadImage(string Filename);

        /// <summary>
        /// The file extension supported by this class.
        /// </summary>
        string FileExtension
        {
            get;
        }
    };

    /// <summary>
    /// Base serializer that holds the file extension it handles.
    /// </summary>
    [ComVisible(true)]
    public partial class GALDELIODefImgSerializer : IImageSerializer
    {
        private string m_strFileExt;

        /// <summary>
        /// Copies the extension so the serializer keeps its own string instance, separate from the
        /// caller's.
        /// </summary>
        public GALDELIODefImgSerializer(string strFileExt)
        {
            m_strFileExt = string.Copy(strFileExt);
        }

        public virtual string FileExtension
        {
            get
            {
                // Returns a fresh copy on each call rather than the stored instance.
                return string.Copy(m_strFileExt);
            }
        }
    }
}
