/*
 * Holds a layer's name together with the colors used to draw and to flash it. The constructor sets
 * both colors to red, and they keep that value until a caller sets them.
 */
using System.Drawing;


namespace  GALDELIO.Pritalio.OCC.Algo
{
   public class LayerColorDescriptor
    {

        public LayerColorDescriptor(string theName)
        {
            Name = theName;
            DrawnColor = FlashColor = Color.Red;
        }


        private string myName;

        public string Name
        {
            get { return myName; }
            set { myName = value; }
        }


        private Color myDrawnColor;

        public Color DrawnColor
        {
            get { return myDrawnColor; }
            set { myDrawnColor = value; }
        }

        private Color myFlashColor;

        public Color FlashColor
        {
            get { return myFlashColor; }
            set { myFlashColor = value; }
        }
    }
}
