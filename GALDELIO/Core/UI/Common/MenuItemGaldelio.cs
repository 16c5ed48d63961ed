using System.Windows.Forms;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// A helper class which stores the values parsed from the menu definition
    /// </summary>
    public class MenuItemGaldelio
    {
        /// <summary> name of the item </summary>
        private string myName;
        /// <summary> visible string on the control </summary>
        private string myText;
        /// <summary> THe tooltip of the item </summary>
        private string myTooltip;
        /// <summary> a flag telling if the control supports a "checked" feature </summary>
        private string myCheckable;
        /// <summary> CheckableValue of the control </summary>
        private bool myCheckableValue;
        /// <summary> the status of the "checked" flag </summary>
        private string myChecked;
        /// <summary> CheckedValue of the control </summary>
        private bool myCheckedValue;
        /// <summary> Defines a group where only one control can be checked at a time </summary>
        private string myExclusiveGroup;
        /// <summary> the icon shown in the control </summary>
        private string myImageKey;
        /// <summary> defines a shortcut, because only a simple string is stored, we need an conversion for it </summary>
        private string myShortCut;
        /// <summary> ShortCutValue </summary>
        private Keys myShortCutValue;
        /// <summary> The command to be execute after the control had been clicked </summary>
        private string myCommand;
        /// <summary> CommandValue </summary>
        private CommandGaldelio myCommandValue;
        /// <summary> conversion object for the shortcuts </summary>
        private KeysConverter myKeyConverter;

        /// <summary> Name of the item </summary>
        public string Name { get { return this.myName; } }
        /// <summary> Text of the item </summary>
        public string Text { get { return this.myText; } }
        /// <summary> Tooltip of the item </summary>
        public string Tooltip { get { return this.myTooltip; } }
        /// <summary> is the item checkable </summary>
        public string Checkable { get { return this.myCheckable; } }
        /// <summary> is the item checkable </summary>
        public bool CheckableValue { get { return this.myCheckableValue; } }
        /// <summary> Is the item checked </summary>
        public string Checked { get { return this.myChecked; } }
        /// <summary> Is the item checked </summary>
        public bool CheckedValue { get { return this.myCheckedValue; } }
        /// <summary> Connection of the ehcked states </summary>
        public string ExclusiveGroup { get { return this.myExclusiveGroup; } }
        /// <summary> name of the image to be shown </summary>
        public string ImageKey { get { return this.myImageKey; } }
        /// <summary> Shortcut as string </summary>
        public string ShortCut { get { return this.myShortCut; } }
        /// <summary> ShortCutValue </summary>
        public Keys ShortCutValue
        {
            // Returns Keys.None until a shortcut is assigned, either through this setter or by the
            // full constructor.
            get {return this.myShortCutValue;}
            // Assigning here rewrites the string form as well, so ShortCut and ShortCutValue
            // always match after a set.
            set
            {
                this.myShortCutValue = value;
                // Keys.None is stored as an empty string rather than as the converter's text for
                // None, so the string form keeps the same empty default the constructors give it.
                if (value != Keys.None)
                {
                    // Uses the KeysConverter created in both constructors, so this setter depends
                    // on one of them having run first.
                    this.myShortCut = this.myKeyConverter.ConvertToString(value);
                }
                else
                {
                    this.myShortCut = string.Empty;
                }
            }
        }

        /// <summary> The command to be executed on click </summary>
        public string Command { get { return this.myCommand; } }
        /// <summary>
        /// The command as CommandValue
        /// </summary>
        public CommandGaldelio CommandValue
        {
            // A plain field access. It stays null until assigned, because neither constructor
            // creates a command.
            get { return this.myCommandValue; }
            set { this.myCommandValue = value; }
        }

        /// <summary>
        /// Creates an uninitialized instance
        /// </summary>
        /// <param name="theName">Name of the MenuItem</param>
        public MenuItemGaldelio(string theName)
        {
            // This constructor only names the item. Every other string starts out empty, the bool
            // flags start false and the shortcut starts as Keys.None, so the item is neither
            // checkable nor checked.
            this.myName = theName;
            this.myText = string.Empty;
            this.myTooltip = string.Empty;
            this.myCheckable = string.Empty;
            this.myChecked = string.Empty;
            this.myExclusiveGroup = string.Empty;
            this.myImageKey = string.Empty;
            this.myShortCut = string.Empty;
            this.myCommand = string.Empty;
            // It has to be created here, or a later ShortCutValue set would hit a null converter.
            myKeyConverter = new KeysConverter();
        }

        /// <summary>
        /// Creates a new instance of the <see cref="MenuItemGaldelio"/> class.
        /// </summary>
        /// <param name="theName">the name of the item</param>
        /// <param name="theText">the text of the item</param>
        /// <param name="theTooltip">and its tooltip</param>
        /// <param name="theCheckable">should this item be chekable ?</param>
        /// <param name="theChecked">if yes, should it be initially checked ?</param>
        /// <param name="theExclusiveGroup">Is this item part of a an group ?</param>
        /// <param name="theImageKey">The image shown is shown in the iitem</param>
        /// <param name="theShortCut">the shortcut of the item</param>
        /// <param name="theCommand">the command to be executed on click</param>
        public MenuItemGaldelio(string theName,
            string theText,
            string theTooltip,
            string theCheckable,
            string theChecked,
            string theExclusiveGroup,
            string theImageKey,
            string theShortCut,
            string theCommand)
        {
            // The converter is created first because the shortcut parsing at the end of this
            // constructor needs it.
            this.myKeyConverter = new KeysConverter();
            this.myName = theName;
            this.myText = theText;
            this.myTooltip = theTooltip;
            this.myCheckable = theCheckable;
            this.myChecked = theChecked;
            this.myExclusiveGroup = theExclusiveGroup;
            this.myImageKey = theImageKey;
            this.myShortCut = theShortCut;
            this.myCommand = theCommand;
            // TryParse accepts only "true" or "false", in any case. Anything else, including empty
            // or null, sets the value to false without throwing.
            bool.TryParse(this.myCheckable, out this.myCheckableValue);
            bool.TryParse(this.myChecked, out this.myCheckedValue);
            // An empty shortcut string comes back null, so the value stays Keys.None (Mono's
            // converter throws on it, so it is not handed an empty string). Text the converter
            // cannot read throws instead of falling back.
            object tans = string.IsNullOrEmpty(theShortCut) ? null : this.myKeyConverter.ConvertFromString(theShortCut);

            if (tans != null)
            {
                // The unboxing is safe because KeysConverter returns a boxed Keys value whenever
                // its result is not null.
                this.myShortCutValue = (Keys)tans;
            }
        }
    }
}
