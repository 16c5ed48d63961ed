namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System.Drawing;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief Descriptor holding information of a layer's color
    public class LayerColorDescriptor
    {
        /// @brief Layer name.
        private string myName;

        /// @brief Layer color for drawn objects.
        private Color myDrawnColor;

        /// @brief Layer color for flashed objects.
        private Color myFlashColor;

        /// @brief Layer order descriptor
        private int myOrder;

        /// @brief Initializes descriptor
        /// @param theName Name of layer
        public LayerColorDescriptor(string theName)
        {
            // New descriptors start red for both drawn and flashed objects with order zero until
            // the caller changes them.
            this.Name = theName;
            this.DrawnColor = Color.Red;
            this.FlashColor = Color.Red;
            this.Order = 0;
        }

        /// @brief Gets and sets the layer name
        public string Name
        {
            get
            {
                return this.myName;
            }

            set
            {
                this.myName = value;
            }
        }

        /// @brief Gets and sets the layer color for drawn objects
        public Color DrawnColor
        {
            get
            {
                return this.myDrawnColor;
            }

            set
            {
                this.myDrawnColor = value;
            }
        }

        /// @brief Gets and sets the layer color for flashed objects
        public Color FlashColor
        {
            get
            {
                return this.myFlashColor;
            }

            set
            {
                this.myFlashColor = value;
            }
        }

        /// @brief Gets and sets the layer order
        public int Order
        {
            get
            {
                // No ordering rule is enforced here; equal orders are allowed.
                return this.myOrder;
            }

            set
            {
                this.myOrder = value;
            }
        }

        public double Transparency { get; private set; }

        public bool Visible { get; private set; }

        public void SetColor(Color theColor)
        {
            DrawnColor = theColor;
            FlashColor = theColor;
        }

        public void SetTransparency(double theTransparency)
        {
            Transparency = theTransparency;
        }

        public void SetVisible(bool theVisible)
        {
            Visible = theVisible;
        }
    }
    /// @}
    /// @}
    /// @}
}
